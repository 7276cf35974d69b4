/*
 * Drives the stage select screen through the shared GameTest harness. Each test sets stage states,
 * tickets or saved prefs, loads the scene, and simulates presses, drags, keys and time. It then
 * checks which objects are active, what was saved and what the services recorded. The helpers read
 * a stage button's child marks, open a stage, dismiss the attendance panel and send the back key,
 * and each advances the engine so later checks see the settled state.
 */
using Example;
using GooglePlayGames;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StageListTests : GameTest
    {
        static bool Shows(int stage, int child)
        {
            // The "00" format pads the number, so stage 3 becomes Button_stage_03. The tests read
            // child 0 as the locked mark, child 1 as the cleared mark and child 2 as the open
            // effect.
            return Find("Button_stage_" + stage.ToString("00")).transform.GetChild(child).gameObject.activeSelf;
        }

        static void Open(int stage)
        {
            Assert.True(Press("Button_stage_" + stage.ToString("00")));
            // Half a simulated second passes after the press, so the caller checks the result of
            // the tap rather than the frame it happened in.
            Engine.Run(0.5f);
        }

        static void CloseAttendance()
        {
            // The attendance panel is closed directly, so the back-key test only has to deal with
            // the panels it opens itself.
            Find<UI_Attendance>("Panel_attendance").Close();
            Engine.Step();
        }

        static void Back()
        {
            Engine.PressKey(KeyCode.Escape);
            Engine.Step();
        }

        // Locked, open and cleared stages show; a new stage's open effect plays once and is saved Open.
        [Fact]
        public void List_ShowsStatesAndOpenEffectOnce()
        {
            Title();
            UserData.ChangeStageState(2, StageState.Clear);
            UserData.ChangeStageState(3, StageState.NeedOpenEffect);
            Load("StageSelectScene");

            // Stage 1 was never changed, so it shows neither mark. Stage 4 was also never changed,
            // yet it shows the locked mark.
            Assert.False(Shows(1, 0) || Shows(1, 1));
            Assert.True(Shows(2, 1) && !Shows(2, 0));
            Assert.True(Shows(4, 0) && !Shows(4, 1));
            Assert.True(Shows(3, 2));
            // After 1.2 seconds the effect has finished, and stage 3 shows neither the effect nor
            // the lock.
            Engine.Run(1.2f);
            Assert.False(Shows(3, 2) || Shows(3, 0));

            // The relaunch shows that the state saved after the effect is Open, so reloading the
            // list does not play the effect again.
            Relaunch();
            Title();
            Assert.Equal(StageState.Open, UserData.GetStageState(3));
            Load("StageSelectScene");
            Assert.False(Shows(3, 2));
        }

        // A tap opens the info panel and scrolls to it; a vertical drag closes it.
        [Fact]
        public void Tap_OpensInfoAndScrolls_DragCloses()
        {
            Title();
            UserData.ChangeStageState(3, StageState.Open);
            Load("StageSelectScene");
            StageScrollRect scroll = Find<StageScrollRect>("StageScrollView");

            // Tapping a locked stage opens no info panel.
            Press("Button_stage_04");
            Assert.False(Active("Panel_stageInfo_04"));
            Open(3);
            Assert.True(Active("Panel_stageInfo_03"));
            // The content is scrolled to y 394, checked to one decimal place.
            Assert.Equal(394f, scroll.GetComponent<UnityEngine.UI.ScrollRect>().content.localPosition.y, 1);

            // This drag is mostly horizontal (500 across, 2 down), so the panel stays open. The
            // next drag is 400 straight down, and it closes the panel.
            Widgets.Drag(new Vector2(700f, 540f), new Vector2(1200f, 542f));
            Assert.True(Active("Panel_stageInfo_03"));
            Widgets.Drag(new Vector2(960f, 300f), new Vector2(960f, 700f));
            Assert.False(Active("Panel_stageInfo_03"));
        }

        // Entering spends a ticket, marks the stage paid, advances ticket quests and loads it;
        // with none left the shortage popup leads to the ticket shop.
        [Fact]
        public void Enter_SpendsTicket_OrOffersTicketShop()
        {
            StageSelect();
            UserData.ChangeStageState(2, StageState.Open);
            Open(1);
            Assert.True(Press("Button_enter"));
            // Going from one ticket to zero shows that StageSelect starts the test with exactly
            // one ticket.
            Assert.Equal(0, UserData.ticket);
            Assert.Equal("True", PlayerPrefs.GetString("UseStage_1_Ticket"));
            Assert.Equal(1, UserData.GetQuestProgressVal(QuestInfo.QuestType.Ticket_05));
            Assert.Equal(1, UserData.GetQuestProgressVal(QuestInfo.QuestType.Ticket_10));
            Assert.True(UserData.IsQuestState(QuestInfo.QuestType.Ticket_01, QuestInfo.QuestState.clearAble));
            Assert.Equal("LoadingScene", Engine.activeSceneName);

            Load("StageSelectScene");
            Engine.Run(0.5f);
            // With no tickets left and stage 2 never paid, entering keeps the scene and raises the
            // shortage popup.
            Open(2);
            Press("Button_enter");
            Assert.Equal("StageSelectScene", Engine.activeSceneName);
            Assert.True(Active("Panel_askPopup"));
            Press("Button_yes");
            Assert.True(Active("Panel_shop") && Active("Items") && !Active("Packages"));
        }

        // EntranceStage: paid before and cleared are free, paid once is free after, no ticket changes nothing.
        [Fact]
        public void Enter_TicketRules()
        {
            Title();
            UserData.ChangeStageState(2, StageState.Clear);
            UserData.ChangeStageState(3, StageState.Open);
            UserData.ChangeStageState(4, StageState.Open);
            PlayerPrefs.SetString("UseStage_3_Ticket", "True");
            // Stage 3 was marked paid before the loop, stage 2 is cleared, stage 1 is entered
            // twice, and stage 4 comes last, after the ticket is gone.
            foreach (int stage in new[] { 3, 2, 1, 1, 4 })
            {
                int tickets = UserData.ticket;
                Load("StageSelectScene");
                Engine.Run(0.5f);
                Open(stage);
                Press("Button_enter");
                bool entered = Engine.activeSceneName == "LoadingScene";
                Assert.Equal(stage != 4, entered);
                // Only the first entry of stage 1 spends a ticket, going from 1 to 0. The repeat
                // entry is free because the stage is now paid. Stage 4 is refused, so the count
                // stays at 0.
                Assert.Equal(stage == 1 && tickets == 1 ? 0 : tickets, UserData.ticket);
            }
            Assert.Equal(0, UserData.ticket);
        }

        // Back closes the newest panel first; with none, it toggles the quit prompt, whose yes quits.
        [Fact]
        public void BackKey_ClosesNewestThenAsksToQuit()
        {
            StageSelect();
            CloseAttendance();
            Press("Button_option");
            Press("Button_shop");

            Back();
            Assert.True(!Active("Panel_shop") && Active("Panel_option"));
            Back();
            Assert.False(Active("Panel_option"));
            Back();
            Assert.True(Active("Panel_quitPopup"));
            Back();
            Assert.False(Active("Panel_quitPopup"));
            // A fifth back press opens the quit prompt again, and its yes ends the app.
            Back();
            Press("Button_yes");
            Assert.True(Recorded.Has("app", "quit"));
        }

        // The achievement screen shows; download is reported on the list, the ticket steps on entry.
        [Fact]
        public void Achievements_ScreenDownloadAndTicket()
        {
            StageSelect();
            // The download achievement is already unlocked just from reaching the list.
            Assert.True(Recorded.Has("achievement", "unlocked " + GPGSIds.achievement_thank_you_for_downloading));
            Press("Button_achievement");
            Assert.True(Recorded.Has("achievement", "screen shown"));

            Open(1);
            Press("Button_enter");
            // Entering one paid stage adds one step to each paid-item achievement.
            Assert.Equal(1, PlayGamesPlatform.steps[GPGSIds.achievement_use_a_paid_item]);
            Assert.Equal(1, PlayGamesPlatform.steps[GPGSIds.achievement_use_thirty_paid_item]);
        }
    }
}
