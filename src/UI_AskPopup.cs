/*
 * A shared two-button popup. Show stores the popup type and the two button callbacks, sets the
 * message from AskPopupManager or from given text, and restyles the buttons for that type. For the
 * three item-use types it also plays a sound, swaps the background and shows how many of that item
 * the player owns. The first button runs its callback and then, for item-use types, either spends
 * one item and closes or opens the shop on that item when none is left. The second button runs its
 * callback and closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_AskPopup : UI
{
    [SerializeField]
    private Text ask_text;
    [SerializeField]
    private Image[] buttonImages;
    [SerializeField]
    private Sprite[] buttonColor_sprites;

    [Header("Open Hint For Puzzle")]
    [SerializeField]
    private Text silverCoin_text;
    [SerializeField]
    private Sprite openHint_sprite;
    [SerializeField]
    private Sprite[] ItemUseBG_sprites;
    [SerializeField]
    private Image BG_Image;
    [SerializeField]
    private Text ItemCount_text;
    [SerializeField]
    private GameObject m_ShopPopup;
    [SerializeField]
    private Shop m_ShopButton;

    /// <summary>
    /// Show sets this, and the button clicks and Get_UseItemCount read it, so it always refers to
    /// the popup currently shown.
    /// </summary>
    AskPopupType m_type;
    /// <summary>
    /// The second button's sprite as the scene sets it, put back after the quit popup recolours it.
    /// </summary>
    Sprite m_secondButton_sprite;
    /// <summary>
    /// When true, the next first-button press on a non-item popup leaves the popup open and resets
    /// this flag. A callback run by that press can set it, because the callback runs before the
    /// check.
    /// </summary>
    public bool m_isCoinCheck;

    private event vv_Handler firstButtonHandler;
    private event vv_Handler secondButtonHandler;

    void Awake()
    {
        m_secondButton_sprite = buttonImages[1].sprite;
    }

    public void Show(AskPopupType type, vv_Handler firstButtonHandler, vv_Handler secondButtonHandler = null)
    {
        m_type = type;

        // Item counts are read when the popup is shown. Indices 0 to 2 of ItemUseBG_sprites are
        // the shield, hint and god-hand backgrounds.
        if (type == AskPopupType.useShield)
        {
            AudioManager.instance.Play_ItemPopup_Sound();
            BG_Image.sprite = ItemUseBG_sprites[0];
            ItemCount_text.text = UserData.shield.ToString();
        }
        else if (type == AskPopupType.useHint)
        {
            AudioManager.instance.Play_ItemPopup_Sound();
            BG_Image.sprite = ItemUseBG_sprites[1];
            ItemCount_text.text = UserData.sherlock.ToString();
        }
        else if (type == AskPopupType.useGodHand)
        {
            AudioManager.instance.Play_ItemPopup_Sound();
            BG_Image.sprite = ItemUseBG_sprites[2];
            ItemCount_text.text = UserData.godHand.ToString();
        }

        // Activating the popup also registers it with the back button through UI.OnEnable.
        gameObject.SetActive(true);
        SetAskText(type);
        this.firstButtonHandler = firstButtonHandler;
        this.secondButtonHandler = secondButtonHandler;
        ChangeButtonImageForAskPopuptype(type);
    }

    /// <summary>
    /// This overload works like the one above, except the message is the given text rather than the
    /// loaded one.
    /// </summary>
    public void Show(AskPopupType type, string asktext, vv_Handler firstButtonHandler, vv_Handler secondButtonHandler)
    {
        m_type = type;

        if (type == AskPopupType.useShield)
        {
            AudioManager.instance.Play_ItemPopup_Sound();
            BG_Image.sprite = ItemUseBG_sprites[0];
            ItemCount_text.text = UserData.shield.ToString();
        }
        else if (type == AskPopupType.useHint)
        {
            AudioManager.instance.Play_ItemPopup_Sound();
            BG_Image.sprite = ItemUseBG_sprites[1];
            ItemCount_text.text = UserData.sherlock.ToString();
        }
        else if (type == AskPopupType.useGodHand)
        {
            AudioManager.instance.Play_ItemPopup_Sound();
            BG_Image.sprite = ItemUseBG_sprites[2];
            ItemCount_text.text = UserData.godHand.ToString();
        }

        gameObject.SetActive(true);
        ask_text.text = asktext;
        this.firstButtonHandler = firstButtonHandler;
        this.secondButtonHandler = secondButtonHandler;
        ChangeButtonImageForAskPopuptype(type);
    }

    private void SetAskText(AskPopupType type)
    {
        AskPopupMessage message = AskPopupManager.GetAskPopupMessage(type);
        ask_text.text = message.text;
    }

    public void ClickFirstButton()
    {
        if (firstButtonHandler != null)
        {
            firstButtonHandler();
        }

        // The callback has already run by the time the item count is checked.
        if (m_type == AskPopupType.useShield || m_type == AskPopupType.useGodHand || m_type == AskPopupType.useHint)
        {
            // Example: with 2 shields, a press spends one, shows 1 and closes. With 0 shields the
            // popup stays open and the shop opens on the shield entry.
            if (Get_UseItemCount(true))
            {
                Close();
            }
            else
            {
                m_ShopPopup.SetActive(true);
                m_ShopButton.ClickItemTap();

                if (m_type == AskPopupType.useShield)
                {
                    m_ShopButton.Set_Shield();
                }
                else if (m_type == AskPopupType.useGodHand)
                {
                    m_ShopButton.Set_GodHand();
                }
                else if (m_type == AskPopupType.useHint)
                {
                    m_ShopButton.Set_Hint();
                }
            }
        }
        else
        {
            if (m_isCoinCheck == true)
                m_isCoinCheck = false;
            else
                Close();
        }
    }

    public void ClickSecondButton()
    {
        if (secondButtonHandler != null)
        {
            secondButtonHandler();
        }
        Close();
    }

    /// <summary>
    /// Returns whether at least one of the item for this popup type is owned. With _isUse it also
    /// spends one, updates the count shown and advances the item's quests. Other types return false.
    /// </summary>
    public bool Get_UseItemCount(bool _isUse = false)
    {
        if (m_type == AskPopupType.useShield)
        {
            if (UserData.shield > 0)
            {
                if (_isUse)
                {
                    UserData.shield--;
                    ItemCount_text.text = UserData.shield.ToString();
                    QuestManager.instance.ProgressQuest(QuestInfo.QuestType.Sheild_01);
                    QuestManager.instance.ProgressQuest(QuestInfo.QuestType.Sheild_05);

                    // Spending a shield also closes an open panel with exactly this name, by
                    // sending it a Close message.
                    GameObject obj = GameObject.Find("Panel_puzzleSpiderWeb");

                    if (obj != null)
                    {
                        obj.SendMessage("Close");
                    }
                }
                return true;
            }
        }
        else if (m_type == AskPopupType.useGodHand)
        {
            if (UserData.godHand > 0)
            {
                if (_isUse)
                {
                    UserData.godHand--;
                    ItemCount_text.text = UserData.godHand.ToString();
                    QuestManager.instance.ProgressQuest(QuestInfo.QuestType.GodHand_01);
                    QuestManager.instance.ProgressQuest(QuestInfo.QuestType.GodHand_05);
                }
                return true;
            }
        }
        else if (m_type == AskPopupType.useHint)
        {
            if (UserData.sherlock > 0)
            {
                if (_isUse)
                {
                    UserData.sherlock--;
                    ItemCount_text.text = UserData.sherlock.ToString();
                    QuestManager.instance.ProgressQuest(QuestInfo.QuestType.Sherlock_01);
                    QuestManager.instance.ProgressQuest(QuestInfo.QuestType.Sherlock_05);
                }
                return true;
            }
        }

        return false;
    }

    private void ChangeButtonImageForAskPopuptype(AskPopupType type)
    {
        if (silverCoin_text != null)
        {
            // The coin display's parent is shown only for openHint, which also refreshes the coin
            // count.
            silverCoin_text.transform.parent.gameObject.SetActive(type == AskPopupType.openHint);
            if (type == AskPopupType.openHint)
                UpdateCoinCount();
        }
        // Resetting first undoes the recolour from an earlier quit popup; only quit replaces the
        // second sprite.
        buttonImages[1].sprite = m_secondButton_sprite;
        if (type == AskPopupType.quit)
        {
            buttonImages[0].sprite = buttonColor_sprites[0];
            buttonImages[1].sprite = buttonColor_sprites[1];
        }
        else if (type == AskPopupType.openHint)
        {
            buttonImages[0].sprite = openHint_sprite;
        }
        else
        {
            buttonImages[0].sprite = buttonColor_sprites[0];
        }
    }

    private void UpdateCoinCount()
    {
        silverCoin_text.text = UserData.coin.ToString();
    }
}
