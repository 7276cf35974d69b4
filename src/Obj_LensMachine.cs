/*
 * A slot for lens items that tints a light. While the light is off, Find equips the first lens in
 * lensNames that is in use, removing it from the inventory and setting three sprites by its index,
 * or shows a message if none is in use. Otherwise Find returns the equipped lens to the inventory.
 * ShowLight toggles the light objects, and with the gray lens shows popups chosen by the
 * RustsLocker solution digits. HideLight hides every popup except indices 4 and 7.
 */
using UnityEngine;
using E;

public class Obj_LensMachine : Obj
{
    enum LensColor
    {
        /// <summary>
        /// Offset by one from lensNames: lensNames[i] matches (LensColor)(i + 1). Example: i = 1,
        /// Item_redlens, gives red.
        /// </summary>
        none, gray, red, green, blue, yellow, skyblue, purple, white
    }

    bool b_onLight;
    LensColor equipLensColor;

    string[] lensNames = new string[]
    {
        E.Item.Item_graylens.ToString(),
        E.Item.Item_redlens.ToString(),
        E.Item.Item_greenlens.ToString(),
        E.Item.Item_bluelens.ToString(),
        E.Item.Item_yellowlens.ToString(),
        E.Item.Item_skybluelens.ToString(),
        E.Item.Item_purplelens.ToString(),
        E.Item.Item_whitelens.ToString()
    };

    [SerializeField] SpriteRenderer lens_spriteRenderer;
    [SerializeField] SpriteRenderer light_spriteRenderer;
    [SerializeField] SpriteRenderer wallNumLight_spriteRenderer;
    [SerializeField] GameObject steinfield_light_obj;
    [SerializeField] Sprite[] lens_sprites;
    [SerializeField] Sprite[] light_spirtes;
    [SerializeField] Sprite[] wallLight_spirtes;
    [SerializeField] GameObject[] lensLightPopup_light_objs;

    void Start()
    {
        HideLight();
    }

    protected override bool IsCanFind()
    {
        return false;
    }

    protected override void Find()
    {
        // While the light is on, the lens cannot be changed.
        if (b_onLight)
            return;

        {
            if (equipLensColor == LensColor.none)
            {
                for (int i = 0; i < lensNames.Length; i++)
                {
                    if (Inventory.instance.IsUsingItem(lensNames[i]))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(11);
                        Inventory.instance.RemoveItem(lensNames[i]);

                        equipLensColor = (LensColor)(i + 1);
                        // The sprite arrays are indexed in the same order as lensNames.
                        lens_spriteRenderer.sprite = lens_sprites[i];
                        light_spriteRenderer.sprite = light_spirtes[i];
                        wallNumLight_spriteRenderer.sprite = wallLight_spirtes[i];

                        return;
                    }
                }
                UIManager.instance.ShowSystemMessage(ObjDataBase.instance.GetMessage(name));
            }
            else
            {
                // Reverses the offset. Example: red is 2, so lensNames[1] is added back.
                Inventory.instance.AddItem(lensNames[((int)equipLensColor - 1)], false);

                equipLensColor = LensColor.none;
                lens_spriteRenderer.sprite = null;
                // The last light sprite stands for the empty slot.
                light_spriteRenderer.sprite = light_spirtes[light_spirtes.Length - 1];
                wallNumLight_spriteRenderer.sprite = null;
            }
        }
    }

    void ShowLight()
    {
        // The same call turns the light on and off.
        b_onLight = !b_onLight;

        light_spriteRenderer.gameObject.SetActive(b_onLight);
        wallNumLight_spriteRenderer.gameObject.SetActive(b_onLight);
        steinfield_light_obj.SetActive(b_onLight);

        if (equipLensColor == LensColor.gray)
        {
            string solution = PuzzleDataBase.instance.GetSolution(E.Puzzle.RustsLocker.ToString());

            for (int i = 0; i < solution.Length; i++)
            {
                // Each solution digit '1' to '9' becomes index 0 to 8; e.g. '5' lights popup 4, and
                // turning the light off hides it again. Any other character indexes out of range.
                lensLightPopup_light_objs[solution[i] - '1'].SetActive(b_onLight);
            }
        }
        else
        {
            // Without the gray lens, the popups are hidden on both turning on and turning off.
            HideLight();
        }
    }

    void HideLight()
    {
        for (int i = 0; i < lensLightPopup_light_objs.Length; i++)
        {
            // Popups 4 and 7 are never hidden here.
            if (i == 4 || i == 7)
                continue;

            lensLightPopup_light_objs[i].SetActive(false);
        }
    }
}
