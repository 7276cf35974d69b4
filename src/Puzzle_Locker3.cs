/*
 * Runs a dial lock where two buttons turn a 20-step wheel, and the player must stop on three
 * target numbers in turn, changing direction after each hit. The comma-separated solution is
 * parsed once into solutions; checkingSolutionIndex tracks the next target and
 * lastSolutionDirection the direction of the last hit. Turning the same way again starts ShowFail,
 * and its Fail call resets both. CheckSolution only reports whether a hit landed on the final
 * target.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DarkTonic.MasterAudio;

public class Puzzle_Locker3 : Puzzle
{
    //나침반
    [SerializeField] private RectTransform wheel_rectTransform = null;
    [SerializeField] private Image number_image = null;
    [SerializeField] private Sprite[] number_sprites = null;
    [SerializeField] protected UI_AskPopup uI_ItemAskPopup = null; //신의손 아이템 관련

    int curNum;

    protected bool m_isUseGodHand = false;

    int[] solutions = new int[3]; //정답이 리턴되는 부분.
    int checkingSolutionIndex; // 검증하고 있는 솔루션의 인덱스.
    Vector2 lastSolutionDirection; // 마지막 솔루션의 ... 방향 (left, right)

    private void OnEnable()
    {
        m_isUseGodHand = false;
    }

    /// <summary>
    /// Parses the comma-separated solution into integer targets, so "5,12,3" gives 5, 12 and 3.
    /// </summary>
    private void Awake()
    {
        //스트링 나누고.. 
        string[] sols = solution.Split(',');
        for (int i = 0; i < sols.Length; i++)
        {
            solutions[i] = int.Parse(sols[i]);
        }
    }

    // 정답체크
    protected override bool CheckSolution()
    {
        return checkingSolutionIndex == solutions.Length - 1;
    }

    
    public void ClickLeftButton()
    {
        //왼쪽 버튼 눌렀을 때 1 증ㅈ아가.
        curNum = (int)Mathf.Repeat(curNum + 1, 20);
        // Left counts up and right counts down modulo 20, so 19 + 1 wraps to 0 and 0 − 1 wraps to
        // 19; at 18 degrees per step, the wheel makes one full turn over the 20 numbers.
        number_image.sprite = number_sprites[curNum];
        wheel_rectTransform.localEulerAngles = new Vector3(0, 0, curNum * 18);
        // For "5,12,3": five left presses reach 5 (the first hit, with no direction set yet), then
        // right presses go from 5 down through 0 and 19 to 12, then left presses go through 19 and
        // 0 up to 3, which is the last target and succeeds. Any left press right after a left hit
        // fails instead.
        if (lastSolutionDirection == Vector2.left) StartCoroutine(ShowFail());
        else if (curNum == solutions[checkingSolutionIndex])
        {
            if (CheckSolution()) 
                Success(); // 모두 맞추면 클리어
            else
                {
                    AudioManager.instance.PlayAcquireItemSound();
                    checkingSolutionIndex++;
                    lastSolutionDirection = Vector2.left;
                }
        }
    }
    // 오른쪽 버튼 눌렀을 때 
    public void ClickRightButton()
    {
        curNum = (int)Mathf.Repeat(curNum - 1, 20);
        number_image.sprite = number_sprites[curNum];
        wheel_rectTransform.localEulerAngles = new Vector3(0, 0, curNum * 18);
        if (lastSolutionDirection == Vector2.right) StartCoroutine(ShowFail());
        else if (curNum == solutions[checkingSolutionIndex])
        {
            if (CheckSolution())
                Success();
            else
                {
                    AudioManager.instance.PlayAcquireItemSound();
                    checkingSolutionIndex++;
                    lastSolutionDirection = Vector2.right;
                }
        }
    }

    IEnumerator ShowFail()
    {
        AudioManager.instance.Play_ButtonPuzzle_fail_Sound();
        // The state stays at Effect while the result image shows for 0.75 seconds, then returns to
        // Play; curNum is not reset, so the dial stays where it stopped.
        ChangePuzzleState(PuzzleState.Effect);

        result_image.gameObject.SetActive(true);

        Fail();

        yield return new WaitForSeconds(0.75f);

        GodHandAni.SetBool("GodHand", true);

        result_image.gameObject.SetActive(false);

        ChangePuzzleState(PuzzleState.Play);
    }

    protected override void Success()
    {
        result_image.gameObject.SetActive(true);
        result_image.sprite = success_sprite;

        base.Success();
    }

    //나침반 자물쇠 퍼즐에서 틀렸을 때
    protected override void Fail()
    {
        checkingSolutionIndex = 0; //처음부터 다시 시작
        lastSolutionDirection = Vector2.zero; // 방향 초기화
    }

    public void Use_GodHand()
    {
        uI_ItemAskPopup.Show(AskPopupType.useGodHand, ClickUseGodHand_YesButton, ClickUseGodHand_NoButton);
    }

    void ClickUseGodHand_YesButton()
    {
        if (uI_ItemAskPopup.Get_UseItemCount())
        {
            m_isUseGodHand = true;

            // Jumping to the last index makes CheckSolution true without turning the dial.
            checkingSolutionIndex = solutions.Length - 1;
            // 정답체크
            if (CheckSolution())
            {
                Success();
            }
        }
    }

    void ClickUseGodHand_NoButton()
    {
        return;
    }
}
