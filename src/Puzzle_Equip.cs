/*
 * Lets the player fill a row of image slots with items from the inventory, then turns the slot
 * contents into an input string for the base solution check. Each slot holds an index into
 * itemNames, or -1 when empty; ClickButton fills or empties a slot and runs the check after
 * filling, and CheckSolution rebuilds the input from the slots each time. The god-hand popup path
 * sets a flag, copies the solution into the input and calls Success directly.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class Puzzle_Equip : Puzzle
{
    int[] equipItemIndexs;
    string[] itemNames;
    [SerializeField] Image[] images = null;
    [SerializeField] Sprite[] sprites = null;
    [SerializeField] UI_AskPopup uI_ItemAskPopup = null;

    bool m_isUseGodHand = false;

    protected override void OnEnable()
    {
        // Cleared each time the object is enabled, so an earlier god-hand use no longer stops
        // CheckSolution from rebuilding the input from the slots.
        m_isUseGodHand = false;
    }

    private void Start()
    {
        equipItemIndexs = new int[images.Length];
        for (int i = 0; i < equipItemIndexs.Length; i++)
        {
            // -1 marks an empty slot; ClickButton reads it to decide whether a press fills or
            // empties the slot.
            equipItemIndexs[i] = -1;
        }

        switch (LoadingSceneManager.GetCurrentSceneName())
        {
            // Only this scene name sets item names; the position of each name here is the index
            // stored in a slot and the index into sprites.
            case "Stage_04":
                itemNames = new string[]
                {
                    "Item_circlebulb",
                    "Item_diamondbulb",
                    "Item_squarebulb",
                    "Item_starbulb"
                };
                break;
        }
    }

    //정답 체크
    protected override bool CheckSolution()
    {
        if (!m_isUseGodHand)
        {
            // 입력한 값을 중복으로 합쳐 있으니 구부하기 위해 정답문자열을 정해준다.
            inputValue = string.Empty;
            for (int i = 0; i < equipItemIndexs.Length; i++)
            {
                // Empty slots add "-1", so slots holding items 2 and 0 followed by two empty slots
                // give "20-1-1".
                inputValue += equipItemIndexs[i];
            }
        }

        return base.CheckSolution();
    }

    public void ClickButton(int index)
    {
        if (!IsPlayState())
            return;
        
        if (equipItemIndexs[index] == -1)
        {
            // Takes the first listed item the inventory reports as in use, removes it from the
            // inventory and shows its sprite; if no item is in use, the slot stays empty but the
            // solution is still checked.
            for (int i = 0; i < itemNames.Length; i++)
            {
                if (Inventory.instance.IsUsingItem(itemNames[i]))
                {
                    AudioManager.instance.Play_Stage_SoundIndex(12);
                    Inventory.instance.RemoveItem(itemNames[i]);
                    equipItemIndexs[index] = i;
                    images[index].sprite = sprites[i];
                    images[index].color = Color.white;
                    break;
                }
            }

            if (CheckSolution())
            { 
                Success();
            }
        }
        else
        {
            // Emptying gives the item back and hides the slot with zero alpha; the old sprite
            // stays assigned until a new item is placed.
            Inventory.instance.AddItem(itemNames[equipItemIndexs[index]], false, true);
            equipItemIndexs[index] = -1;
            images[index].color = new Color(1f, 1f, 1f, 0f);
        }        
    }

    protected override void Success()
    {
        base.Success();

        result_image.gameObject.SetActive(true);
    }

    //신의손 버튼
    public void Use_GodHand()
    {
        uI_ItemAskPopup.Show(AskPopupType.useGodHand, ClickUseGodHand_YesButton, ClickUseGodHand_NoButton);
    }

    void ClickUseGodHand_YesButton()
    {
        if (uI_ItemAskPopup.Get_UseItemCount())
        {
            m_isUseGodHand = true;

            // The flag stops CheckSolution from overwriting this copy of the solution; Success is
            // then called without a check.
            inputValue = solution.ToString();

            Success();
        }
    }

    void ClickUseGodHand_NoButton()
    {
        return;
    }
}
