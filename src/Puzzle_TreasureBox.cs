/*
 * Implements a sliding-block puzzle on seven ColorBlocks. Blue starts at 0–2, the single black gap
 * at 3 and yellow at 4–6, and the goal is the mirrored layout. Clicking the black block toggles a
 * selection; then clicking a blue block one or two places left of the gap, or a yellow one one or
 * two places right of it, swaps that block with the gap. After each accepted move, Solution uses
 * IsCanMove to reset a stuck board through Fail, or CheckSolution to finish. Fail doubles as the
 * layout reset and also runs from OnEnable.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Holds one block's index (point) and color, forwards clicks to the puzzle with that index, and
/// draws the color either as a sprite or as plain black.
/// </summary>
public class ColorBlock : MonoBehaviour
{
    int point;
    Color color;
    UnityEngine.UI.Image image;

    [SerializeField]
    GameObject selected_obj;

    [SerializeField]
    Sprite blueColor_sprite;
    [SerializeField]
    Sprite yellowColor_sprite;

    [SerializeField]
    Puzzle_TreasureBox puzzle_TreasureBox;

    public void Click()
    {
        puzzle_TreasureBox.ClickBlockButton(point);
    }

    public int GetPoint()
    {
        return point;
    }
    public void SetPoint(int point)
    {
        this.point = point;
    }
    
    public bool IsColor(Color color)
    {
        return this.color == color;
    }
    public void SetColor(Color color)
    {
        this.color = color;
        if(image == null)
        {
            image = GetComponent<UnityEngine.UI.Image>();
        }

        // Black has no sprite and a black tint; blue and yellow use their sprite with a white
        // tint, so the sprite shows unchanged. Any other color is stored, but the image is left as
        // it was.
        if(color == Color.black)
        {
            image.sprite = null;
            image.color = Color.black;
        }
        else if(color == Color.blue)
        {
            image.sprite = blueColor_sprite;
            image.color = Color.white;
        }
        else if(color == Color.yellow)
        {
            image.sprite = yellowColor_sprite;
            image.color = Color.white;
        }
    }

    public void Select(bool b_selected)
    {
        selected_obj.SetActive(b_selected);
    }
}

public class Puzzle_TreasureBox : Puzzle
{
    /// <summary>
    /// True while the black gap is selected; clicking a colored block clears it whether or not the
    /// move is allowed.
    /// </summary>
    bool b_selected = false;

    [SerializeField]
    ColorBlock[] colorBlocks;

    [SerializeField]
    UI_AskPopup uI_ItemAskPopup;

    bool m_isUseGodHand = false;

    protected override void OnEnable()
    {
        m_isUseGodHand = false;
        base.OnEnable();
        Fail();
    }

    protected override bool CheckSolution()
    {
        return colorBlocks[0].IsColor(Color.yellow) && 
               colorBlocks[1].IsColor(Color.yellow) && 
               colorBlocks[2].IsColor(Color.yellow) && 
               colorBlocks[3].IsColor(Color.black) && 
               colorBlocks[4].IsColor(Color.blue) &&
               colorBlocks[5].IsColor(Color.blue) &&
               colorBlocks[6].IsColor(Color.blue);
    }

    public void ClickBlockButton(int point)
    {
        if(IsPlayState() == false)
        {
            return;
        }

        if(colorBlocks[point].IsColor(Color.black))
        {
            b_selected = !b_selected;
            colorBlocks[point].Select(b_selected);
        }
        else
        {
            if(b_selected == false)
            {
                return;
            }

            int blackPoint = GetBlackPoint();

            if(colorBlocks[point].IsColor(Color.blue))
            {
                b_selected = false;
                colorBlocks[blackPoint].Select(false);

                // Blue moves only rightward into the gap, by one or two places: with the gap at 3,
                // blue at 1 (3-1=2) moves, while blue at 0 (3-0=3) is rejected.
                if(blackPoint < point || blackPoint - point > 2)
                {
                    return;
                }

                colorBlocks[blackPoint].SetColor(Color.blue);
                colorBlocks[point].SetColor(Color.black);
            }
            else if(colorBlocks[point].IsColor(Color.yellow))
            {
                b_selected = false;
                colorBlocks[blackPoint].Select(false);

                // Yellow is the mirror case and moves only leftward: a gap at 3 accepts yellow at
                // 4 or 5 but not at 6.
                if(blackPoint > point || point - blackPoint > 2)
                {
                    return;
                }

                colorBlocks[blackPoint].SetColor(Color.yellow);
                colorBlocks[point].SetColor(Color.black);
            }

            StartCoroutine(Solution());            
        }        
    }

    /// <summary>
    /// Returns the first black index, or -1 when there is none; the reset, the swaps and the
    /// god-hand layout each leave exactly one black block.
    /// </summary>
    int GetBlackPoint()
    {
        for(int i = 0; i < colorBlocks.Length; i++)
        {
            if(colorBlocks[i].IsColor(Color.black))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns false, which Solution treats as a lost board, when the gap is left of the middle
    /// with two blues right after it, or right of the middle with two yellows right before it. For
    /// example, a gap at 1 with blue at 2 and 3 gives false. A gap at 3 is never checked, and both
    /// ranges keep blackPoint±2 within 0..6.
    /// </summary>
    bool IsCanMove()
    {
        int blackPoint = GetBlackPoint();

        if(blackPoint < 3 && colorBlocks[blackPoint + 1].IsColor(Color.blue) && colorBlocks[blackPoint + 2].IsColor(Color.blue))
        {
            return false;
        }
        else if(blackPoint > 3 && colorBlocks[blackPoint - 1].IsColor(Color.yellow) && colorBlocks[blackPoint - 2].IsColor(Color.yellow))
        {
            return false;
        }

        return true;
    }

    protected override void Fail()
    {
        b_selected = false;
        
        for(int i = 0; i < colorBlocks.Length; i++)
        {
            // Point i equals the array index, so ColorBlock.Click reports the index that
            // ClickBlockButton looks up.
            colorBlocks[i].SetPoint(i);
        }
        for(int i = 0; i < colorBlocks.Length; i++)
        {
            if(i < 3)
            {
                colorBlocks[i].SetColor(Color.blue);
            }
            else if(i == 3)
            {
                colorBlocks[i].SetColor(Color.black);
            }
            else
            {
                colorBlocks[i].SetColor(Color.yellow);
            }
        }
    }

    protected override IEnumerator Solution()
    {
        // Lost board: shows the result image for 0.75 seconds, plays the god-hand animation and
        // sound, then resets the layout and returns to Play.
        if(IsCanMove() == false)
        {
            ChangePuzzleState(PuzzleState.Effect);
            result_image.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.75f);
            GodHandAni.SetBool("GodHand", true);
            AudioManager.instance.Play_Stage_SoundIndex(9);
            Fail();
            result_image.gameObject.SetActive(false);
            ChangePuzzleState(PuzzleState.Play);
        }
        else if(CheckSolution())
        {
            ChangePuzzleState(PuzzleState.Effect);
            result_image.gameObject.SetActive(true);
            result_image.sprite = success_sprite;           
            Success();
        }         
    }

    public void Use_GodHand()
    {
        uI_ItemAskPopup.Show(AskPopupType.useGodHand, ClickUseGodHand_YesButton, ClickUseGodHand_NoButton);
    }

    void ClickUseGodHand_YesButton()
    {
        if(uI_ItemAskPopup.Get_UseItemCount(false))
        {
            m_isUseGodHand = true;
            // Sets the goal layout directly; Solution then finds the gap at 3, so IsCanMove is
            // true, and CheckSolution is true.
            colorBlocks[0].SetColor(Color.yellow);
            colorBlocks[1].SetColor(Color.yellow);
            colorBlocks[2].SetColor(Color.yellow);
            colorBlocks[3].SetColor(Color.black);
            colorBlocks[4].SetColor(Color.blue);
            colorBlocks[5].SetColor(Color.blue);
            colorBlocks[6].SetColor(Color.blue);

            StartCoroutine(Solution());
        }
    }

    void ClickUseGodHand_NoButton()
    {
        
    }
}
