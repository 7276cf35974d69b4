/*
 * Checks the first launch: the consent popup, the title screen and the loading screen. The consent
 * answer is stored under the GDPR key and read again after a relaunch. The tests control the
 * device language, scene loads and simulated time, then check scenes, saved options, quest limits,
 * popup text, sprites and recorded service events.
 */
using System.IO;
using Example;
using QuestInfo;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class TitleTests : GameTest
    {
        // No answer stored: the popup asks; the answer is stored and skips it on the next launch.
        [Fact]
        public void Consent_IsAskedOnceAndStored()
        {
            Load(Scenes.FirstScene);
            Assert.True(Active("Panel_gdpr"));

            Press("Button_disagree");
            Assert.Equal("TitleScene", Engine.activeSceneName);
            // Declining still moves on to the title, and the answer is saved as NO.
            Assert.Equal("NO", PlayerPrefs.GetString("GDPR"));

            Relaunch();
            Load(Scenes.FirstScene);
            // A single step is enough to pass the first scene once an answer is stored.
            Engine.Step();
            Assert.Equal("TitleScene", Engine.activeSceneName);
        }

        // Korean, Japanese and Chinese devices go to the title unasked; others still are asked.
        [Fact]
        public void Consent_SkippedForKoreanJapaneseChinese()
        {
            foreach (SystemLanguage language in new[] { SystemLanguage.Korean, SystemLanguage.Japanese, SystemLanguage.Chinese })
            {
                Relaunch();
                // No answer is stored inside this loop, so reaching the title depends on the
                // language alone.
                Application.systemLanguage = language;
                Load(Scenes.FirstScene);
                Engine.Step();
                Assert.Equal("TitleScene", Engine.activeSceneName);
            }
            Relaunch();
            Application.systemLanguage = SystemLanguage.English;
            Load(Scenes.FirstScene);
            Assert.True(Active("Panel_gdpr"));
            Press("Button_agree");
            Assert.Equal("YES", PlayerPrefs.GetString("GDPR"));
            Assert.Equal("TitleScene", Engine.activeSceneName);
        }

        // First run: save made, language detected, services started, art by language, on after 2.5 s or a touch.
        [Fact]
        public void Title_StartsGameAndMovesOn()
        {
            Application.systemLanguage = SystemLanguage.French;
            Title();
            // The first run writes at least one save file under dataPath.
            Assert.NotEmpty(Directory.GetFiles(dataPath));
            Assert.Equal(Language.French, UserData.language);
            Assert.Equal("French", XmlManager.instance.LoadSavedData("Option", "Language"));
            // The Ticket_05 quest's target is loaded as 5.
            Assert.Equal(5, QuestManager.instance.GetQuestMaxProgressVal(QuestType.Ticket_05));
            Assert.Equal("Quit the game?", AskPopupManager.GetAskPopupMessage(AskPopupType.quit).text);
            Assert.Equal("Yes", AskPopupManager.GetAskPopupMessage(AskPopupType.quit).firstBtn_text);
            Assert.True(Recorded.Has("ad", "banner hidden"));
            Assert.True(Recorded.Has("achievement", "signed in"));
            Assert.Equal("Title_French", Find<Image>("Image_title").sprite.name);

            // At 2.4 seconds the title is still showing. Another 0.2 seconds passes the 2.5 second
            // mark and moves to loading.
            Engine.Run(2.4f);
            Assert.Equal("TitleScene", Engine.activeSceneName);
            Engine.Run(0.2f);
            Assert.Equal("LoadingScene", Engine.activeSceneName);
            Engine.Run(5f);
            Assert.Equal("StageSelectScene", Engine.activeSceneName);

            Title();
            // On a second title screen, a touch moves on at once without waiting for the timer.
            Press("Button_touchToStart");
            Assert.Equal("LoadingScene", Engine.activeSceneName);
        }

        // Loading fills its bar, shows the stage's room, brings the scene in; a flagged interstitial shows once.
        [Fact]
        public void Loading_FillsBarAndShowsFlaggedAdOnce()
        {
            Title();
            LoadingSceneManager.b_needShowInterstitialAd = true;
            LoadingSceneManager.LoadScene("Stage_03", true);
            Engine.Run(0.05f);
            Assert.Equal("RoomInfo_03", Find<Image>("Image_roomInfo").sprite?.name);
            Image bar = Find<Image>("Image_progressBar");
            // The loop steps at most 300 frames, stopping as soon as the scene leaves loading, so
            // a stalled load fails the test instead of hanging it.
            for (int i = 0; i < 300 && Engine.activeSceneName == "LoadingScene"; i++)
                Engine.Step();
            Assert.Equal("Stage_03", Engine.activeSceneName);
            Assert.Equal(1f, bar.fillAmount);
            Assert.Single(Recorded.events, "ad: interstitial shown");

            // The flag is not set again here, and the interstitial count stays at one.
            LoadingSceneManager.LoadScene("StageSelectScene", true);
            Engine.Run(5f);
            Assert.Equal("StageSelectScene", Engine.activeSceneName);
            Assert.Single(Recorded.events, "ad: interstitial shown");
        }
    }
}
