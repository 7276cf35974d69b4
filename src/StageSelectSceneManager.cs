/*
 * Runs the stage select scene. It shows the coin and ticket counts, toggles the quest and
 * attendance alert marks, opens the shop, quest, attendance and option panels, and starts stages.
 * Start refreshes the display, then registers its update methods with UserData and with the static
 * handlers of UI_Quest, UI_Attendance and QuestManager, so later changes reach this scene. A state
 * field gates most buttons: while it is Effect, their clicks are ignored. The static
 * lastShowingStage outlives the scene, so returning here scrolls back to the stage last entered.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StageSelectSceneManager : MonoBehaviour
{
    #region list

    /// <summary>
    /// None accepts clicks and Effect blocks them. Other code switches between the two through
    /// ChangeStateToEffect and ChangeStateToNone.
    /// </summary>
    private enum StageSelectSceneState
    {
        None,
        Effect,
    }

    #endregion

    #region text

    private StageSelectSceneState state = StageSelectSceneState.None;

    [SerializeField]
    private Text coin_text;

    [SerializeField]
    private Text ticket_text;

    [SerializeField]
    private GameObject shop_panel;

    [Header("Quest")]
    [SerializeField]
    private GameObject quest_alram_obj;

    [SerializeField]
    private GameObject quest_panel;

    [Header("Attendance")]
    [SerializeField]
    private GameObject attendance_alram_obj;

    [SerializeField]
    private GameObject attendance_panel;

    [Header("")]
    [SerializeField]
    private GameObject option_panel;

    [SerializeField]
    private UI_AskPopup uI_askPopup;

    [Header("Stage")]
    [SerializeField]
    private StageScrollRect stage_scrollRect;

    [SerializeField]
    private Stage[] stages;

    private List<vv_Handler> eventHandler_list = new List<vv_Handler>();

    /// <summary>
    /// This is static so it keeps its value when the scene is reloaded. A value of 0 means no stage
    /// has been entered yet, and Start then leaves the scroll position alone.
    /// </summary>
    private static int lastShowingStage = 0;

    #endregion

    #region Monobehaviour

    private void Start()
    {
        UpdateCoinCount();
        UpdateTicketCount();
        ActiveAlramForExistClearAbleQuest();
        ActiveAlramForCanAttendance();

        // Empties the shared back-button list so that entries from an earlier scene do not remain.
        BackButtonController.Init();

        UserData.RegisterCoinCountHandler(UpdateCoinCount, true);
        UserData.RegisterTicketCountHandler(UpdateTicketCount, true);

        UI_Quest.questAlram_handler = ActiveAlramForExistClearAbleQuest;
        UI_Attendance.attendanceAlram_handler = ActiveAlramForCanAttendance;
        QuestManager.notify_handler = ActiveAlramForExistClearAbleQuest;

        // Opens the attendance panel automatically when today's attendance can still be claimed.
        if (AttendanceManager.instance.IsCanAttendance() == true)
        {
            attendance_panel.SetActive(true);
        }

        GPGSManager.UnlockAchievementGameDownload();

        if (lastShowingStage != 0)
        {
            stage_scrollRect.ShowStage(lastShowingStage);
        }
    }

    #endregion

    #region function

    public bool IsCanClickButton()
    {
        return (state == StageSelectSceneState.None) ? true : false;
    }

    public void ClickShopButton()
    {
        if (IsCanClickButton())
        {
            shop_panel.SetActive(true);
            // This uses the same panel as ClickTicketShopButton; only the tab selected differs.
            shop_panel.GetComponent<Shop>().ClickPackageTap();
        }
    }

    public void ClickTicketShopButton()
    {
        if (IsCanClickButton())
        {
            shop_panel.SetActive(true);
            shop_panel.GetComponent<Shop>().ClickItemTap();
        }
    }

    public void ClickQuestButton()
    {
        if (IsCanClickButton() == true)
        {
            quest_panel.gameObject.SetActive(true);
        }
    }

    public void ClickAttendanceButton()
    {
        if (IsCanClickButton() == true)
        {
            attendance_panel.SetActive(true);
        }
    }

    public void ClickAchievementbutton()
    {
        GPGSManager.ShowAchievement();
    }

    public void ClickOptionButton()
    {
        if (IsCanClickButton())
        {
            option_panel.SetActive(true);
        }
    }

    public void ChangeStateToNone()
    {
        state = StageSelectSceneState.None;
    }

    public void ChangeStateToEffect()
    {
        state = StageSelectSceneState.Effect;
    }

    public void CloseStageInfoPanel()
    {
        for (int i = 0; i < stages.Length; i++)
        {
            if (stages[i].IsOpenStageInfoPanel() == true)
            {
                // Only the first open info panel found is closed, and then the loop stops.
                stages[i].CloseStageInfoPanel();
                break;
            }
        }
    }

    /// <summary>
    /// 스테이지의 정보를 보여주라고 하는 message를 받는다.
    /// </summary>
    /// <param name="stage"> 정보를 호출한 스테이지 번호 </param> 
    public void NotifyShowStageInfo(int stage)
    {
        stage_scrollRect.ShowStage(stage);
    }

    public void EntranceStage(int stage)
    {
        if (IsCanClickButton())
        {
            // 해당 스테이지 플레이시 티켓이 필요 한 상태인지 여블 체크하여 플레이,,
            string useTicket = PlayerPrefs.GetString("UseStage_" + stage + "_Ticket");

            bool isUseTicket = false;
            if (useTicket != null && useTicket.Equals("True"))
                isUseTicket = true;

            // Entry is free if a ticket was spent on this stage before or if the stage is cleared.
            // Otherwise one ticket is spent, and with no tickets the shortage popup is shown.
            // Example: stage 3 is uncleared and unpaid, and the player has 2 tickets; tickets drop
            // to 1, the key is saved and Stage_03 loads.
            if (isUseTicket || (UserData.GetStageState(stage) == StageState.Clear))
            {
                lastShowingStage = stage;
                // Every entry, free or paid, advances the three ticket quests and unlocks the item
                // achievement.
                QuestManager.instance.ProgressQuest(QuestInfo.QuestType.Ticket_01);
                QuestManager.instance.ProgressQuest(QuestInfo.QuestType.Ticket_05);
                QuestManager.instance.ProgressQuest(QuestInfo.QuestType.Ticket_10);

                GPGSManager.UnlockAchievementUseGameItem();

                // The D2 format pads the number to two digits, so stage 7 loads the scene
                // Stage_07.
                LoadingSceneManager.LoadScene(string.Format("Stage_{0}", stage.ToString("D2")), true);
            }
            else if (UserData.ticket > 0)
            {                
                UserData.ticket--;
                lastShowingStage = stage;
                QuestManager.instance.ProgressQuest(QuestInfo.QuestType.Ticket_01);
                QuestManager.instance.ProgressQuest(QuestInfo.QuestType.Ticket_05);
                QuestManager.instance.ProgressQuest(QuestInfo.QuestType.Ticket_10);

                GPGSManager.UnlockAchievementUseGameItem();

                LoadingSceneManager.LoadScene(string.Format("Stage_{0}", stage.ToString("D2")), true);
                // Once this key is written, later entries to the stage take the free branch above.
                PlayerPrefs.SetString("UseStage_" + stage + "_Ticket", "True");
            }
            else
            {
                // The first button opens the ticket shop. Null leaves the second button with no
                // action besides closing the popup.
                uI_askPopup.Show(AskPopupType.shortageTicket, ClickTicketShopButton, null);
            }
        }

    }


    public void ShowAskPopup(AskPopupType type, vv_Handler firstButtonHandler, vv_Handler secondButtonHandler)
    {
        uI_askPopup.Show(type, firstButtonHandler, secondButtonHandler);
    }

    public void ShowAskPopup(AskPopupType type, string asktext, vv_Handler firstButtonHandler, vv_Handler secondButtonHandler)
    {
        uI_askPopup.Show(type, asktext, firstButtonHandler, secondButtonHandler);
    }

    private void UpdateCoinCount()
    {
        // UserData also calls this method through the handler registered in Start. The null check
        // lets the scene work without a coin label.
        if (coin_text != null)
            coin_text.text = UserData.coin.ToString();
    }

    private void UpdateTicketCount()
    {
        if (ticket_text != null)
            ticket_text.text = UserData.ticket.ToString();
    }

    /// <summary>
    /// QuestManager and UI_Quest call this through the static handlers set in Start, as well as
    /// Start itself.
    /// </summary>
    public void ActiveAlramForExistClearAbleQuest()
    {
        if (QuestManager.instance.IsExistClearAbleQuest())
        {
            quest_alram_obj.SetActive(true);
        }
        else
        {
            quest_alram_obj.SetActive(false);
        }
    }

    public void ActiveAlramForCanAttendance()
    {
        if (AttendanceManager.instance.IsCanAttendance())
        {
            attendance_alram_obj.SetActive(true);
        }
        else
        {
            attendance_alram_obj.SetActive(false);
        }
    }

    #endregion

}
