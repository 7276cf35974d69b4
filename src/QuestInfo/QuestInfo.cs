namespace QuestInfo
{
    /// <summary>
    /// Saved by member name and read back with Enum.Parse, so renaming a member breaks existing
    /// saves.
    /// </summary>
    public enum QuestState
    {
        progress,
        clearAble,
        clear
    }

    /// <summary>
    /// A quest's fixed data from the quest XML.
    /// </summary>
    public struct QuestData
    {
        public QuestType type;
        public int maxProgressVal;
    }

    /// <summary>
    /// The player's state of one quest, from save data.
    /// </summary>
    public struct QuestData_User
    {
        public QuestType type;
        public QuestState state;
        public int curProgressVal;
    }
}
