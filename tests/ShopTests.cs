/*
 * Checks both shops: coin-priced items in the ticket shop and store products bought through
 * UnityPurchasing. Every buy is a product button press followed by the confirm button, done by the
 * Buy helper. A store purchase succeeds only if ApproveNextPurchase was called just before it;
 * otherwise the purchase is recorded as failed. Results are checked through UserData counts,
 * visible UI text and the Recorded event log for ads, purchases and achievements.
 */
using System.Text.RegularExpressions;
using QuestInfo;
using StandIn;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
    public class ShopTests : GameTest
    {
        /// <summary>
        /// Both presses must hit an active button, or the test fails at once.
        /// </summary>
        static void Buy(string button)
        {
            Assert.True(Press(button));
            Assert.True(Press("Button_yes"));
        }

        // Coins buy items; too few coins shows the shortage popup whose yes opens the coin tab.
        [Fact]
        public void BuyItem_SpendsCoinsOrShowsShortage()
        {
            StageSelect();
            UserData.coin = 20;
            Press("Button_ticketShop");

            // Together the three buys cost 19 of the 20 coins, leaving 1, and none of them is
            // short, so no ask popup opens.
            Buy("Buy_ticket_05_b2");
            Buy("Buy_sheild_03_b1");
            Buy("Buy_sherlock_01_b0");
            Assert.Equal(1, UserData.coin);
            Assert.Equal((8, 4, 1), (UserData.ticket, UserData.shield, UserData.sherlock));
            // The shield label shows the new count right after the purchase.
            Assert.Equal("4", TextOf("Text_shield"));
            Assert.False(Active("Panel_askPopup"));

            // With 1 coin the god hand buy is refused: coins stay at 1, no god hand is added and
            // the shortage popup opens with its own message.
            Buy("Buy_godHand_01_b0");
            Assert.Equal((1, 0), (UserData.coin, UserData.godHand));
            Assert.True(Active("Panel_askPopup"));
            Assert.Equal(AskPopupManager.GetAskPopupMessage(AskPopupType.shortageCoin).text, TextOf("Text_ask"));

            // Confirming the shortage popup closes it and switches the shop to its Coins tab.
            Press("Button_yes");
            Assert.False(Active("Panel_askPopup"));
            Assert.True(Active("Coins"));
            Assert.False(Active("Items"));

            // A shop left behind by a scene change is told of no later count.
            UnityEngine.UI.Text shield = Find<UnityEngine.UI.Text>("Text_shield");
            Load("TitleScene");
            Load("StageSelectScene");
            UserData.shield = 9;
            Assert.Equal("4", shield.text);
        }

        // An approved purchase grants the product; remove-ads is saved and ads stop.
        [Fact]
        public void BuyProduct_ApprovedGrantsAndRemovesAds()
        {
            StageSelect();
            Press("Button_shop");
            // Each store buy needs its own approval beforehand; without one it fails, as
            // Unpaid_GrantsNothing shows. From zero counts, package_01 grants 30 coins, 3 shields
            // and 2 sherlocks.
            UnityPurchasing.ApproveNextPurchase();
            Buy("Buy_package1");
            Assert.True(Recorded.Has("purchase", "bought package_01"));
            Assert.Equal((30, 3, 2), (UserData.coin, UserData.shield, UserData.sherlock));
            Press("Button_coinTab");
            UnityPurchasing.ApproveNextPurchase();
            // The approved coin product adds 10 coins, taking the total from 30 to 40.
            Buy("Buy_coin_10_b0");
            Assert.Equal(40, UserData.coin);

            UnityPurchasing.ApproveNextPurchase();
            // Package index 1 is called directly on the shop and then confirmed, and the test
            // expects this buy to set the remove-ads flag.
            Find<Shop>("Panel_shop").ClickBuyPackageButton(1);
            Press("Button_yes");
            Assert.True(UserData.IsBuyRemoveAdProduct());
            NoAdsShown();

            // After the relaunch the flag is read back from the save, and ads must still stay off.
            Relaunch();
            StageSelect();
            Assert.True(UserData.IsBuyRemoveAdProduct());
            NoAdsShown();
        }

        /// <summary>
        /// Clears the log and forces an interstitial request, then loads stage select through the
        /// loading scene. It runs 3 s so the scene change finishes, opens the quest panel, and
        /// expects neither a banner nor an interstitial in the log.
        /// </summary>
        static void NoAdsShown()
        {
            Recorded.Clear();
            LoadingSceneManager.b_needShowInterstitialAd = true;
            LoadingSceneManager.LoadScene("StageSelectScene", true);
            Engine.Run(3f);
            Assert.Equal("StageSelectScene", Engine.activeSceneName);
            Press("Button_quest");
            Assert.True(Active("Panel_quest"));
            Assert.DoesNotContain(Recorded.events, e => e == "ad: banner shown" || e == "ad: interstitial shown");
        }

        // The free-coin ad pays its reward, starts the 90 s countdown, advances quests and achievements.
        [Fact]
        public void FreeCoinAd_RewardsAndCoolsDown()
        {
            StageSelect();
            Press("Button_shop");
            Press("Button_coinTab");
            // The ad coin button goes through the same Buy helper; here the confirm starts a
            // reward video instead of a store purchase.
            Buy("Buy_coin_02_ad");

            Assert.True(Recorded.Has("ad", "reward video shown"));
            Assert.Equal(2, UserData.coin);
            Assert.False(AdsManager.instance.CanShowRewardVideo());
            Assert.True(Active("Image_adCooltime"));
            // A fresh 90 s countdown reads 01:30. The pattern accepts 01:20 through 01:39 so that
            // a little elapsed time or rounding still passes.
            Assert.Matches(new Regex(@"^01:[23]\d$"), TextOf("Text_adCooltime"));
            // A single ad makes RewardAd_01 clearable, while RewardAd_10 only counts its progress
            // up to 1.
            Assert.True(QuestManager.instance.IsClearAbleQuest(QuestType.RewardAd_01));
            Assert.Equal(1, UserData.GetQuestProgressVal(QuestType.RewardAd_10));
            Assert.True(Recorded.Has("achievement", "incremented " + GPGSIds.achievement_watch_one_ad + " to 1"));
        }

        // Rule: the exact price passes and leaves 0; one coin short charges and grants nothing.
        [Fact]
        public void CoinShortage_Boundary()
        {
            StageSelect();
            Press("Button_ticketShop");
            UserData.coin = 5;
            // With exactly 5 coins this buy goes through and leaves 0 coins and 1 god hand.
            Buy("Buy_godHand_01_b0");
            Assert.Equal((0, 1), (UserData.coin, UserData.godHand));

            UserData.coin = 24;
            // With 24 coins this buy leaves both the coins and the god hand count as they were.
            Buy("Buy_godHand_05_b3");
            Assert.Equal((24, 1), (UserData.coin, UserData.godHand));
        }

        // Rule: an unpaid answer reaches IAPManager.OnPurchaseFailed and changes nothing.
        [Fact]
        public void Unpaid_GrantsNothing()
        {
            // No purchase is approved in this test, so both store buys fail. The log names each
            // product that failed, there is no "bought" entry, and every count stays at zero.
            StageSelect();
            Press("Button_shop");
            Find<Shop>("Panel_shop").ClickBuyPackageButton(1);
            Press("Button_yes");
            Press("Button_coinTab");
            Buy("Buy_coin_70_b12");

            Assert.True(Recorded.Has("purchase", "failed coin_05"));
            Assert.True(Recorded.Has("purchase", "failed remove_ad"));
            Assert.DoesNotContain(Recorded.events, e => e.StartsWith("purchase: bought"));
            Assert.Equal((0, 0, 0, 0), (UserData.coin, UserData.shield, UserData.sherlock, UserData.godHand));
            Assert.False(UserData.IsBuyRemoveAdProduct());
        }
    }
}
