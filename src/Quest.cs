/*
 * Shows one quest row. SetQuest fills the description and reward text from XmlManager, and
 * UpdateData then shows progress and state. A claimable row is moved to the top of its parent with
 * its button enabled; a cleared one is moved to the bottom and marked. Claiming goes through the
 * UI_Quest popup, which calls GetReward or the ad variant that pays double.
 */
using UnityEngine;
using UnityEngine.UI;

public class Quest : MonoBehaviour
{
    /// <summary>
    /// Keeps OnEnable from updating before SetQuest has supplied a quest type.
    /// </summary>
    private bool b_init = false;

    QuestInfo.QuestType questType;

    [SerializeField]
    Text questData_text;
    [SerializeField]
    Text progress_text;
    [SerializeField]
    Text rewardCount_text;

    [SerializeField]
    Button get_button;
    [SerializeField]
    GameObject clear_panel;
    [SerializeField]
    Sprite clearSprite;

    UI_Quest ui_quest;

    public void SetQuest(QuestInfo.QuestType questType, UI_Quest ui_quest)
    {
        b_init = true;
        this.questType = questType;

        this.ui_quest = ui_quest;

        questData_text.text = XmlManager.instance.LoadQuestData(questType, UserData.language.ToString());
        rewardCount_text.text = XmlManager.instance.LoadQuestData(questType, "Reward");

        UpdateData();
    }

    protected void OnEnable()
    {
        if(b_init == false) return;
       
        UpdateData();    
    }

    public void UpdateData()
    {
        // Shows progress as, for example, "3 / 10".
        progress_text.text = UserData.GetQuestProgressVal(questType) + " / " + QuestManager.instance.GetQuestMaxProgressVal(questType);

        if(QuestManager.instance.IsClearAbleQuest(questType))
        {
            get_button.interactable = true;
            transform.SetAsFirstSibling();
        }
        else if(QuestManager.instance.IsClearQuest(questType))
        {
            ClearQuest();
        }
    }

    public void ClickGetButton()
    {
        if(QuestManager.instance.IsClearAbleQuest(questType))
        {
            ui_quest.ShowQuestAskPopup(GetReward, GetRewardForWatchRewardAd);
        }
    }

    void GetReward()
    {
        QuestManager.instance.ClearQuest(questType);
        UI_Quest.questAlram_handler();

        ClearQuest();

        // The reward is read back from the displayed text, so that text must be a plain integer;
        // "50" adds 50 coins.
        UserData.coin += int.Parse(rewardCount_text.text);
    }

    void GetRewardForWatchRewardAd()
    {
        QuestManager.instance.ClearQuest(questType);
        UI_Quest.questAlram_handler();

        ClearQuest();

        // Same as GetReward but doubled: "50" adds 100 coins.
        UserData.coin += int.Parse(rewardCount_text.text) * 2;
    }

    void ClearQuest()
    {
        get_button.interactable = false;
        get_button.image.sprite = clearSprite;
        clear_panel.SetActive(true);

        transform.SetAsLastSibling();
    }
}
