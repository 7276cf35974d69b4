using Example;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TitleTests : GameTest
    {
        [Fact]
        public void Consent_IsAskedOnceAndStored()
        {
            Load(Scenes.FirstScene);
            Assert.True(Active("Panel_gdpr"));

            Press("Button_disagree");
            Assert.Equal("TitleScene", Engine.activeSceneName);
            Assert.Equal("NO", PlayerPrefs.GetString("GDPR"));

            Relaunch();
            Load(Scenes.FirstScene);
            Engine.Step();
            Assert.Equal("TitleScene", Engine.activeSceneName);
        }
    }
}
