/*
 * Runs the shop panel. Three tabs are toggled so that only the chosen panel is shown and its tab
 * button is disabled. Each buy button records the chosen product and opens a confirmation popup
 * whose callback performs the purchase. Packages and paid coin bundles go to IAPManager by product
 * ID, the free coin offer shows a reward ad, and items are paid from UserData.coin at fixed
 * prices. Counter texts are refreshed on enable and through UserData handlers registered in Awake
 * and removed in OnDestroy. A coroutine animates the reward-ad cooldown until AdsManager allows
 * another ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
    private enum Tap
    {
        package,
        coin,
        item,
    }

    /// <summary>
    /// Button ints are cast to this enum, so declaration order is the mapping: 1 is removeAd and 4
    /// is package3. 0 (none) matches no case in BuyPackage, so it does nothing.
    /// </summary>
    private enum PackageProduct
    {
        none,
        removeAd,
        package1,
        package2,
        package3
    }

    /// <summary>
    /// Button int 1 selects the reward-ad offer and 2 to 6 select the paid bundles. 0 falls through
    /// BuyCoin unmatched.
    /// </summary>
    private enum CoinProduct
    {
        none,
        coin_02_ad,
        coin_10_b0,
        coin_20_b5,
        coin_30_b7,
        coin_50_b9,
        coin_70_b12
    }

    /// <summary>
    /// Button ints 1 to 12 map here in declaration order; the actual price and amount come only
    /// from BuyItem's switch.
    /// </summary>
    private enum ItemProduct
    {
        none,
        ticket_01_b0,
        ticket_05_b2,
        ticket_10_b3,
        sheild_01_b0,
        sheild_03_b1,
        sheild_08_b3,
        sherlock_01_b0,
        sherlock_03_b2,
        sherlock_08_b5,
        godHand_01_b0,
        godHand_03_b1,
        godHand_05_b3
    }

    private Tap selectedTap;
    /// <summary>
    /// These fields carry the choice from the click handler to the popup callback. A second click
    /// before confirming overwrites it, and the later choice is the one bought.
    /// </summary>
    private PackageProduct selectedPackageProduct;
    private CoinProduct selectedCoinProduct;
    private ItemProduct selectedItemProduct;

    [SerializeField]
    private Text coin_text;

    [SerializeField]
    private Text ticket_text;

    [SerializeField]
    private Text godHand_text;
    [SerializeField]
    private Text sherlock_text;
    [SerializeField]
    private Text shield_text;

    [SerializeField]
    private Text ingame_godHand_text;
    [SerializeField]
    private Text ingame_sherlock_text;
    [SerializeField]
    private Text ingame_shield_text;

    /// <summary>
    /// Parallel to coin_ad_cooltime_images: CheckFilmAdCooltime indexes both arrays by the image
    /// index, so this array needs at least as many entries.
    /// </summary>
    [SerializeField]
    private Text[] coin_ad_cooltime_texts;
    [SerializeField]
    private Image[] coin_ad_cooltime_images;

    [Header("Package Tap :")]
    [SerializeField]
    private Button package_tap_button;
    [SerializeField]
    private ScrollRect package_panel_scrollRect;
    [SerializeField]
    private GameObject removeAdProduct_obj;

    [Header("Coin Tap :")]
    [SerializeField]
    private Button coin_tap_button;
    [SerializeField]
    private ScrollRect coin_panel_scrollRect;

    [Header("Item Tap :")]
    [SerializeField]
    private Button item_tap_button;
    [SerializeField]
    private ScrollRect item_panel_scrollRect;

    [SerializeField]
    private UI_AskPopup askPopup;

    /// <summary>
    /// Taken from the same GameObject; the package and paid-coin purchase paths call it.
    /// </summary>
    private IAPManager iAPManager;

    /// <summary>
    /// Moved to fixed horizontal offsets by Set_Hint, Set_Shield and Set_GodHand.
    /// </summary>
    public RectTransform m_ItemPanelRect;

    private void Awake()
    {
        iAPManager = GetComponent<IAPManager>();

        // Keeps the shop's counters in step with UserData whenever coins, tickets or items change,
        // even while this object is inactive, until it is destroyed.
        UserData.RegisterCoinCountHandler(new vv_Handler(UpdateCoinCount));
        UserData.RegisterTicketCountHandler(new vv_Handler(UpdateTicketCount));
        UserData.RegisterItemCountHandler(new vv_Handler(UpdateItemCount));
    }

    private void OnDestroy()
    {
        UserData.RemoveHandler(UpdateCoinCount, UpdateTicketCount, UpdateItemCount);
    }

    private void OnEnable()
    {
        // Paired with RemoveShowingUIObj in OnDisable, so the registration lasts only while the
        // shop is shown.
        BackButtonController.RegistShowingUIObj(gameObject);

        // Redraws every counter on each open, whether or not a change handler has fired.
        UpdateCoinCount();
        UpdateTicketCount();
        UpdateItemCount();

        // Hidden again on every open, whatever was done to it while the shop was shown.
        removeAdProduct_obj.SetActive(false);

        // If the ad is still cooling down when the shop opens, the cooldown display resumes from
        // the current remaining time.
        if (!AdsManager.instance.CanShowRewardVideo())
        {
            StartCoroutine(CheckFilmAdCooltime());
        }
        // Asks AdsManager to load a reward video now when none is loaded yet.
        if (!AdsManager.instance.IsLoadedRewardVideo())
        {
            AdsManager.instance.RequestRewardVideo();
        }
    }

    private void OnDisable()
    {
        BackButtonController.RemoveShowingUIObj(gameObject);

        if (!AdsManager.instance.CanShowRewardVideo())
        {
            StopCoroutine(CheckFilmAdCooltime());
        }
    }

    public void ClickBackButton()
    {
        gameObject.SetActive(false);
    }

    public void ClickPackageTap()
    {
        selectedTap = Tap.package;
        package_tap_button.interactable = false;
        package_panel_scrollRect.gameObject.SetActive(true);
        // Resets the horizontal offset to 0 and keeps the vertical one. The same pattern appears
        // in the other two tab handlers.
        package_panel_scrollRect.content.localPosition = new Vector3(0, package_panel_scrollRect.content.localPosition.y, 0);

        coin_tap_button.interactable = true;
        coin_panel_scrollRect.gameObject.SetActive(false);

        item_tap_button.interactable = true;
        item_panel_scrollRect.gameObject.SetActive(false);
    }

    public void ClickCoinTap()
    {
        selectedTap = Tap.coin;
        coin_tap_button.interactable = false;
        coin_panel_scrollRect.gameObject.SetActive(true);
        coin_panel_scrollRect.content.localPosition = new Vector3(0, coin_panel_scrollRect.content.localPosition.y, 0);

        package_tap_button.interactable = true;
        package_panel_scrollRect.gameObject.SetActive(false);

        item_tap_button.interactable = true;
        item_panel_scrollRect.gameObject.SetActive(false);
    }

    public void ClickItemTap()
    {
        selectedTap = Tap.item;
        item_tap_button.interactable = false;
        item_panel_scrollRect.gameObject.SetActive(true);
        item_panel_scrollRect.content.localPosition = new Vector3(0, item_panel_scrollRect.content.localPosition.y, 0);

        package_tap_button.interactable = true;
        package_panel_scrollRect.gameObject.SetActive(false);

        coin_tap_button.interactable = true;
        coin_panel_scrollRect.gameObject.SetActive(false);
    }

    public void ClickBuyPackageButton(int type)
    {
        // Plain cast with no range check; for example, type 3 becomes package2.
        selectedPackageProduct = (PackageProduct)type;
        askPopup.Show(AskPopupType.buyItem, BuyPackage);
    }

    public void ClickBuyCoinButton(int type)
    {
        selectedCoinProduct = (CoinProduct)type;

        // The ad offer gets the watch-ad prompt and every other coin product gets the purchase
        // prompt. Both confirm into BuyCoin.
        if (selectedCoinProduct == CoinProduct.coin_02_ad)
        {
            askPopup.Show(AskPopupType.watchAd, BuyCoin);
        }
        else
        {
            askPopup.Show(AskPopupType.buyItem, BuyCoin);
        }
    }

    public void ClickBuyItemButton(int type)
    {
        selectedItemProduct = (ItemProduct)type;

        askPopup.Show(AskPopupType.buyItem, BuyItem);
    }


    private void BuyPackage()
    {
        switch (selectedPackageProduct)
        {
            case PackageProduct.removeAd:
                iAPManager.BuyProductID(IAPManager.kProductIDConsumable_remove_ad);
                break;
            case PackageProduct.package1:
                iAPManager.BuyProductID(IAPManager.kProductIDConsumable_package1);
                break;

            case PackageProduct.package2:
                iAPManager.BuyProductID(IAPManager.kProductIDConsumable_package2);
                break;

            case PackageProduct.package3:
                iAPManager.BuyProductID(IAPManager.kProductIDConsumable_package3);
                break;
        }
    }

    private void BuyCoin()
    {
        switch (selectedCoinProduct)
        {
            case CoinProduct.coin_02_ad:
                // StartRewardAdCooltime is handed to AdsManager as a callback, so the quest
                // progress and cooldown start only if AdsManager invokes it.
                AdsManager.instance.ShowRewardAd(StartRewardAdCooltime);
                break;
            
            case CoinProduct.coin_10_b0:
                iAPManager.BuyProductID(IAPManager.kProductIDConsumable_coin1);
                break;

            case CoinProduct.coin_20_b5:
                iAPManager.BuyProductID(IAPManager.kProductIDConsumable_coin2);
                break;

            case CoinProduct.coin_30_b7:
                iAPManager.BuyProductID(IAPManager.kProductIDConsumable_coin3);
                break;

            case CoinProduct.coin_50_b9:
                iAPManager.BuyProductID(IAPManager.kProductIDConsumable_coin4);
                break;

            case CoinProduct.coin_70_b12:
                iAPManager.BuyProductID(IAPManager.kProductIDConsumable_coin5);
                break;
        }
    }

    /// <summary>
    /// Returns false and opens a coin-shortage popup when coins fall below the price; confirming
    /// that popup switches to the coin tab. An equal balance is enough: with 5 coins and a price of
    /// 5 the result is true, leaving 0 after the purchase.
    /// </summary>
    private bool IsCanBuyItem(int productCoin)
    {
        if (UserData.coin < productCoin)
        {
            // Set before Show so the popup already has the flag when it opens.
            askPopup.m_isCoinCheck = true;
            askPopup.Show(AskPopupType.shortageCoin, ClickCoinTap);

            return false;
        }

        return true;
    }

    private void BuyItem()
    {
        switch (selectedItemProduct)
        {
            case ItemProduct.ticket_01_b0:
                if (IsCanBuyItem(2))
                {
                    // Coins are taken and the item is given only when the check passes. A failed
                    // check changes neither value.
                    UserData.coin -= 2;
                    UserData.ticket += 1;
                }
                break;

            // Bundles give more per coin: 10 coins buy 7 tickets. With 9 coins the check fails,
            // the shortage popup appears and nothing changes.
            case ItemProduct.ticket_05_b2:
                if (IsCanBuyItem(10))
                {
                    UserData.coin -= 10;
                    UserData.ticket += 7;
                }
                break;

            case ItemProduct.ticket_10_b3:
                if (IsCanBuyItem(20))
                {
                    UserData.coin -= 20;
                    UserData.ticket += 13;
                }
                break;

            case ItemProduct.sheild_01_b0:
                if (IsCanBuyItem(2))
                {
                    UserData.coin -= 2;
                    UserData.shield += 1;
                }
                break;

            case ItemProduct.sheild_03_b1:
                if (IsCanBuyItem(6))
                {
                    UserData.coin -= 6;
                    UserData.shield += 4;
                }
                break;

            // 16 coins for 11 shields, against 2 coins each in single purchases.
            case ItemProduct.sheild_08_b3:
                if (IsCanBuyItem(16))
                {
                    UserData.coin -= 16;
                    UserData.shield += 11;
                }
                break;

            case ItemProduct.sherlock_01_b0:
                if (IsCanBuyItem(3))
                {
                    UserData.coin -= 3;
                    UserData.sherlock += 1;
                }
                break;

            case ItemProduct.sherlock_03_b2:
                if (IsCanBuyItem(9))
                {
                    UserData.coin -= 9;
                    UserData.sherlock += 5;
                }
                break;

            case ItemProduct.sherlock_08_b5:
                if (IsCanBuyItem(24))
                {
                    UserData.coin -= 24;
                    UserData.sherlock += 13;
                }
                break;

            // God hands cost the most per unit: 5 coins for one, 25 coins for 8.
            case ItemProduct.godHand_01_b0:
                if (IsCanBuyItem(5))
                {
                    UserData.coin -= 5;
                    UserData.godHand += 1;
                }
                break;

            case ItemProduct.godHand_03_b1:
                if (IsCanBuyItem(15))
                {
                    UserData.coin -= 15;
                    UserData.godHand += 4;
                }
                break;

            case ItemProduct.godHand_05_b3:
                if (IsCanBuyItem(25))
                {
                    UserData.coin -= 25;
                    UserData.godHand += 8;
                }
                break;
        }
    }

    // UI Update Functions

    private void UpdateCoinCount()
    {
        // The null checks let this handler run when no label is assigned in the inspector.
        if (coin_text != null)
        {
            coin_text.text = UserData.coin.ToString();
        }
    }

    private void UpdateTicketCount()
    {
        if (ticket_text != null)
        {
            ticket_text.text = UserData.ticket.ToString();
        }
    }

    private void UpdateItemCount()
    {
        // The shop's own labels are written first. The in-game labels copy those strings, and they
        // are written only when ingame_godHand_text is assigned.
        godHand_text.text = UserData.godHand.ToString();
        sherlock_text.text = UserData.sherlock.ToString();
        shield_text.text = UserData.shield.ToString();

        if (ingame_godHand_text != null)
        {
            ingame_godHand_text.text = godHand_text.text;
            ingame_sherlock_text.text = sherlock_text.text;
            ingame_shield_text.text = shield_text.text;
        }
    }

    /// <summary>
    /// Runs after a reward ad. It reports progress on three reward-ad quests, unlocks the
    /// watch-video achievement and starts the cooldown display.
    /// </summary>
    public void StartRewardAdCooltime()
    {
        QuestManager.instance.ProgressQuest(QuestInfo.QuestType.RewardAd_01);
        QuestManager.instance.ProgressQuest(QuestInfo.QuestType.RewardAd_10);
        QuestManager.instance.ProgressQuest(QuestInfo.QuestType.RewardAd_30);

        GPGSManager.UnlockAchievementWatchVideo();
        StartCoroutine(CheckFilmAdCooltime());
    }

    /// <summary>
    /// Shows the cooldown overlays, then polls AdsManager every frame until it allows another ad,
    /// updating fill and remaining-time text as it goes. When the ad is already allowed on entry,
    /// the overlays are shown and hidden in the same frame, and every text reads "Free".
    /// </summary>
    private IEnumerator CheckFilmAdCooltime()
    {
        for (int i = 0; i < coin_ad_cooltime_images.Length; i++)
        {
            coin_ad_cooltime_images[i].transform.gameObject.SetActive(true);
        }

        while (!AdsManager.instance.CanShowRewardVideo())
        {
            for (int i = 0; i < coin_ad_cooltime_images.Length; i++)
            {
                // fillAmount uses AdsManager's remaining-time rate; a rate of 0.25 draws a
                // quarter-filled image.
                coin_ad_cooltime_images[i].fillAmount = AdsManager.instance.GetRemainTimeRate();
                coin_ad_cooltime_texts[i].text = AdsManager.instance.GetRemainTimeUntilCanShowRewardVideo();
            }

            yield return null;
        }
        for (int i = 0; i < coin_ad_cooltime_images.Length; i++)
        {
            coin_ad_cooltime_images[i].transform.gameObject.SetActive(false);
            coin_ad_cooltime_texts[i].text = "Free";
        }
    }

    /// <summary>
    /// Each Set_ method snaps the item panel to a fixed x offset that depends on the layout, and
    /// forces y and z to 0.
    /// </summary>
    public void Set_Hint()
    {
        m_ItemPanelRect.localPosition = new Vector3( -2540f, 0f, 0f  );
    }
    public void Set_Shield()
    {
        m_ItemPanelRect.localPosition = new Vector3( -4410f, 0f, 0f  );
    }
    public void Set_GodHand()
    {
        m_ItemPanelRect.localPosition = new Vector3( -6300f, 0f, 0f  );
    }
}
