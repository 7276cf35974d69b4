/*
 * Checks what ends or interrupts a stage: timed hazards, puzzle failures, the death offer, the
 * clear door, next-stage unlocking, hints, pause and sound settings. Stage(n, setup) loads a
 * stage, and the Example.Widgets helpers place the objects each test needs. Engine.Run advances
 * simulated time so that timers fire. Results are read from GameController state, active panels,
 * UserData and the Recorded log. The dynamite room and Light helpers give the three dynamite tests
 * the same starting timeline.
 */
using System.Linq;
using Example;
using QuestInfo;
using StandIn;
using UnityEngine;
using Xunit;
using static Example.Widgets;

namespace Tests
{
    public class StageEndTests : GameTest
    {
        static void DynamiteRoom()
        {
            // Fuse starts active and Rubble hidden, and the light holds both of them. When the
            // player survives, the tests expect this pair to flip: Fuse hidden and Rubble shown.
            Obj a = Thing<Obj_Normal>("Fuse"), b = Thing<Obj_Normal>("Rubble", active: false);
            Thing<Obj_DynamiteLight>("DynamiteLight", active: false).Set("affectedObjs", new[] { a, b });
        }

        // Enters room 3, where the dynamite's fuse is lit.
        static void Light()
        {
            // The light is switched on only after 1.5 s of running, so its timer starts after the
            // room move.
            GameController.instance.MoveNextRoom(2);
            Engine.Run(1.5f);
            Find("DynamiteLight").SetActive(true);
        }

        static bool Is(GameState state)
        {
            return GameController.instance.IsGameState(state);
        }

        /// <summary>
        /// Slot 0 is selected on the assumption that the item just added is the first in the
        /// inventory; the empty callback ignores the result of using it.
        /// </summary>
        static void UseItem(string item)
        {
            Inventory.instance.AddItem_noEffect(item);
            Inventory.instance.SelectItem(0);
            Inventory.instance.UseItem(() => { });
        }

        [Fact]
        public void Dynamite_StayingKillsLeavingTellsStory()
        {
            // Staying in the room for 5.1 s after the light turns on is enough to die and play the
            // stage's explosion sound.
            Stage(6, DynamiteRoom);
            Light();
            Engine.Run(5.1f);
            Assert.True(Is(GameState.Dead) && Active("Panel_dead"));
            Assert.True(Recorded.Has("sound", "Stage_06_Sound_14"));

            // Leaving after 2 s and waiting 4 more, which is past the 5.1 s mark, causes no death.
            // Instead the story panel shows, and the fuse gives way to the rubble.
            Stage(6, DynamiteRoom);
            Light();
            Engine.Run(2f);
            GameController.instance.MovePreviousRoom(1);
            Engine.Run(4f);
            Assert.False(Is(GameState.Dead));
            Assert.True(Active("Panel_story") && Active("Rubble") && !Active("Fuse"));

            // The god hand in room 3 puts the fuse out.
            Stage(6, DynamiteRoom);
            Light();
            Engine.Run(1f);
            // The god hand is used 1 s after lighting; running 5.5 s more, past the point where
            // staying kills, must leave the player alive.
            Find("DynamiteLight").SendMessage("UseGodHand");
            Engine.Run(5.5f);
            Assert.False(Is(GameState.Dead));
            Assert.True(Active("Rubble"));
        }

        // Stage 7: smoke clears 5 s after it shows; the spider kills at 7.5 s without the item.
        [Fact]
        public void SmokeAndSpider_RunOnTheirTimers()
        {
            Stage(7, () =>
            {
                // Both smoke pieces start hidden. The Smoke controller is activated as part of
                // setup, so its timer is already running when Smoke_a is shown.
                Obj a = Thing<Obj_Normal>("Smoke_a", active: false), b = Thing<Obj_Normal>("Smoke_b", active: false);
                Thing<Obj_Smoke>("Smoke", active: false).Set("affectedObjs", new[] { a, b }).gameObject.SetActive(true);
                GameObject p = Panel("Panel_puzzleSpiderWeb", null, false);
                p.AddComponent<Puzzle_SpiderWeb>().Set("spider_rectTransform", Panel("Spider", p.transform).transform)
                    .Set("result_image", Picture("Image_result", p.transform, false)).Set("GodHandAni", p.AddComponent<Animator>());
            });
            Find("Smoke_a").SetActive(true);
            // The spider puzzle opens at the same moment, so both timers share one clock: alive at
            // 5.2 s and dead by 8.7 s.
            Find<Puzzle_SpiderWeb>("Panel_puzzleSpiderWeb").Show();
            Engine.Run(5.2f);
            Assert.True(!Active("Smoke_a") && Active("Smoke_b") && Recorded.Has("sound", "Stage_07_Sound_08"));
            Assert.False(Is(GameState.Dead));
            Engine.Run(3.5f);
            Assert.True(Is(GameState.Dead));
        }

        [Fact]
        public void TimeBomb_WrongCutsKill()
        {
            // The panel has eight cable images, Cable0 to Cable7, and a two-frame nipper sprite
            // set.
            Stage(2, () =>
            {
                GameObject p = Panel("Panel_puzzleTimeBomb", null, false);
                p.AddComponent<Puzzle_TimeBomb>().Set("nipper_rectTransform", Picture("Image_nipper", p.transform, false).transform)
                    .Set("nipper_sprites", Arts("Nipper_", 2)).Set("result_image", Picture("Image_result", p.transform, false))
                    .Set("cable_images", Enumerable.Range(0, 8).Select(i => Picture("Cable" + i, p.transform)))
                    .Set("GodHandAni", p.AddComponent<Animator>());
            });
            // The nipper is used first, because the cable buttons are expected to cut only once it
            // is held.
            UseItem("Item_nipper");
            Puzzle_TimeBomb bomb = Find<Puzzle_TimeBomb>("Panel_puzzleTimeBomb");
            bomb.Show();
            // After cable 1 the player is still alive 0.7 s later; after cable 2 the test expects
            // death within 0.7 s.
            bomb.ClickCableButton(1);
            Engine.Run(0.7f);
            Assert.False(Is(GameState.Dead));
            bomb.ClickCableButton(2);
            Engine.Run(0.7f);
            Assert.True(Is(GameState.Dead));
        }

        // Without a shield, the offer opens the shop; the shield bought there is then spent by the offer.
        [Fact]
        public void Dead_ShieldBoughtThenSpentResumesAndDefuses()
        {
            Stage(6, DynamiteRoom);
            // With no shield and only 2 coins, one shield can be bought, which spends every coin.
            UserData.shield = 0;
            UserData.coin = 2;
            Light();
            // Eight seconds covers the fuse and the time for the death offer to appear, which
            // shows the shield count as 0.
            Engine.Run(8f);
            Assert.True(Recorded.Has("sound", "GameOver") && Active("Panel_askPopup"));
            Assert.Equal("0", TextOf("Text_itemCount"));
            Press("Button_yes");
            Press("Buy_sheild_01_b0");
            Press("Button_yes");
            Assert.True(UserData.shield == 1 && UserData.coin == 0);
            // Closing the shop returns to the still-open death offer. Confirming it again spends
            // the shield just bought, makes the Sheild_01 quest clearable, resumes play and
            // defuses the room.
            Press("Button_close");
            Assert.True(Active("Panel_askPopup") && !Active("Panel_shop"));
            Press("Button_yes");
            Assert.Equal(0, UserData.shield);
            Assert.True(QuestManager.instance.IsClearAbleQuest(QuestInfo.QuestType.Sheild_01));
            Assert.True(Is(GameState.Play) && !Active("Panel_askPopup"));
            Assert.True(Active("Rubble") && !Active("Fuse"));
        }

        [Fact]
        public void Dead_NoShieldOpensShopAndNoLeaves()
        {
            Stage(1);
            // The state is forced to Dead directly, and 3 s are run so that the offer appears.
            GameController.instance.ChangeGameState(GameState.Dead);
            Engine.Run(3f);
            // Without a shield, confirming opens the shop while the game stays Dead; declining
            // leaves for the loading scene and requests an interstitial.
            Press("Button_yes");
            Assert.True(Active("Panel_shop") && Is(GameState.Dead));
            Press("Button_no");
            Assert.Equal("LoadingScene", Engine.activeSceneName);
            Assert.True(LoadingSceneManager.b_needShowInterstitialAd);
        }

        [Fact]
        public void ClearDoor_SavesOpensNextAndReturnsWithAd()
        {
            Stage(5, () => Obj("Open", Thing<Obj_Door>("Door_to_clear").Set("direction", "Clear").transform));
            // Stage 5 is set to Open first, so the door changes it to Clear and sets stage 6 to
            // NeedOpenEffect.
            UserData.ChangeStageState(5, StageState.Open);
            Widgets.Tap("Door_to_clear");
            Assert.True(Active("Panel_clear"));
            Assert.Equal(StageState.Clear, UserData.GetStageState(5));
            Assert.Equal(StageState.NeedOpenEffect, UserData.GetStageState(6));
            Assert.True(QuestManager.instance.IsClearAbleQuest(QuestType.Stage_05));
            Assert.True(Recorded.Has("achievement", "unlocked " + GPGSIds.achievement_stage05_clear));
            // At 4.6 s the loading scene is active but no interstitial has been shown yet. It is
            // recorded by the time stage select is reached 3 s later.
            Engine.Run(4.6f);
            Assert.Equal("LoadingScene", Engine.activeSceneName);
            Assert.False(Recorded.Has("ad", "interstitial shown"));
            Engine.Run(3f);
            Assert.Equal("StageSelectScene", Engine.activeSceneName);
            Assert.True(Recorded.Has("ad", "interstitial shown"));
        }

        /// <summary>
        /// Loads the stage scene directly instead of going through Stage, can add the magnet,
        /// forces the Clear state and returns the resulting state of the next stage.
        /// </summary>
        static StageState ClearIn(int stage, bool magnet, int next)
        {
            Load("Stage_" + stage.ToString("00"));
            if (magnet)
                Inventory.instance.AddItem_noEffect("Item_neodymiumMagnet");
            GameController.instance.ChangeGameState(GameState.Clear);
            return UserData.GetStageState(next);
        }

        // 8 opens 9; 9 opens 10 only with the magnet, 10 opens 11 only without; replays and open
        // stages are kept.
        [Fact]
        public void Clear_NextStageRules()
        {
            // Clearing 8 sets 9 to NeedOpenEffect, but a 9 that is already Open stays Open.
            // Clearing 9 without the magnet leaves 10 Locked, yet the Stage_09 quest still counts.
            // With the magnet, 10 opens. Once 10 is marked Clear, clearing it with the magnet
            // keeps 11 Locked and clearing it without opens 11, while the Stage_10 quest stays
            // unclearable.
            Title();
            UserData.ChangeStageState(8, StageState.Open);
            Assert.Equal(StageState.NeedOpenEffect, ClearIn(8, false, 9));
            UserData.ChangeStageState(9, StageState.Open);
            Assert.Equal(StageState.Open, ClearIn(8, false, 9));
            Assert.Equal(StageState.Lock, ClearIn(9, false, 10));
            Assert.True(QuestManager.instance.IsClearAbleQuest(QuestType.Stage_09));
            Assert.Equal(StageState.NeedOpenEffect, ClearIn(9, true, 10));
            UserData.ChangeStageState(10, StageState.Clear);
            Assert.Equal(StageState.Lock, ClearIn(10, true, 11));
            Assert.Equal(StageState.NeedOpenEffect, ClearIn(10, false, 11));
            Assert.False(QuestManager.instance.IsClearAbleQuest(QuestType.Stage_10));
        }

        [Fact]
        public void Hint_TabUnlockSwipe()
        {
            Stage(1);
            Press("Button_hint");
            Press("Button_hintTab2");
            Assert.True(Active("Panel_hintView2") && !Active("Panel_hintView1") && !Active("Panel_hintView3"));
            // Unlocking with no sherlock leads to the shop. A sherlock is then granted directly,
            // and closing the shop returns to the unlock prompt, whose confirm spends it.
            Press("Button_unlock");
            Press("Button_yes");
            Assert.True(Active("Panel_shop"));
            UserData.sherlock = 1;
            Press("Button_close");
            Press("Button_yes");
            Assert.Equal(0, UserData.sherlock);
            Assert.True(QuestManager.instance.IsClearAbleQuest(QuestType.Sherlock_01));
            UI_HintView view = Find<UI_HintView>("Panel_hintView2");
            Assert.Equal("Stage_01_Hint2_Page0", view.m_Image.sprite.name);
            // A 150 px leftward drag keeps page 0, a 250 px leftward drag turns to page 1, and a
            // 250 px rightward drag turns back, so the swipe threshold lies between those lengths.
            Drag(new Vector2(900f, 500f), new Vector2(750f, 500f));
            Assert.Equal("Stage_01_Hint2_Page0", view.m_Image.sprite.name);
            Drag(new Vector2(900f, 500f), new Vector2(650f, 500f));
            Assert.Equal("Stage_01_Hint2_Page1", view.m_Image.sprite.name);
            Drag(new Vector2(650f, 500f), new Vector2(900f, 500f));
            Assert.Equal("Stage_01_Hint2_Page0", view.m_Image.sprite.name);
        }

        [Fact]
        public void Pause_StopsTimeHomeLeaves()
        {
            Stage(1);
            // The message is shown before pausing. With the time scale at 0, two seconds of
            // running do not hide it, and two seconds after resuming they do.
            UIManager.instance.ShowSystemMessage("x");
            Press("Button_pause");
            Assert.Equal(0f, Time.timeScale);
            Engine.Run(2f);
            Assert.True(Active("Panel_systemMessage"));
            Press("Button_close");
            Assert.Equal(1f, Time.timeScale);
            Engine.Run(2f);
            Assert.False(Active("Panel_systemMessage"));

            Press("Button_pause");
            // Home asks for confirmation first. Confirming goes through the loading scene and
            // reaches stage select within 3 s.
            Press("Button_home");
            Assert.True(Active("Panel_askPopup"));
            Press("Button_yes");
            Assert.Equal("LoadingScene", Engine.activeSceneName);
            Engine.Run(3f);
            Assert.Equal("StageSelectScene", Engine.activeSceneName);
        }

        [Fact]
        public void Sound_MutedBySettingsThenHeard()
        {
            StageSelect();
            UserData.onBgm = false;
            UserData.onEffect = false;
            // Noting the log size here limits the check to events logged while stage 3 loads.
            int seen = Recorded.events.Count;
            Stage(3);
            AudioSource bgm = Find<AudioSource>("Bgm"), fx = Find<AudioSource>("Effect");
            // The effect source still plays its Start clip with volume 0, and no sound event is
            // logged.
            Assert.True(bgm.volume == 0f && fx.volume == 0f && fx.played.Contains("Start"));
            Assert.DoesNotContain(Recorded.events.Skip(seen), e => e.StartsWith("sound:"));

            Press("Button_pause");
            // Switching effects back on from the pause menu makes the piano and stage sounds
            // logged again.
            Press("Button_effect");
            AudioManager.instance.Play_PianoSound(2);
            AudioManager.instance.Play_Stage_SoundIndex(4);
            Assert.True(Recorded.Has("sound", "Piano_2") && Recorded.Has("sound", "Stage_03_Sound_04"));
        }
    }
}
