using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

/// <summary>
/// Five-digit door lock; each dial steps through number_sprites and the digits are joined in order
/// on confirm.
/// </summary>
public class Puzzle_OrgolDoorLocker : Puzzle
{
    //문패(문에 LED 로 숫자 뜨는 곳) 추가함.
    [SerializeField] protected Image[] number_images = null; // 암호
    [SerializeField] protected Sprite[] number_sprites = null; // 암호
    [SerializeField] protected UI_AskPopup uI_ItemAskPopup = null;

    protected bool m_isUseGodHand = false;

    /// <summary>
    /// Fixed at five dials, so number_images needs at least five entries.
    /// </summary>
    int[] inputNumbers = new int[5];

    protected override void OnEnable()
    {
        // Cleared on enable so a later check builds from the dial digits again.
        m_isUseGodHand = false;
        base.OnEnable();

        ClearData();
    }

    //정답 체크
    protected override bool CheckSolution()
    {
        if (!m_isUseGodHand)
        {
            // inputValue is not cleared here; a failed check empties it (Puzzle.Fail), and so does
            // ClearData on enable.
            for (int i = 0; i < inputNumbers.Length; i++)
            {
                // 입력한 값을 중복으로 합쳐 있으니 구부하기 위해 정답문자열을 정해준다.
                inputValue = string.Format("{0}{1}", inputValue, inputNumbers[i]);
            }
        }

        return base.CheckSolution();
    }

    // 데이터 초기화.
    void ClearData()
    {
        inputValue = string.Empty; //포탈에 넣어주는 값도 리셋.
        for (int i = 0; i < inputNumbers.Length; i++)
        {
            inputNumbers[i] = 0; //숫자 값 넣어둔 배열 초기화
        }

        for (int i = 0; i < number_images.Length; i++)
        {
            number_images[i].sprite = number_sprites[0]; //숫자 값 지정하는 이미지 초기화
        }
    }

    // 클릭했을 때 ++ 버튼
    public virtual void ClickNumberButton(int index)
    {
        if (!IsPlayState()) //참가격자는 버튼 못 누르도록 변경함..
            return;

        /* position : 위치 0~9에 숫자 찍히게, sprite asset 내 숫자 배열 0~9に 숫자 넣어줌*/
        // 인덱스 번째 완디를 눌렀을 때 1을 증가시킨다.
        inputNumbers[index] = (int)Mathf.Repeat(inputNumbers[index] + 1, number_sprites.Length);
        // 인덱스 번째 스프라이트로 갱신한다.
        number_images[index].sprite = number_sprites[inputNumbers[index]];
    }

    // 정답확인.
    public void ClickOkButton()
    {
        if (!IsPlayState())
            return;

        StartCoroutine(Solution());
    }

    public void Use_GodHand()
    {
        uI_ItemAskPopup.Show(AskPopupType.useGodHand, ClickUseGodHand_YesButton, ClickUseGodHand_NoButton);
    }

    void ClickUseGodHand_YesButton()
    {
        if (uI_ItemAskPopup.Get_UseItemCount())
        {
            // With this flag set CheckSolution keeps the copied solution instead of appending the
            // dial digits.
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
