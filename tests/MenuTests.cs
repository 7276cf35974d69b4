/*
 * These tests drive the menus on the stage select scene by pressing named buttons, then check the
 * saved UserData counters, which panels and alarm images are active, and the ad and link events in
 * Recorded. The static helpers read the screen back as plain values: quest progress text, quest
 * row order, the five item counts and the attendance day marks. NextDay moves the last attendance
 * to yesterday and reloads the scene, so each load sees a new day; the attendance tests depend on
 * this and always make that change before the load.
 */
using System;
using System.Linq;
using QuestInfo;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MenuTests : GameTest
    {
        /// <summary>
        /// Reads the third child of the quest row, whose text the asserts below expect in the form
        /// "current / max", such as "1 / 5".
        /// </summary>
        static string Progress(string quest)
        {
            return Find("Quest_" + quest).transform.GetChild(2).GetComponent<Text>().text;
        }

        /// <summary>
        /// Gives the name of the row at that index among Quest_Install's siblings, which is the
        /// order the list shows.
        /// </summary>
        static string Row(int index)
        {
            return Find("Quest_Install").transform.parent.GetChild(index).name;
        }

        /// <summary>
        /// The order here (coin, ticket, shield, sherlock, godHand) is the column order of the
        /// rewards table in Attendance_SevenDaysOfRewards.
        /// </summary>
        static int[] Items()
        {
            return new[] { UserData.coin, UserData.ticket, UserData.shield, UserData.sherlock, UserData.godHand };
        }

        // The days whose button shows its child: 0 the highlight, 1 the claimed mark.
        static int[] Marked(int child)
        {
            return Enumerable.Range(1, 7).Where(d => Find("Button_day" + d).transform.GetChild(child).gameObject.activeSelf).ToArray();
        }

        static void NextDay()
        {
            // The record is changed through a local and then assigned back, so the change passes
            // through the UserData setter before the scene loads.
            AttendanceData data = UserData.attendanceData;
            data.lastAttendance_dateTime = DateTime.Today.AddDays(-1);
            UserData.attendanceData = data;
            Load("StageSelectScene");
        }

        // Quests: progress per row, claimable first, claim and ad claim pay, alarm follows.
        [Fact]
        public void Quests_ClaimAndAdClaim()
        {
            StageSelect();
            // Ticket_01 now shows 1 of 1 and can be claimed; Ticket_05 shows 1 of 5, which is
            // enough to turn the quest alarm on.
            QuestManager.instance.ProgressQuest(QuestType.Ticket_01);
            QuestManager.instance.ProgressQuest(QuestType.Ticket_05);
            Assert.True(Active("Image_questAlarm"));

            Press("Button_quest");
            Assert.Equal("1 / 5", Progress("Ticket_05"));
            Assert.Equal("1 / 1", Progress("Ticket_01"));
            // The first two rows are compared as a set, so either order of the two claimable
            // quests passes.
            string[] first = { Row(0), Row(1) };
            Assert.Contains("Quest_Install", first);
            Assert.Contains("Quest_Ticket_01", first);

            Press("Button_get_Install");
            Press("Button_reward");
            // The plain claim on Install pays 5 coins, and the popup closes after it.
            Assert.Equal(5, UserData.coin);
            Assert.False(Active("Panel_questAskPopup"));
            // The alarm stays on because Ticket_01 still waits to be claimed.
            Assert.True(Active("Image_questAlarm"));

            Press("Button_get_Ticket_01");
            Press("Button_rewardAd");
            Assert.True(Recorded.Has("ad", "reward video shown"));
            // That makes 11 coins in all: the 5 from Install plus 2 * 3 from the ad claim.
            Assert.Equal(5 + 2 * 3, UserData.coin);
            Assert.True(QuestManager.instance.IsClearQuest(QuestType.Ticket_01));
            // With nothing left to claim, the alarm turns off.
            Assert.False(Active("Image_questAlarm"));
        }

        // Attendance: opens by itself when due, one reward a day in order, alarm follows; reopened on the day after the seventh, the
        // board starts clean.
        [Fact]
        public void Attendance_SevenDaysOfRewards()
        {
            // One row per day, in Items order; day 4, for example, pays 3 coins and nothing else.
            int[][] rewards =
            {
                new[] { 2, 0, 0, 0, 0 }, new[] { 0, 1, 0, 0, 0 }, new[] { 0, 0, 1, 0, 0 }, new[] { 3, 0, 0, 0, 0 },
                new[] { 0, 0, 0, 1, 0 }, new[] { 5, 0, 0, 0, 0 }, new[] { 0, 0, 0, 0, 1 },
            };
            StageSelect();
            for (int day = 1; day <= 7; day++)
            {
                if (day > 1)
                    NextDay();
                Assert.True(Active("Panel_attendance"));
                Assert.True(Active("Image_attendanceAlarm"));
                int[] before = Items();
                Press("Button_day" + day);
                // Zip subtracts each old count from the new one, so every item must change by
                // exactly the listed amount.
                Assert.Equal(rewards[day - 1], Items().Zip(before, (a, b) => a - b).ToArray());
                Assert.False(Active("Image_attendanceAlarm"));
            }
            Assert.Equal(7, AttendanceManager.instance.GetAttendanceDay());

            // The panel is closed first so that Button_attendance has to reopen it. The date is
            // then moved back a day, the same as in NextDay, but no reload follows.
            Find<UI_Attendance>("Panel_attendance").Close();
            AttendanceData data = UserData.attendanceData;
            data.lastAttendance_dateTime = DateTime.Today.AddDays(-1);
            UserData.attendanceData = data;
            Press("Button_attendance");
            // On the day after day 7, only day 1 is highlighted and no day shows the claimed mark.
            Assert.Equal(new[] { 1 }, Marked(0));
            Assert.Empty(Marked(1));
        }

        // Attendance rules: after day 7 the cycle restarts; same-day and out-of-order claims give nothing.
        [Fact]
        public void Attendance_CycleAndRefusals()
        {
            Title();
            // The data says day 7 was claimed yesterday. On load the counter reads 0, which means
            // a new cycle has started.
            UserData.attendanceData = new AttendanceData { attendanceDay = 7, lastAttendance_dateTime = DateTime.Today.AddDays(-1) };
            Load("StageSelectScene");
            UI_Attendance panel = Find<UI_Attendance>("Panel_attendance");
            Assert.True(panel.gameObject.activeSelf);
            Assert.Equal(0, AttendanceManager.instance.GetAttendanceDay());

            // Day 3 is out of order, so it gives no shield.
            panel.ClickRewardButton(3);
            Assert.Equal(0, UserData.shield);
            Press("Button_day1");
            Assert.Equal(2, UserData.coin);
            // A second claim of day 1 and a claim of day 2 on the same day both pay nothing. Coins
            // stay at 2 and the day stays at 1.
            panel.ClickRewardButton(1);
            panel.ClickRewardButton(2);
            Assert.Equal(2, UserData.coin);
            Assert.Equal(1, UserData.ticket);
            Assert.Equal(1, AttendanceManager.instance.GetAttendanceDay());
        }

        // Options: music and effects on/off saved, applied to the channels, and kept after relaunch.
        [Fact]
        public void Options_SoundSavedAndApplied()
        {
            StageSelect();
            Press("Button_option");
            Press("Button_bgm");
            Press("Button_effect");
            Assert.False(UserData.onBgm);
            Assert.False(UserData.onEffect);
            // Switching a channel off sets its AudioSource volume to 0.
            Assert.Equal(0f, Find<AudioSource>("Bgm").volume);
            Assert.Equal(0f, Find<AudioSource>("Effect").volume);

            // After Relaunch, both settings and both volumes must come back from saved data.
            Relaunch();
            StageSelect();
            Assert.False(UserData.onBgm);
            Assert.False(UserData.onEffect);
            Assert.Equal(0f, Find<AudioSource>("Bgm").volume);
            Assert.Equal(0f, Find<AudioSource>("Effect").volume);

            Press("Button_option");
            Press("Button_bgm");
            Assert.True(UserData.onBgm);
            Assert.Equal(1f, Find<AudioSource>("Bgm").volume);
        }

        // Options: tabs switch panels, and a second click during the slide still leaves each tab in its own slot; credits close with an
        // interstitial; links recorded.
        [Fact]
        public void Options_TabsCreditsAndLinks()
        {
            StageSelect();
            Press("Button_option");
            // Press returns a result, and the test asserts it is true. Engine.Run then gives the
            // tab slide 0.3 seconds before the panels are checked.
            Assert.True(Press("Button_gameInfoTab"));
            Engine.Run(0.3f);
            Assert.True(Active("Panel_gameInfo"));
            Assert.False(Active("Panel_sound"));
            Assert.True(Press("Button_languageTab"));
            Engine.Run(0.3f);
            Assert.True(Active("Panel_language"));
            Assert.False(Active("Panel_gameInfo"));
            Assert.True(Press("Button_soundTab"));
            Engine.Run(0.3f);
            Assert.True(Active("Panel_sound"));
            Assert.False(Active("Panel_language"));

            Press("Button_gameInfoTab");
            Press("Button_credit");
            Assert.True(Active("Panel_credit"));
            Press("Button_closeCredit");
            Assert.False(Active("Panel_credit"));
            // Closing the credits shows an interstitial ad.
            Assert.True(Recorded.Has("ad", "interstitial shown"));

            // The event log is cleared so that only the four link presses are counted. The mail
            // button must record a mailto: url.
            Recorded.Clear();
            foreach (string link in new[] { "Button_privacyPolicy", "Button_moreGame", "Button_mail", "Button_facebook" })
                Press(link);
            Assert.Equal(4, Recorded.events.Count(e => e.StartsWith("url: ")));
            Assert.Contains(Recorded.events, e => e.StartsWith("url: mailto:"));

            // No time passes between these two presses, so the second one arrives during the
            // slide. After 0.5 seconds the tabs must sit 190 apart at x -380, -190 and 0, with the
            // chosen language tab at 0.
            Press("Button_soundTab");
            Press("Button_languageTab");
            Engine.Run(0.5f);
            Assert.Equal(new[] { -380f, -190f, 0f }, new[] { "Button_soundTab", "Button_gameInfoTab", "Button_languageTab" }
                .Select(tab => Find(tab).transform.localPosition.x));
        }

        // Options: a language change is asked, saved, and the title reloads in it.
        [Fact]
        public void Options_LanguageChangeReloadsTitle()
        {
            StageSelect();
            Press("Button_option");
            Press("Button_languageTab");
            Press("Button_Korea");
            // The confirmation text must contain the Korean language name before the change is
            // confirmed.
            Assert.Contains("한국어", TextOf("Text_ask"));
            Press("Button_yes");
            Assert.Equal("TitleScene", Engine.activeSceneName);
            Assert.Equal(Language.Korea, UserData.language);
            // The title sprite's name ends in the chosen language.
            Assert.Equal("Title_Korea", Find<Image>("Image_title").sprite.name);

            Relaunch();
            Title();
            Assert.Equal(Language.Korea, UserData.language);
        }

        // Quest progress: claimable exactly at the max, no progress after, notify handler runs once.
        [Fact]
        public void QuestProgress_ClaimableAtMax()
        {
            Title();
            int notified = 0;
            // The handler only counts calls, so the test can check that it fires once.
            QuestManager.notify_handler = () => notified++;
            // Four steps take Ticket_05 to 4 of 5. The quest stays in progress and the handler is
            // not called.
            for (int i = 1; i <= 4; i++)
                QuestManager.instance.ProgressQuest(QuestType.Ticket_05);
            Assert.True(UserData.IsQuestState(QuestType.Ticket_05, QuestState.progress));
            Assert.Equal(0, notified);

            // The fifth step reaches the maximum: the quest becomes claimable and the handler runs
            // once.
            QuestManager.instance.ProgressQuest(QuestType.Ticket_05);
            Assert.True(QuestManager.instance.IsClearAbleQuest(QuestType.Ticket_05));
            Assert.Equal(1, notified);

            // A sixth step leaves progress at 5 and does not call the handler a second time.
            QuestManager.instance.ProgressQuest(QuestType.Ticket_05);
            Assert.Equal(5, UserData.GetQuestProgressVal(QuestType.Ticket_05));
            Assert.True(QuestManager.instance.IsClearAbleQuest(QuestType.Ticket_05));
            Assert.Equal(1, notified);
        }
    }
}
