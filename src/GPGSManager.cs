using GooglePlayGames;
using UnityEngine;

/// <summary>
/// Sign-in and achievements through Google Play Games, with the ids of GPGSIds. InitializeGPGS
/// must run before LoginGPGS, and the service takes no report until the login has succeeded.
/// </summary>
public static class GPGSManager
{
    #region list

    /// <summary>
    /// Stage clear achievements by stage: index 0 is stage 1.
    /// </summary>
    private static readonly string[] stageClearIds =
    {
        GPGSIds.achievement_stage01_clear,
        GPGSIds.achievement_stage02_clear,
        GPGSIds.achievement_stage03_clear,
        GPGSIds.achievement_stage04_clear,
        GPGSIds.achievement_stage05_clear,
        GPGSIds.achievement_stage06_clear,
        GPGSIds.achievement_stage07_clear,
        GPGSIds.achievement_stage08_clear,
        GPGSIds.achievement_stage09_clear,
        GPGSIds.achievement_stage10_clear,
        GPGSIds.achievement_stage11_clear,
        GPGSIds.achievement_stage12_clear,
        GPGSIds.achievement_stage13_clear,
    };

    #endregion

    #region function

    public static void InitializeGPGS()
    {
        PlayGamesPlatform.Activate();
    }

    public static void LoginGPGS()
    {
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success) => { });
        }
    }

    public static void UnlockAchievementGameDownload()
    {
        Unlock(GPGSIds.achievement_thank_you_for_downloading);
    }

    /// <summary>
    /// Unlocks the clear achievement of a stage from 1 to 13. Kept simple: clearing stage 13, the
    /// last, also unlocks the all-stages achievement, without checking the other stages.
    /// </summary>
    public static void UnlockAchievementStageClear(int stage)
    {
        if (stage < 1 || stage > stageClearIds.Length)
        {
            return;
        }

        Unlock(stageClearIds[stage - 1]);

        if (stage == stageClearIds.Length)
        {
            Unlock(GPGSIds.achievement_thank_you_for_all_stage_clear);
        }
    }

    /// <summary>
    /// One watched reward video; the service counts the steps of each incremental achievement.
    /// </summary>
    public static void UnlockAchievementWatchVideo()
    {
        Increment(GPGSIds.achievement_watch_one_ad);
        Increment(GPGSIds.achievement_watch_ten_ad);
        Increment(GPGSIds.achievement_watch_thirty_ad);
    }

    /// <summary>
    /// One paid item used; the service counts the steps of each incremental achievement.
    /// </summary>
    public static void UnlockAchievementUseGameItem()
    {
        Increment(GPGSIds.achievement_use_a_paid_item);
        Increment(GPGSIds.achievement_use_ten_paid_item);
        Increment(GPGSIds.achievement_use_twenty_paid_item);
        Increment(GPGSIds.achievement_use_thirty_paid_item);
    }

    public static void ShowAchievement()
    {
        Social.ShowAchievementsUI();
    }

    private static void Unlock(string id)
    {
        Social.ReportProgress(id, 100.0, (bool success) => { });
    }

    private static void Increment(string id)
    {
        PlayGamesPlatform.Instance.IncrementAchievement(id, 1, (bool success) => { });
    }

    #endregion
}
