/*
 * Quest panel that binds each Quest component to its QuestType on Awake and keeps a banner ad
 * shown while open. It offers a confirm popup whose two choices run handlers supplied by
 * ShowQuestAskPopup: one directly, the other after a reward ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Quest : UI
{
    [SerializeField] private Quest[] quests;

    [Header("QuestAskPopup")]

    [SerializeField] private GameObject questAskPopup_panel;
    [SerializeField] private Text questAskPopupData_text;

    public static vv_Handler questAlram_handler; // Quest_data에서 데이터에 삽입

    private vv_Handler firstButton_handler;
    private vv_Handler secondButton_handler;

    private void Awake()
    {
        // 퀘스트 초기화
        for (int i = 0; i < quests.Length; i++)
        {
            // Quest i gets QuestType i, so the inspector order of quests must follow the enum.
            quests[i].SetQuest((QuestInfo.QuestType)i, this);
        }

        // 퀘스트 확인 팝업 초기화
        questAskPopupData_text.text = AskPopupManager.GetAskPopupMessage(AskPopupType.questAskPopup).text;
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Requests a reward video if none is loaded, so one can be ready for the popup's ad
        // button.
        if (!AdsManager.instance.IsLoadedRewardVideo())
        {
            AdsManager.instance.RequestRewardVideo();
        }

        AdsManager.instance.ShowBanner();
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        AdsManager.instance.HideBanner();
    }

    /// <summary>
    /// Must be called before either popup button is clicked, since both invoke their stored handler
    /// directly.
    /// </summary>
    public void ShowQuestAskPopup(vv_Handler firstButton, vv_Handler secondButton)
    {
        questAskPopup_panel.SetActive(true);
        firstButton_handler = firstButton;
        secondButton_handler = secondButton;
    }

    public void ClickQuestAskPopupRewardAdButton()
    {
        AdsManager.instance.ShowRewardAd(GetRewardForWatchRewardAd, true);
    }

    public void ClickQuestAskPopupNormalButton()
    {
        firstButton_handler();
        questAskPopup_panel.SetActive(false);
    }

    /// <summary>
    /// Callback handed to ShowRewardAd; runs the second handler and closes the popup.
    /// </summary>
    private void GetRewardForWatchRewardAd()
    {
        secondButton_handler();
        questAskPopup_panel.SetActive(false);
    }
}
