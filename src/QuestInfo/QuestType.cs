/*
 * Names the quest kinds as a plain enum whose integer values are implicit, counting from zero in
 * declaration order.
 */
namespace QuestInfo
{
    public enum QuestType
    {
        Install,
        Stage_01,
        Stage_02,
        Stage_03,
        Stage_04,
        Stage_05,
        Stage_06,
        Stage_07,
        Stage_08,
        Stage_09,
        Stage_10,
        Stage_11,
        Stage_12,
        Stage_13,
        /// <summary>
        /// Stage_01 to Stage_13 hold 1 to 13, so RewardAd_01 is 14; inserting or reordering any
        /// member renumbers every later one.
        /// </summary>
        RewardAd_01,
        RewardAd_10,
        RewardAd_30,
        Ticket_01,
        Ticket_05,
        Ticket_10,
        Sheild_01,
        Sheild_05,
        Sherlock_01,
        Sherlock_05,
        GodHand_01,
        GodHand_05,
    }
}
