/*
 * Runs a keypad where up to four of ten digits can be toggled on; the chosen set, not the press
 * order, is checked against the solution when OK is pressed. b_selectedNumbers holds the toggles
 * and curSelectedNumberCount their count. Fail clears both, and OnEnable calls it to start fresh.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class Puzzle_NumPad : Puzzle
{
    int curSelectedNumberCount; //카운트
    [SerializeField] private Image[] num_images = null; //문패 추가..
    [SerializeField] private UI_AskPopup uI_ItemAskPopup = null;

    bool[] b_selectedNumbers = new bool[10];
    bool m_isUseGodHand = false;

    protected override void OnEnable()
    {
        m_isUseGodHand = false;

        base.OnEnable();
        Fail();
    }

    //정답 체크
    protected override bool CheckSolution()
    {
        if (!m_isUseGodHand)
        {
            // 입력한 값을 중복으로 합쳐 있으니 구부하기 위해 정답문자열을 정해준다.
            inputValue = string.Empty;
            for (int i = 0; i < b_selectedNumbers.Length; i++)
            {
                // Digits are added in ascending order, so pressing 7, 2 and then 9 gives "279".
                if (b_selectedNumbers[i])
                    inputValue += i;
            }
        }
            
        return base.CheckSolution();
    }

    //// 숫자와 4개의 문패 램프(파도장식) 
    public void ClickNumButton(int index)
    {
        if (!IsPlayState())
            return;

        if (b_selectedNumbers[index])
        {
            b_selectedNumbers[index] = false;
            curSelectedNumberCount--;
            num_images[index].color = new Color(1, 1, 1, 0);
        }
        else
        {
            // 내가 4ea 이상 누르면 이벤트가 발생하지 않도록.
            if (curSelectedNumberCount == 4)
                return;

            // Reached only while fewer than four digits are on, so at most four can be selected;
            // deselecting still works at four.
            AudioManager.instance.Play_ButtonPuzzle_Sound();
            curSelectedNumberCount++;
            b_selectedNumbers[index] = true;
            num_images[index].color = Color.white;
        }
    }

    // 정답
    public void ClickOkButton()
    {
        if (!IsPlayState())
            return;

        // StartCoroutine runs Solution up to its first yield before returning, so the state read
        // next holds only what Solution set by then; any state other than Success plays the fail
        // sound.
        StartCoroutine(Solution());

        if (m_puzzleState == PuzzleState.Success)
        { }
        else AudioManager.instance.Play_ButtonPuzzle_fail_Sound();
    }

    // 실패 실행되는 메소드
    protected override void Fail()
    {
        curSelectedNumberCount = 0;
        for (int i = 0; i < num_images.Length; i++)
        {
            b_selectedNumbers[i] = false; // fail 되면 다시 선택 해제
            num_images[i].color = new Color(1, 1, 1, 0);
        }
    }

    public void Use_GodHand()
    {
        uI_ItemAskPopup.Show(AskPopupType.useGodHand, ClickUseGodHand_YesButton, ClickUseGodHand_NoButton);
    }

    void ClickUseGodHand_YesButton()
    {
        if (uI_ItemAskPopup.Get_UseItemCount())
        {
            // The flag stops CheckSolution from replacing this copy of the solution, so the OK
            // path checks the copy.
            m_isUseGodHand = true;

            inputValue = solution.ToString();

            ClickOkButton();
        }
    }

    void ClickUseGodHand_NoButton()
    {
        return;
    }
}
