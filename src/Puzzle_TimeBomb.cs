/*
 * Runs a wire-cutting puzzle. With the nipper item in use, clicking a cable plays a short cut
 * animation in CutCable, and the result is judged as soon as two cables are cut. Success needs
 * cables 0 and 7 to be the cut pair; any other pair ends in Fail, which sets the game state to
 * Dead. ResetTimeBomb restores every cable, and the god-hand popup skips straight to Success.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Puzzle_TimeBomb : Puzzle
{
    [SerializeField]
    RectTransform nipper_rectTransform;
    Image nipper_image;
    [SerializeField]
    Sprite[] nipper_sprites;
    [SerializeField]
    Image[] cable_images;
    [SerializeField]
    UI_AskPopup uI_ItemAskPopup;

    bool m_isUseGodHand = false; 

    /// <summary>
    /// Does not call the base OnEnable; only the god-hand flag is reset.
    /// </summary>
    protected override void OnEnable()
    {
        m_isUseGodHand = false;
    }

    void Awake()
    {
        // Taken from the nipper's own object, so Awake must run before CutCable uses it.
        nipper_image = nipper_rectTransform.GetComponent<Image>();
    }

    /// <summary>
    /// A cut cable is one whose Image is disabled; cable_images needs at least eight entries.
    /// </summary>
    protected override bool CheckSolution()
    {
        // 첫번적 선과 마지막 선이 끊어져 있지 않으면 실패처리...
        return !cable_images[0].enabled && !cable_images[7].enabled;
    }

    public void ClickCableButton(int index)
    {
        // Clicks count only in the Play state and while the nipper item is in use.
        if(IsPlayState() == false || Inventory.instance.IsUsingItem("Item_nipper") == false)
        {
            return;   
        }
        
        StartCoroutine(CutCable(index));
    }

    IEnumerator CutCable(int index)
    {
        AudioManager.instance.Play_Stage_SoundIndex(7);
        ChangePuzzleState(PuzzleState.Effect);
        nipper_image.gameObject.SetActive(true);
        // Places the nipper 45 units below the chosen cable.
        nipper_rectTransform.position = new Vector3(cable_images[index].transform.position.x, cable_images[index].transform.position.y - 45, 0);       

        yield return new WaitForSeconds(0.3f);

        nipper_image.sprite = nipper_sprites[0];
        cable_images[index].enabled = false;
        
        // Shows the cut cable's children, which ResetTimeBomb hides again.
        for(int i = 0; i < cable_images[index].transform.childCount; i++)
        {
            cable_images[index].transform.GetChild(i).gameObject.SetActive(true);
        }

        yield return new WaitForSeconds(0.3f);

        // Judged on the second cut: cutting 0 then 7 succeeds, while cutting 0 then 3 fails
        // because cable 7 is still enabled.
        if(GetCuttingCableCount() == 2)
        {           
            if(CheckSolution())
            {
                result_image.gameObject.SetActive(true);
                result_image.sprite = success_sprite;
                Success();
            }
            else
            {
                GodHandAni.SetBool("GodHand", true);
                Fail();
            }
        }
        else
        {
            // With fewer than two cuts, the nipper sprite is restored and hidden, and the puzzle
            // goes back to Play for the next cut.
            nipper_image.sprite = nipper_sprites[1];
            nipper_image.gameObject.SetActive(false); 
            ChangePuzzleState(PuzzleState.Play);           
        }
    }

    protected override void Fail()
    {
        result_image.gameObject.SetActive(true);
        GameController .instance.ChangeGameState(GameState.Dead);
    }

    int GetCuttingCableCount()
    {
        int count = 0;
        for(int i = 0; i < cable_images.Length; i++)
        {
            if(cable_images[i].enabled == false)
            {
                count++;
            }
        }
        return count;
    }

    public void Use_GodHand()
    {
        uI_ItemAskPopup.Show(AskPopupType.useGodHand, ClickUseGodHand_YesButton, ClickUseGodHand_NoButton);
    }

    void ClickUseGodHand_YesButton()
    {
        // On a confirmed item use, the success path runs without checking any cable.
        if(uI_ItemAskPopup.Get_UseItemCount(false))
        {
            m_isUseGodHand = true;
            result_image.gameObject.SetActive(true);
            result_image.sprite = success_sprite;
            Success();
        }
    }

    void ClickUseGodHand_NoButton()
    {
        
    }

    public void ResetTimeBomb()
    {
        nipper_image.gameObject.SetActive(false);
        for(int i = 0; i < cable_images.Length; i++)
        {
            cable_images[i].enabled = true;
            for(int j = 0; j < cable_images[i].transform.childCount; j++)
            {
                cable_images[i].transform.GetChild(j).gameObject.SetActive(false);
            }
        }
        result_image.gameObject.SetActive(false);
        ChangePuzzleState(PuzzleState.Play);
    }
}
