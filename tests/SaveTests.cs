/*
 * Checks that player data survives a relaunch and that a first launch starts from the expected
 * defaults. Both tests reach a scene through GameTest helpers, then read values back from UserData
 * and the XmlManager save store. The first test writes every kind of saved value, calls Relaunch
 * and checks each one after returning to the title. The second test sets the system language
 * before the first Title call, so the default language comes from it.
 */
using System;
using QuestInfo;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SaveTests : GameTest
    {
        // Counts, stage, quest, language, sound, attendance and remove-ads are read back by the next launch.
        [Fact]
        public void Progress_IsReadBackNextLaunch()
        {
            // The writes come after StageSelect and right before Relaunch, so they are the last
            // values set. Each counter gets a different number, so a swapped or unsaved counter
            // fails the array comparison after the relaunch.
            StageSelect();
            UserData.coin = 7;
            UserData.ticket = 3;
            UserData.shield = 2;
            UserData.sherlock = 4;
            UserData.godHand = 5;
            UserData.ChangeStageState(2, StageState.Clear);
            // A single ProgressQuest call is why the progress value read back for Ticket_05 is 1.
            QuestManager.instance.ProgressQuest(QuestType.Ticket_05);
            UserData.ChangeQuestState(QuestType.Install, QuestState.clear);
            UserData.language = Language.Korea;
            UserData.onBgm = false;
            UserData.onEffect = false;
            // The attendance record is replaced as a whole, and both its day count and its
            // last-attendance time must come back unchanged.
            UserData.attendanceData = new AttendanceData { attendanceDay = 3, lastAttendance_dateTime = new DateTime(2024, 5, 6) };
            UserData.BuyRemoveAdProduct();

            // Relaunch comes before Title, so every assert below reads values restored from the
            // save rather than ones still held from before.
            Relaunch();
            Title();
            Assert.Equal(new[] { 7, 3, 2, 4, 5 }, new[] { UserData.coin, UserData.ticket, UserData.shield, UserData.sherlock, UserData.godHand });
            Assert.Equal(StageState.Clear, UserData.GetStageState(2));
            Assert.Equal(1, UserData.GetQuestProgressVal(QuestType.Ticket_05));
            Assert.True(UserData.IsQuestState(QuestType.Install, QuestState.clear));
            Assert.Equal(Language.Korea, UserData.language);
            Assert.False(UserData.onBgm);
            Assert.False(UserData.onEffect);
            Assert.Equal(3, UserData.attendanceData.attendanceDay);
            Assert.Equal(new DateTime(2024, 5, 6), UserData.attendanceData.lastAttendance_dateTime);
            Assert.True(UserData.IsBuyRemoveAdProduct());
            // With remove-ads bought before the relaunch, no banner may be recorded during the new
            // launch.
            Assert.False(Recorded.Has("ad", "banner shown"));
        }

        // A fresh device gets the shipped defaults and its language saved; unknown keys read empty; counts.
        [Fact]
        public void FreshSave_HasDefaults()
        {
            // This is set before any scene loads, so the fresh save takes its language from it:
            // Korean becomes Language.Korea and is stored as "Korea" under Option/Language.
            Application.systemLanguage = SystemLanguage.Korean;
            Title();
            XmlManager xml = XmlManager.instance;
            Assert.Equal(StageState.Open, UserData.GetStageState(1));
            // Only stage 1 starts Open, and stages 2 through 13 all start Locked.
            for (int stage = 2; stage <= 13; stage++)
                Assert.Equal(StageState.Lock, UserData.GetStageState(stage));
            Assert.True(UserData.IsQuestState(QuestType.Install, QuestState.clearAble));
            Assert.True(UserData.IsQuestState(QuestType.Stage_13, QuestState.progress));
            // A fresh save starts with 0 coins and 1 ticket.
            Assert.Equal(new[] { 0, 1 }, new[] { UserData.coin, UserData.ticket });
            Assert.True(UserData.onBgm && UserData.onEffect && !UserData.IsBuyRemoveAdProduct());
            Assert.Equal(Language.Korea, UserData.language);
            Assert.Equal("Korea", xml.LoadSavedData("Option", "Language"));

            // A key that is not in the save reads as an empty string instead of failing, both for
            // an unknown field and for a stage past the thirteenth.
            Assert.Equal(string.Empty, xml.LoadSavedData("UserData", "Diamond"));
            Assert.Equal(string.Empty, xml.LoadSavedData("StageData/Stage_14", "State"));
            // StageData holds exactly 13 entries, and QuestData holds one entry for each QuestType
            // value.
            Assert.Equal(13, xml.GetSaveDataCount("StageData"));
            Assert.Equal(Enum.GetValues(typeof(QuestType)).Length, xml.GetSaveDataCount("QuestData"));
        }
    }
}
