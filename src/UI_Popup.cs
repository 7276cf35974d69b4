/*
 * Backs an in-stage popup bound, through Connect, to the world object that opened it. Connect must
 * happen before the popup starts or is enabled, and the popup reports back to that object when
 * disabled. On first start it fills its text from the puzzle database by the object's name, or,
 * for a few named stage objects, draws a solution as digit sprites. Specific objects get extra
 * behaviour: a flickering TV image, and a vending machine where Set_Money turns used money items
 * into a coin count that the capsule methods spend.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Popup : UI
{
    // 보여줄(Output) 팝업창과 드로우를 하기 위해 클릭되어진 오브젝트가 일치하지 않는 싱글톤 방식으로 처리함.
    private Obj_Popup connectedObj_popup;

    // 팝업창에 보여줄 텍스트 데이터
    [SerializeField] private Text text;

    /// <summary>
    /// General image slots. In the vending machine, indices 0–3 are the capsule choices and index 4
    /// is the image shown for one second after a purchase.
    /// </summary>
    [SerializeField] private Image[] hint_images;

    /// <summary>
    /// Indexed by digit value in SetHintSprite, so a solution containing digit d needs at least d+1
    /// entries; Effect_TvOn cycles through the first four.
    /// </summary>
    [SerializeField] private Sprite[] hint_sprites;

    /// <summary>
    /// Coins inserted into the vending machine and shown in text; purchases subtract from it.
    /// </summary>
    private int m_GetCoinCount;

    /// <summary>
    /// Selected capsule, 1–4. While it is 0, a purchase attempt only refreshes the display.
    /// </summary>
    private int m_SelectCapsuleIndex;

    /// <summary>
    /// Runs once. A popup with text assigned shows data looked up by the connected object's name,
    /// with stage exceptions. A popup without text but with hint images only changes when a listed
    /// stage object matches. Both branches read connectedObj_popup, so Connect must have run.
    /// </summary>
    private void Start()
    {
        if (text) // popup
        {
            // 예외처리 - Popup 처리
            switch (LoadingSceneManager.GetCurrentSceneName())
            {
                case "Stage_06": // 06스테이지일때, 팝업이 얇은 프레임인경우 처리
                    if (connectedObj_popup.name.Equals("ThinnerFrame_popup"))
                    {
                        text.text = PuzzleDataBase.instance.GetSolution("SmallLocker");
                        return;
                    }
                    break;
                // The vending machine's text is the coin counter, so it starts empty until
                // Set_Money writes a total.
                case "Stage_12":
                    if (connectedObj_popup.name.Equals("vendingMachine"))
                    {
                        text.text = string.Empty;
                        return;
                    }
                    break;
            }

            text.text = PuzzleDataBase.instance.GetPopupData(connectedObj_popup.name);
        }
        else if (hint_images.Length > 0) // hint
        {
            // 예외처리 - Hint 처리
            switch (LoadingSceneManager.GetCurrentSceneName())
            {
                case "Stage_07": // 07 스테이지 퍼즐박스 처리
                    if (connectedObj_popup.name.Equals("PatternPoster"))
                    {
                        // 쪽지 밑에 COLOR SEQUENCE PUZZLE 힌트를 보여준다
                        SetHintSprite("PuzzleBox_open");
                        return;
                    }
                    break;
                case "Stage_09": // 09 스테이지 몇몇 잠금장치 통합
                    if (connectedObj_popup.name.Equals("Scratch"))
                    {
                        // 지침서의 스프레이를 뿌린 자국을 통해 색을 보여준다
                        SetHintSprite("PurpleLocker");
                        return;
                    }
                    else if (connectedObj_popup.name.Equals("ComputerScreen"))
                    {
                        // 컴퓨터로 조회한 것을 보여준다
                        SetHintSprite("AluminiumLocker");
                        return;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Reopening the vending machine cancels a pending product call and hides the purchase image
    /// immediately. The TV effect is started again on every enable.
    /// </summary>
    protected override void OnEnable()
    {
        switch (LoadingSceneManager.GetCurrentSceneName())
        {
            case "Stage_12":
                if (connectedObj_popup.name.Equals("vendingMachine"))
                {
                    CancelInvoke();
                    hint_images[4].enabled = false;
                }
                break;
        }

        base.OnEnable();

        if ((LoadingSceneManager.GetCurrentSceneName().Equals("Stage_10")) && (connectedObj_popup.name.Equals("TvOn")))
        {
            StartCoroutine(Effect_TvOn());
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Requires Connect to have been called, since the bound object is told about every close.
        connectedObj_popup.NotifyClosePopup(); // - 아주 구조미흡한 연결
    }

    public void Connect(Obj_Popup obj_popup)
    {
        connectedObj_popup = obj_popup;
    }

    /// <summary>
    /// Turns each digit of the solution into a sprite index via char - '0'; for example, "305" sets
    /// images 0, 1, 2 to sprites 3, 0, 5. Needs at least as many hint images as digits.
    /// </summary>
    private void SetHintSprite(string puzzleObjName)
    {
        string correctSolution = PuzzleDataBase.instance.GetSolution(puzzleObjName);

        for (int i = 0; i < correctSolution.Length; i++)
        {
            // For this lock the digits are drawn in reverse, so "305" sets images 0, 1, 2 to
            // sprites 5, 0, 3.
            if (LoadingSceneManager.GetCurrentSceneName().Equals("Stage_09") && puzzleObjName.Equals("PurpleLocker"))
            {
                // 자물쇠 정답자리 숫자 접근하기 어려움
                hint_images[i].sprite = hint_sprites[correctSolution[(correctSolution.Length - 1) - i] - '0'];
            }
            else
            {
                hint_images[i].sprite = hint_sprites[correctSolution[i] - '0'];
            }
        }
    }

    /// <summary>
    /// Every 0.5 s it shows the next of four sprites, upright for 0–1 and turned 180° for 2–3, at a
    /// random point within 400 units of the centre; idx wraps from 3 back to 0. Loops while the
    /// popup stays active.
    /// </summary>
    private System.Collections.IEnumerator Effect_TvOn()
    {
        int idx = 0;
        string solution = PuzzleDataBase.instance.GetSolution("Frame");

        while (gameObject.activeInHierarchy)
        {
            hint_images[0].sprite = hint_sprites[idx];

            if (idx == 0)
            {
                hint_images[0].transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            }
            else if (idx == 1)
            {
                hint_images[0].transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            }
            else if (idx == 2)
            {
                hint_images[0].transform.localEulerAngles = new Vector3(0f, 0f, 180f);
            }
            else if (idx == 3)
            {
                hint_images[0].transform.localEulerAngles = new Vector3(0f, 0f, 180f);
            }

            hint_images[0].rectTransform.localPosition = Random.insideUnitCircle * 400;

            idx++;

            if (idx > 3)
            {
                idx = 0;
            }

            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Consumes the first in-use money item in this order and adds its value. Plural items count as
    /// several pieces (ten coins → 50, five-hundred coins → 1500). Notes play sound 8 instead of 7.
    /// With no matching item, only the display is refreshed.
    /// </summary>
    public void Set_Money()
    {
        if (Inventory.instance.IsUsingItem("Item_tenCoin"))
        {
            Inventory.instance.RemoveItem("Item_tenCoin");
            AudioManager.instance.Play_Stage_SoundIndex(7);
            m_GetCoinCount = m_GetCoinCount + 10;
        }
        else if (Inventory.instance.IsUsingItem("Item_tenCoins"))
        {
            Inventory.instance.RemoveItem("Item_tenCoins");
            AudioManager.instance.Play_Stage_SoundIndex(7);
            m_GetCoinCount = m_GetCoinCount + 50;
        }
        else if (Inventory.instance.IsUsingItem("Item_hundredCoin"))
        {
            Inventory.instance.RemoveItem("Item_hundredCoin");
            AudioManager.instance.Play_Stage_SoundIndex(7);
            m_GetCoinCount = m_GetCoinCount + 100;
        }
        else if (Inventory.instance.IsUsingItem("Item_hundredCoins"))
        {
            Inventory.instance.RemoveItem("Item_hundredCoins");
            AudioManager.instance.Play_Stage_SoundIndex(7);
            m_GetCoinCount = m_GetCoinCount + 500;
        }
        else if (Inventory.instance.IsUsingItem("Item_fiveHundredCoin"))
        {
            Inventory.instance.RemoveItem("Item_fiveHundredCoin");
            AudioManager.instance.Play_Stage_SoundIndex(7);
            m_GetCoinCount = m_GetCoinCount + 500;
        }
        else if (Inventory.instance.IsUsingItem("Item_fiveHundredCoins"))
        {
            Inventory.instance.RemoveItem("Item_fiveHundredCoins");
            AudioManager.instance.Play_Stage_SoundIndex(7);
            m_GetCoinCount = m_GetCoinCount + 1500;
        }
        else if (Inventory.instance.IsUsingItem("Item_oneThousandMoney"))
        {
            Inventory.instance.RemoveItem("Item_oneThousandMoney");
            AudioManager.instance.Play_Stage_SoundIndex(8);
            m_GetCoinCount = m_GetCoinCount + 1000;
        }
        else if (Inventory.instance.IsUsingItem("Item_oneThousandMoneys"))
        {
            Inventory.instance.RemoveItem("Item_oneThousandMoneys");
            AudioManager.instance.Play_Stage_SoundIndex(8);
            m_GetCoinCount = m_GetCoinCount + 3000;
        }
        text.text = m_GetCoinCount.ToString();
    }

    /// <summary>
    /// Highlights capsule 1 in white and dims the other three to faint black; the four Select
    /// methods differ only in which index is chosen.
    /// </summary>
    public void Select_Capsule_1()
    {
        m_SelectCapsuleIndex = 1;
        hint_images[0].color = Color.white;
        hint_images[1].color = new Color(0, 0, 0, 0.1f);
        hint_images[2].color = new Color(0, 0, 0, 0.1f);
        hint_images[3].color = new Color(0, 0, 0, 0.1f);
    }
    public void Select_Capsule_2()
    {
        m_SelectCapsuleIndex = 2;
        hint_images[0].color = new Color(0, 0, 0, 0.1f);
        hint_images[1].color = Color.white;
        hint_images[2].color = new Color(0, 0, 0, 0.1f);
        hint_images[3].color = new Color(0, 0, 0, 0.1f);
    }
    public void Select_Capsule_3()
    {
        m_SelectCapsuleIndex = 3;
        hint_images[0].color = new Color(0, 0, 0, 0.1f);
        hint_images[1].color = new Color(0, 0, 0, 0.1f);
        hint_images[2].color = Color.white;
        hint_images[3].color = new Color(0, 0, 0, 0.1f);
    }
    public void Select_Capsule_4()
    {
        m_SelectCapsuleIndex = 4;
        hint_images[0].color = new Color(0, 0, 0, 0.1f);
        hint_images[1].color = new Color(0, 0, 0, 0.1f);
        hint_images[2].color = new Color(0, 0, 0, 0.1f);
        hint_images[3].color = Color.white;
    }

    /// <summary>
    /// Price is 1000 times the selected index; for example, with 2500 coins and capsule 2 selected,
    /// 2000 is taken and 500 remains. An affordable purchase adds the capsule item, dims every
    /// choice and shows hint_images[4] for one second. CancelInvoke makes a quick second purchase
    /// restart that timer. The selection stays set, so pressing again buys another if coins
    /// suffice.
    /// </summary>
    public void Get_SelectCapsuleProduct()
    {
        if(m_SelectCapsuleIndex == 1)
        {
            if(m_GetCoinCount >= 1000)
            {
                m_GetCoinCount = m_GetCoinCount - 1000;
                AudioManager.instance.Play_Stage_SoundIndex(9);
                Inventory.instance.AddItem("Item_capsule_1", true, true);
                hint_images[0].color = new Color(0, 0, 0, 0.1f);
                hint_images[1].color = new Color(0, 0, 0, 0.1f);
                hint_images[2].color = new Color(0, 0, 0, 0.1f);
                hint_images[3].color = new Color(0, 0, 0, 0.1f);

                hint_images[4].enabled = true;
                CancelInvoke();
                Invoke("product", 1f);

            }
        }
        else if (m_SelectCapsuleIndex == 2)
        {
            if (m_GetCoinCount >= 2000)
            {
                m_GetCoinCount = m_GetCoinCount - 2000;
                AudioManager.instance.Play_Stage_SoundIndex(9);
                Inventory.instance.AddItem("Item_capsule_2", true, true);
                hint_images[0].color = new Color(0, 0, 0, 0.1f);
                hint_images[1].color = new Color(0, 0, 0, 0.1f);
                hint_images[2].color = new Color(0, 0, 0, 0.1f);
                hint_images[3].color = new Color(0, 0, 0, 0.1f);

                hint_images[4].enabled = true;
                CancelInvoke();
                Invoke("product", 1f);
            }
        }
        else if (m_SelectCapsuleIndex == 3)
        {
            if (m_GetCoinCount >= 3000)
            {
                m_GetCoinCount = m_GetCoinCount - 3000;
                AudioManager.instance.Play_Stage_SoundIndex(9);
                Inventory.instance.AddItem("Item_capsule_3", true, true);
                hint_images[0].color = new Color(0, 0, 0, 0.1f);
                hint_images[1].color = new Color(0, 0, 0, 0.1f);
                hint_images[2].color = new Color(0, 0, 0, 0.1f);
                hint_images[3].color = new Color(0, 0, 0, 0.1f);

                hint_images[4].enabled = true;
                CancelInvoke();
                Invoke("product", 1f);
            }
        }
        else if (m_SelectCapsuleIndex == 4)
        {
            if (m_GetCoinCount >= 4000)
            {
                m_GetCoinCount = m_GetCoinCount - 4000;
                AudioManager.instance.Play_Stage_SoundIndex(9);
                Inventory.instance.AddItem("Item_capsule_4", true, true);
                hint_images[0].color = new Color(0, 0, 0, 0.1f);
                hint_images[1].color = new Color(0, 0, 0, 0.1f);
                hint_images[2].color = new Color(0, 0, 0, 0.1f);
                hint_images[3].color = new Color(0, 0, 0, 0.1f);

                hint_images[4].enabled = true;
                CancelInvoke();
                Invoke("product", 1f);
            }
        }

        text.text = m_GetCoinCount.ToString();
    }

    /// <summary>
    /// Called by name through Invoke one second after a purchase, to hide the dispensed image.
    /// </summary>
    void product()
    {
        hint_images[4].enabled = false;
    }
}
