/*
 * Runs a 3x3 swap puzzle where the nine cells hold 1 to 9. The player swaps two cells by clicking
 * one and then another, and the puzzle succeeds once every row and every column adds up to 15.
 * board holds the values, number_images and selectedNumber_images show them, and selectedIndex
 * remembers the first click, or -1 when none is pending. The god-hand path succeeds without
 * changing the board.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class Puzzle_MagicSquare : Puzzle //빙고 퍼즐
{
    [SerializeField] private Image[] number_images;
    [SerializeField] private Image[] selectedNumber_images;
    GameObject[] selectedNumber_image_objs;
    [SerializeField] private Sprite[] number_sprites;
    [SerializeField] private Sprite[] Selectednumber_sprites;
    [SerializeField] protected UI_AskPopup uI_ItemAskPopup = null; //신의손 아이템 관련

    protected bool m_isUseGodHand = false;

    int[,] board = new int[3, 3];
    int selectedIndex = -1;

    protected void Awake()
    {
        selectedNumber_image_objs = new GameObject[number_images.Length];
        // Child 0 of each cell image is the highlight object shown while that cell is selected.
        for (int i = 0; i < number_images.Length; i++)
        {
            // index로 가져오면 배경이되는 최상위 부모 image를 가져오니 자식 오브젝트를 가져옴.. 
            selectedNumber_image_objs[i] = number_images[i].transform.GetChild(0).gameObject;
        }
    }

    protected override void OnEnable()
    {
        m_isUseGodHand = false;

        base.OnEnable();
        selectedIndex = -1;
        for (int i = 0; i < board.Length; i++)
        {
            // Cell index i maps row-major to row i / 3 and column i % 3, so the board starts as 1
            // 2 3 / 4 5 6 / 7 8 9, and each value v shows sprite v − 1. The starting rows sum to
            // 6, 15 and 24, so the puzzle never starts solved.
            board[i / board.GetLength(0), i % board.GetLength(0)] = i + 1; //배열에 1~9
            number_images[i].sprite = number_sprites[i]; //넘버리스트 이미지 초기화
            selectedNumber_images[i].sprite = Selectednumber_sprites[i]; //선택 한 넘버리스트 이미지 초기화
            selectedNumber_image_objs[i].SetActive(false);
        }
    }

    // 3x3 숫자 빙고..? 정답을 리턴..
    protected override bool CheckSolution()
    {
        // Only rows and columns are checked, not diagonals; for example, 2 7 6 / 9 5 1 / 4 3 8
        // passes.
        for (int i = 0, sum = 0; i < board.GetLength(0); i++)
        {
            sum = 0;
            for (int j = 0; j < board.GetLength(1); j++)
            {
                sum += board[i, j];
            }
            if (sum != 15)
            {
                return false;
            }
        }
        for (int i = 0, sum = 0; i < board.GetLength(0); i++)
        {
            sum = 0;
            for (int j = 0; j < board.GetLength(1); j++)
            {
                sum += board[j, i];
            }
            if (sum != 15)
            {
                return false;
            }
        }
        return true;
    }

    // 빙고(3x3) 클릭시 
    public void ClickNumberButton(int index)
    {
        //선택된 인덱스가 -1이면 ! (art 배경 this)
        if (selectedIndex == -1)
        {
            selectedIndex = index; //인덱스 변수에 올려줌
            selectedNumber_image_objs[index].SetActive(true);
        }
        else if (selectedIndex == index)
        {
            selectedIndex = -1;
            selectedNumber_image_objs[index].SetActive(false);
        }
        else
        {
            // Swaps the values of the two cells and refreshes both sets of sprites. For example,
            // with cell 0 (value 1) selected and cell 4 (value 5) clicked, board[1,1] becomes 1
            // and board[0,0] becomes 5.
            int value = board[index / board.GetLength(0), index % board.GetLength(0)];
            selectedNumber_image_objs[selectedIndex].SetActive(false);
            board[index / board.GetLength(0), index % board.GetLength(0)]
                = board[selectedIndex / board.GetLength(0), selectedIndex % board.GetLength(0)]; // 밸류에 선택 된 빙고..
            number_images[index].sprite
                = number_sprites[board[index / board.GetLength(0), index % board.GetLength(0)] - 1];
            selectedNumber_images[index].sprite
                = Selectednumber_sprites[board[index / board.GetLength(0), index % board.GetLength(0)] - 1];
            board[selectedIndex / board.GetLength(0), selectedIndex % board.GetLength(0)] = value; // 그 다음 선택된 빙고에 밸류로..  
            number_images[selectedIndex].sprite
                = number_sprites[board[selectedIndex / board.GetLength(0), selectedIndex % board.GetLength(0)] - 1];
            selectedNumber_images[selectedIndex].sprite
                = Selectednumber_sprites[board[selectedIndex / board.GetLength(0), selectedIndex % board.GetLength(0)] - 1];

            // The selection is cleared before the check, so after any swap the next click starts a
            // new selection.
            selectedIndex = -1;
            if (CheckSolution())
            {
                AudioManager.instance.Play_Stage_SoundIndex(8);
                Success();
            }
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
            AudioManager.instance.Play_Stage_SoundIndex(8);
            m_isUseGodHand = true;

            Success();
        }
    }

    void ClickUseGodHand_NoButton()
    {
        return;
    }
}
