/* A 자물쇠 퍼즐. 4숫자 조합.*/

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Letter-and-number lock: each letter key keeps its own dial digits, and the answer is every
/// letter followed by its four digits.
/// </summary>
public class Puzzle_Locker2 : Puzzle_Locker
{
    [SerializeField] private Image eng_image = null;
    [SerializeField] private Sprite[] eng_sprites = null;

    private int curKey;
    private int[][] keyDataNums;

    protected override void OnEnable()
    {
        base.OnEnable();

        ClearData();
    }

    // 정답을 알려주는 녀석.
    protected override bool CheckSolution()
    {
        if (!m_isUseGodHand)
        {
            inputValue = string.Empty;
            // Example with two letters: "A1234B0000"; letters whose dials were never turned still
            // add four zeros.
            for (int i = 0; i < keyDataNums.GetLength(0); i++)
            {
                // 현재 자물쇠의 문자 키 -> 숫자로 4개씩 가져와서 값을 적용시킴.
                inputValue = string.Format("{0}{1}{2}", inputValue, GetKeyToAlphabet(i), GetNumsToString(keyDataNums[i]));
            }
        }
            
        // Compares directly instead of calling the base check.
        return solution.Equals(inputValue.ToString());
    }

    protected override void Fail()
    {
        base.Fail();
    }

    private void ClearData()
    {
        curKey = 0;

        // One digit row per letter sprite; each row has one slot per number sprite, though only
        // the first four are read.
        keyDataNums = new int[eng_sprites.Length][];
        for (int i = 0; i < keyDataNums.GetLength(0); i++)
        {
            keyDataNums[i] = new int[number_sprites.Length];
        }

        eng_image.sprite = eng_sprites[0];
        for (int i = 0; i < number_images.Length; i++)
        {
            number_images[i].sprite = number_sprites[0];
        }
    }

    // 영어 글자 바꾸기(자물쇠 글자 상단 그림.)
    public void ClickEngButton()
    {
        // Cycles through five letters, so eng_sprites needs at least five entries.
        curKey = (int)Mathf.Repeat(curKey + 1, 5);
        eng_image.sprite = eng_sprites[curKey];

        for (int i = 0; i < number_images.Length; i++)
        {
            //SpriteAsset에서 idx 번째 숫자 이미지를 가져온다.
            number_images[i].sprite = number_sprites[keyDataNums[curKey][i]];
        }
    }

    // 초기 자물쇠 (0으로 세팅된 녀석)
    public override void ClickNumberButton(int index)
    {
        if (!IsPlayState())
            return;

        //포탈 누를 때마다 0에서 +1씩 증가하여 idx 지정.(눌렀을 때 숫자 0~9순차적으로 바뀌는 것)
        keyDataNums[curKey][index] = (int)Mathf.Repeat(keyDataNums[curKey][index] + 1, number_sprites.Length);
        number_images[index].sprite = number_sprites[keyDataNums[curKey][index]];
    }

    // 0,1,2,3,4 -> A,B,C,D,E.
    public char GetKeyToAlphabet(int key)
    {
        // 65 is the ASCII code of 'A', so 0 gives 'A' and 4 gives 'E'.
        return (char)(key + 65); // ASCII 코드. A ~ Z
    }

    // 4개 배열에 있는 수를 이어붙인 스트링으로 반환.
    public string GetNumsToString(int[] nums)
    {
        // Needs at least four entries in nums.
        return $"{nums[0]}{nums[1]}{nums[2]}{nums[3]}";
    }

    void Use_GodHand()
    {
        uI_ItemAskPopup.Show(AskPopupType.useGodHand, ClickUseGodHand_YesButton, ClickUseGodHand_NoButton);
    }

    void ClickUseGodHand_YesButton()
    {
        if (uI_ItemAskPopup.Get_UseItemCount())
        {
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
