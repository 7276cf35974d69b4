/// <summary>
/// Tracks quest definitions and moves quests through their states. LoadData sizes an array from
/// XmlManager, one entry per quest type in index order, and stores each quest's maximum progress.
/// The other methods read or change the per-quest state kept in UserData. ProgressQuest advances
/// progress only for quests in the progress state; when progress reaches the maximum, it marks the
/// quest claimable and calls notify_handler. LoadData must run before any method that reads quests.
/// </summary>
public class QuestManager  
{
    private static QuestManager _instance;
    /// <summary>
    /// Created on first access.
    /// </summary>
    public static QuestManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new QuestManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Indexed by the quest type's integer value.
    /// </summary>
    QuestInfo.QuestData[] quests;

    public void LoadData()
    {
        quests = new QuestInfo.QuestData[XmlManager.instance.GetQuestDataCount()];
        for (int i = 0; i < quests.Length; i++)
        {
            quests[i].type = (QuestInfo.QuestType)i;
            quests[i].maxProgressVal = int.Parse(XmlManager.instance.LoadQuestData((QuestInfo.QuestType)i, "MaxProgressVal"));
        }
    }

    public int GetQuestMaxProgressVal(QuestInfo.QuestType type)
    {
        return quests[(int)type].maxProgressVal;
    }

    bool IsCanProgressQuest(QuestInfo.QuestType type)
    {
        return UserData.IsQuestState(type, QuestInfo.QuestState.progress) == true;
    }

    public static vv_Handler notify_handler;

    public void ProgressQuest(QuestInfo.QuestType type)
    {
        if(IsCanProgressQuest(type))
        {
            UserData.ProgressQuest(type);

            // Uses exact equality: with a maximum of 10, the tenth step makes the quest claimable.
            if(UserData.GetQuestProgressVal(type) == quests[(int)type].maxProgressVal)
            {
                UserData.ChangeQuestState(type, QuestInfo.QuestState.clearAble);

                if(notify_handler != null)
                {
                    notify_handler();
                }
            }
        }
    }

    public bool IsExistClearAbleQuest()
    {
        // Checks only types 0 to quests.Length - 1, as loaded by LoadData.
        for(int i = 0; i < quests.Length; i++)
        {
            if(UserData.IsQuestState((QuestInfo.QuestType)i, QuestInfo.QuestState.clearAble))
            {
                return true;
            }
        }

        return false;
    }

    public bool IsClearAbleQuest(QuestInfo.QuestType type)
    {
        return UserData.IsQuestState(type, QuestInfo.QuestState.clearAble) == true;
    }

    public bool IsClearQuest(QuestInfo.QuestType type)
    {
        return UserData.IsQuestState(type, QuestInfo.QuestState.clear) == true;
    }

    public void ClearQuest(QuestInfo.QuestType type)
    {
        UserData.ChangeQuestState(type, QuestInfo.QuestState.clear);
    }
}
