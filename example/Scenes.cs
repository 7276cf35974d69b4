/*
 * Builds every scene in code instead of loading it from a file. Register maps each scene name to a
 * builder method, and the Engine runs that builder when the scene is loaded. Each builder creates
 * objects with the Widgets helpers, then wires them into the scene's scripts through chained Set
 * calls that pass a field name and a value. Order matters in three ways. A script must exist
 * before buttons bind to its methods. Two parts that refer to each other, such as the shop and its
 * ask popup, are built first and linked afterwards. Builders that name assets after
 * Engine.activeSceneName rely on that scene already being active. BuildStage serves all thirteen
 * stages and ends by running the optional room action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Example.Widgets;

namespace Example
{
    /// <summary>
    /// What each scene file would hold for its scripts, registered with the engine stand-in by scene
    /// name: only the objects and serialized references the scripts use. A stage's rooms are not
    /// rebuilt; every stage scene is the frame the stages share.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// The scene Program loads first, so the GDPR prompt is the first thing built and shown.
        /// </summary>
        public const string FirstScene = "GDPRScene";

        /// <summary>
        /// Note and image display objects of the inventory; the item data's Note and Img ids index
        /// them.
        /// </summary>
        public const int NOTE_OBJECT_COUNT = 5;

        /// <summary>
        /// Built into a stage after its frame, for a room's objects (the tests' rooms).
        /// </summary>
        public static Action room;

        /// <summary>
        /// Must run before any Engine.LoadScene call, because a scene name is only buildable once
        /// its builder is registered here.
        /// </summary>
        public static void Register()
        {
            Engine.RegisterScene(FirstScene, BuildGdprScene);
            Engine.RegisterScene("TitleScene", BuildTitleScene);
            Engine.RegisterScene("LoadingScene", BuildLoadingScene);
            Engine.RegisterScene("StageSelectScene", BuildStageSelectScene);
            // Every stage name shares BuildStage. The name uses two digits, so stage 7 registers
            // as "Stage_07" and stage 13 as "Stage_13".
            for (int stage = 1; stage <= 13; stage++)
                Engine.RegisterScene("Stage_" + stage.ToString("00"), BuildStage);
        }

        #region Title

        /// <summary>
        /// The agree and disagree buttons are children of the popup, so hiding or showing the popup
        /// hides or shows them too.
        /// </summary>
        static void BuildGdprScene()
        {
            // The manager is created before the buttons, because each Button call binds to a
            // method of this exact instance.
            GDPR_Manager manager = Obj("GDPR_Manager", null).AddComponent<GDPR_Manager>();
            manager.m_Popup = Panel("Panel_gdpr", null, false);
            Button("Button_agree", manager.m_Popup.transform, manager.Set_Yes);
            Button("Button_disagree", manager.m_Popup.transform, manager.Set_No);
        }

        /// <summary>
        /// The canvas is created first so the title picture and the start button can be parented
        /// under it.
        /// </summary>
        static void BuildTitleScene()
        {
            GameObject canvas = Panel("Canvas", null);
            TitleSceneManager manager = Obj("TitleSceneManager", null).AddComponent<TitleSceneManager>();
            manager.m_ImageBg = Picture("Image_title", canvas.transform);
            // Builds nine title sprites in this fixed order, from "Title_Korea" through
            // "Title_English". ToList evaluates them immediately instead of keeping a lazy query.
            manager.m_ImageBgList = new[] { "Korea", "Japanese", "Chinese", "French", "German", "Spanish", "Portuguese", "Russian", "English" }
                .Select(language => Art("Title_" + language)).ToList();
            Button("Button_touchToStart", canvas.transform, manager.ClickToStart);
        }

        static void BuildLoadingScene()
        {
            GameObject canvas = Panel("Canvas", null);
            Image progressBar = Picture("Image_progressBar", canvas.transform);
            // Starts the progress bar empty, so it shows no progress until the loading script
            // changes it.
            progressBar.fillAmount = 0f;
            // The room-info sprites run from "RoomInfo_01" to "RoomInfo_13". Index 0 is stage 1,
            // so stage n sits at index n - 1.
            Obj("LoadingSceneManager", null).AddComponent<LoadingSceneManager>()
                .Set("loading_text", Label("Text_loading", canvas.transform))
                .Set("progressBar", progressBar)
                .Set("loading_image", Picture("Image_roomInfo", canvas.transform))
                .Set("roomInfo_sprites", Enumerable.Range(1, 13).Select(stage => Art("RoomInfo_" + stage.ToString("00"))));
        }

        #endregion

        #region Shared parts

        /// <summary>
        /// Each caller runs this first in its scene, so the audio manager exists before the rest of
        /// the scene is built. The background music and the effects each get their own AudioSource
        /// on a child object.
        /// </summary>
        static void BuildAudioManager()
        {
            GameObject go = Obj("AudioManager", null);
            AudioSource bgm = Obj("Bgm", go.transform).AddComponent<AudioSource>();
            bgm.clip = Sound("Bgm");
            AudioSource effect = Obj("Effect", go.transform).AddComponent<AudioSource>();
            AudioManager manager = go.AddComponent<AudioManager>().Set("bgm_audioSource", bgm).Set("effect_audioSource", effect);
            // Each name is stored under that name plus "_audioClip". For example, "touchEffect"
            // fills touchEffect_audioClip with the sound asset of the same name.
            foreach (string clip in new[] { "touchEffect", "enableUI", "acquireItem", "DayReward", "Start", "GameOver", "Inven_Button",
                "StageClear", "ItemPopup", "ButtonPuzzle", "ButtonPuzzle_fail", "ButtonPuzzle_Success", "Puzzle_Clear", "HintPage" })
                manager.Set(clip + "_audioClip", Sound(clip));
            // Seven piano clips, from "Piano_0" to "Piano_6", in one list.
            manager.Set("m_Piano_audioClip", Enumerable.Range(0, 7).Select(i => Sound("Piano_" + i)));
            // Twenty clips are named after the active scene, so each stage gets its own set from
            // the same builder. In Stage_03 they run from "Stage_03_Sound_00" to
            // "Stage_03_Sound_19".
            manager.Set("m_Stage_audioClipList", Enumerable.Range(0, 20).Select(i => Sound(Engine.activeSceneName + "_Sound_" + i.ToString("00"))));
        }

        /// <summary>
        /// A ScrollRect whose content is a child panel named "Content". Callers put their entries
        /// under scrollRect.content. The cast assumes Panel's object has a RectTransform.
        /// </summary>
        static ScrollRect ScrollView(string name, Transform parent)
        {
            ScrollRect scrollRect = Add<ScrollRect>(name, parent);
            scrollRect.content = (RectTransform)Panel("Content", scrollRect.transform).transform;
            return scrollRect;
        }

        /// <summary>
        /// The ask popup: item counts for the item types, and the shop to open when there are none.
        /// </summary>
        public static UI_AskPopup BuildAskPopup(string name, Transform parent, Shop shop)
        {
            // The popup's parts all sit under this covered panel, so showing or hiding the panel
            // covers them all.
            GameObject panel = Cover(Panel(name, parent, false));
            UI_AskPopup popup = panel.AddComponent<UI_AskPopup>();
            Image background = Picture("Image_popupBackground", panel.transform);
            Text itemCount = Label("Text_itemCount", panel.transform);
            // The coin label sits inside its own SilverCoin panel, which is shown or hidden
            // separately from the rest of the popup.
            Text coin = Label("Text_silverCoin", Panel("SilverCoin", panel.transform, false).transform);
            Text ask = Label("Text_ask", panel.transform);
            // The two button images are kept in yes, no order, matching the blue, red order of
            // buttonColor_sprites set below.
            Image first = Button("Button_yes", panel.transform, popup.ClickFirstButton).image;
            Image second = Button("Button_no", panel.transform, popup.ClickSecondButton).image;
            // The same shop is handed over twice: once as its GameObject for m_ShopPopup and once
            // as the Shop component for m_ShopButton.
            return popup.Set("ask_text", ask).Set("buttonImages", new[] { first, second })
                .Set("buttonColor_sprites", new[] { Art("Button_blue"), Art("Button_red") })
                .Set("silverCoin_text", coin).Set("openHint_sprite", Art("Button_openHint"))
                .Set("ItemUseBG_sprites", new[] { Art("Popup_shield"), Art("Popup_hint"), Art("Popup_godHand") })
                .Set("BG_Image", background).Set("ItemCount_text", itemCount)
                .Set("m_ShopPopup", shop.gameObject).Set("m_ShopButton", shop);
        }

        /// <summary>
        /// The shop with its three tabs and the purchase manager. In a stage it also keeps the
        /// in-game item counts. Its ask popup is set by the scene.
        /// </summary>
        public static Shop BuildShop(Transform parent, Text[] inGameCounts)
        {
            // The Shop and IAPManager share this covered panel. The panel holds three scroll
            // views, one per tab, plus the counts and tab buttons wired at the end.
            GameObject panel = Cover(Panel("Panel_shop", parent, false));
            Shop shop = panel.AddComponent<Shop>();
            panel.AddComponent<IAPManager>();

            ScrollRect packages = ScrollView("Packages", panel.transform);
            // The remove-ad button is product 1. Its object is kept so it can be passed to the
            // shop as removeAdProduct_obj.
            GameObject removeAd = Button("Buy_removeAd", packages.content, () => shop.ClickBuyPackageButton(1)).gameObject;
            // Products 2 to 4 are named one lower. For example, i = 3 creates "Buy_package2",
            // which calls ClickBuyPackageButton(3).
            for (int i = 2; i <= 4; i++)
            {
                // Copies the loop counter so each lambda captures its own value. Capturing i
                // directly would make every button pass 5, the counter's final value.
                int product = i;
                Button("Buy_package" + (i - 1), packages.content, () => shop.ClickBuyPackageButton(product));
            }

            ScrollRect coins = ScrollView("Coins", panel.transform);
            // The coin products are numbered 1 to 6 in array order, so "coin_02_ad" is product 1
            // and "coin_70_b12" is product 6.
            string[] coinProducts = { "coin_02_ad", "coin_10_b0", "coin_20_b5", "coin_30_b7", "coin_50_b9", "coin_70_b12" };
            for (int i = 0; i < coinProducts.Length; i++)
            {
                int product = i + 1;
                Button("Buy_" + coinProducts[i], coins.content, () => shop.ClickBuyCoinButton(product));
            }
            // The first child of the coins content is the "Buy_coin_02_ad" button, because the
            // loop above creates it first. The free-coin cooldown label and image are attached to
            // it.
            Transform freeCoin = coins.content.GetChild(0);

            ScrollRect items = ScrollView("Items", panel.transform);
            // One info panel per item type is created before the buy buttons, so the items content
            // holds these four panels first and then the twelve buttons.
            foreach (string type in new[] { "Ticket", "Shield", "Sherlock", "GodHand" })
            {
                GameObject info = Panel("Info_" + type, items.content);
                Label("Text_product", info.transform);
                Label("Text_info", info.transform);
                info.AddComponent<ProductInfo>().Set("type", type);
            }
            // The item products are numbered 1 to 12 in array order. For example, "sheild_01_b0"
            // is product 4 and "godHand_05_b3" is product 12.
            string[] itemProducts = { "ticket_01_b0", "ticket_05_b2", "ticket_10_b3", "sheild_01_b0", "sheild_03_b1", "sheild_08_b3",
                "sherlock_01_b0", "sherlock_03_b2", "sherlock_08_b5", "godHand_01_b0", "godHand_03_b1", "godHand_05_b3" };
            for (int i = 0; i < itemProducts.Length; i++)
            {
                int product = i + 1;
                Button("Buy_" + itemProducts[i], items.content, () => shop.ClickBuyItemButton(product));
            }

            // The close button calls shop.ClickBackButton.
            Button("Button_close", panel.transform, shop.ClickBackButton);
            // When inGameCounts is null, as in stage select, the ?[] operator yields null, so the
            // three in-game text fields are set to null. In a stage, index 0 feeds godHand, index
            // 1 sherlock and index 2 shield.
            return shop.Set("coin_text", Label("Text_coin", panel.transform)).Set("ticket_text", Label("Text_ticket", panel.transform))
                .Set("godHand_text", Label("Text_godHand", panel.transform)).Set("sherlock_text", Label("Text_sherlock", panel.transform))
                .Set("shield_text", Label("Text_shield", panel.transform))
                .Set("ingame_godHand_text", inGameCounts?[0]).Set("ingame_sherlock_text", inGameCounts?[1]).Set("ingame_shield_text", inGameCounts?[2])
                .Set("coin_ad_cooltime_texts", new[] { Label("Text_adCooltime", freeCoin, "Free") })
                .Set("coin_ad_cooltime_images", new[] { Picture("Image_adCooltime", freeCoin, false) })
                .Set("package_tap_button", Button("Button_packageTab", panel.transform, shop.ClickPackageTap))
                .Set("package_panel_scrollRect", packages).Set("removeAdProduct_obj", removeAd)
                .Set("coin_tap_button", Button("Button_coinTab", panel.transform, shop.ClickCoinTap)).Set("coin_panel_scrollRect", coins)
                .Set("item_tap_button", Button("Button_itemTab", panel.transform, shop.ClickItemTap)).Set("item_panel_scrollRect", items)
                .Set("m_ItemPanelRect", items.content);
        }

        #endregion

        #region Stage select

        /// <summary>
        /// Builds the stage select screen: top buttons, a scroll list of thirteen stage buttons,
        /// each with its own info panel, then the shop, the popups and the manager's wiring.
        /// </summary>
        static void BuildStageSelectScene()
        {
            BuildAudioManager();
            GameObject canvas = Panel("Canvas", null);
            StageSelectSceneManager manager = Obj("StageSelectSceneManager", null).AddComponent<StageSelectSceneManager>();

            // The coin and ticket labels are created first so they can be wired into the manager
            // at the end.
            Text coin = Label("Text_coin", canvas.transform);
            Text ticket = Label("Text_ticket", canvas.transform);
            Button("Button_shop", canvas.transform, manager.ClickShopButton);
            Button("Button_ticketShop", canvas.transform, manager.ClickTicketShopButton);
            // The quest and attendance buttons are kept so their alarm pictures can be parented
            // under them later.
            Button questButton = Button("Button_quest", canvas.transform, manager.ClickQuestButton);
            Button attendanceButton = Button("Button_attendance", canvas.transform, manager.ClickAttendanceButton);
            Button("Button_achievement", canvas.transform, manager.ClickAchievementbutton);
            Button("Button_option", canvas.transform, manager.ClickOptionButton);

            // The scroll view's object gets a Cover and a StageScrollRect in addition to its
            // ScrollRect, so its content is set by hand instead of through the ScrollView helper.
            StageScrollRect scroll = Cover(Add<ScrollRect>("StageScrollView", canvas.transform).gameObject).AddComponent<StageScrollRect>();
            ScrollRect scrollRect = scroll.GetComponent<ScrollRect>();
            scrollRect.content = (RectTransform)Panel("Content", scroll.transform).transform;
            scroll.Set("manager", manager);
            // Index 0 holds stage 1. The manager receives the whole array at the end.
            Stage[] stages = new Stage[13];
            for (int i = 1; i <= 13; i++)
            {
                // The stage number is copied per pass so each enter button's lambda keeps its own
                // number.
                int stageNum = i;
                string number = i.ToString("00");
                GameObject infoPanel = Panel("Panel_stageInfo_" + number, canvas.transform, false);
                infoPanel.AddComponent<Effect_EnableUI>();
                Picture("Image_entranceText", Panel("Entrance", infoPanel.transform, false).transform);
                // Each info panel gets its own StageInfo component, which carries the stage number
                // and the play sprite.
                StageInfo info = infoPanel.AddComponent<StageInfo>().Set("stageNum", i).Set("play_Img", Art("Text_play"));
                // The enter button passes this pass's stage number to manager.EntranceStage.
                Button("Button_enter", infoPanel.transform, () => manager.EntranceStage(stageNum));
                Button("Button_close", infoPanel.transform, info.Close);

                // Declared before the button because the Stage is added to the button's own
                // object, which exists only after Button returns. The lambda captures the
                // variable, so by the time the button is clicked it reads the Stage assigned
                // below.
                Stage stage = null;
                Button button = Button("Button_stage_" + number, scrollRect.content, () => stage.ClickStageButton());
                stage = button.gameObject.AddComponent<Stage>().Set("stageNum", i).Set("manager", manager).Set("stageInfo", info)
                    .Set("lock_obj", Picture("Image_lock", button.transform).gameObject)
                    .Set("clear_obj", Picture("Image_clear", button.transform).gameObject)
                    .Set("openEffect_obj", Picture("Image_openEffect", button.transform, false).gameObject);
                // Stage i is stored at index i - 1.
                stages[i - 1] = stage;
            }

            // Passing null means the shop keeps no in-game item counts in this scene.
            Shop shop = BuildShop(canvas.transform, null);
            // The popup needs the shop and the shop needs the popup, so the shop is built first
            // and its askPopup is set once the popup exists.
            UI_AskPopup askPopup = BuildAskPopup("Panel_askPopup", canvas.transform, shop);
            shop.Set("askPopup", askPopup);
            // A second, separate popup linked to the same shop. It is handed to
            // AndroidButton_Manager as m_ExitPopup.
            UI_AskPopup quitPopup = BuildAskPopup("Panel_quitPopup", canvas.transform, shop);
            Obj("AndroidButton_Manager", null).AddComponent<AndroidButton_Manager>().m_ExitPopup = quitPopup;

            // The quest, attendance and option panels are built inline here. The option panel
            // shares the main ask popup, not the quit popup.
            manager.Set("coin_text", coin).Set("ticket_text", ticket).Set("shop_panel", shop.gameObject)
                .Set("quest_alram_obj", Picture("Image_questAlarm", questButton.transform, false).gameObject)
                .Set("quest_panel", BuildQuestPanel(canvas.transform).gameObject)
                .Set("attendance_alram_obj", Picture("Image_attendanceAlarm", attendanceButton.transform, false).gameObject)
                .Set("attendance_panel", BuildAttendancePanel(canvas.transform).gameObject)
                .Set("option_panel", BuildOptionPanel(canvas.transform, askPopup).gameObject)
                .Set("uI_askPopup", askPopup).Set("stage_scrollRect", scroll).Set("stages", stages);
        }

        /// <summary>
        /// One row per QuestType value, in enum order, each with its own Quest script. The panel
        /// also has a small ask popup with a normal reward button and an ad reward button.
        /// </summary>
        static UI_Quest BuildQuestPanel(Transform parent)
        {
            GameObject panel = Panel("Panel_quest", parent, false);
            UI_Quest questPanel = panel.AddComponent<UI_Quest>();
            GameObject content = Panel("Content", panel.transform);
            List<Quest> quests = new List<Quest>();
            foreach (QuestInfo.QuestType type in Enum.GetValues(typeof(QuestInfo.QuestType)))
            {
                // Rows are named after the enum value, so each quest type gets a distinct row
                // name.
                GameObject row = Panel("Quest_" + type, content.transform);
                Quest quest = row.AddComponent<Quest>();
                Button get = Button("Button_get_" + type, row.transform, quest.ClickGetButton);
                // Every get button starts non-interactable.
                get.interactable = false;
                quests.Add(quest.Set("questData_text", Label("Text_quest", row.transform)).Set("progress_text", Label("Text_progress", row.transform))
                    .Set("rewardCount_text", Label("Text_reward", row.transform)).Set("get_button", get)
                    .Set("clear_panel", Picture("Image_cleared", row.transform, false).gameObject).Set("clearSprite", Art("Button_cleared")));
            }
            GameObject askPanel = Panel("Panel_questAskPopup", panel.transform, false);
            Text askText = Label("Text_ask", askPanel.transform);
            Button("Button_reward", askPanel.transform, questPanel.ClickQuestAskPopupNormalButton);
            Button("Button_rewardAd", askPanel.transform, questPanel.ClickQuestAskPopupRewardAdButton);
            Button("Button_close", panel.transform, questPanel.Close);
            // The quests list keeps the same enum order as the rows.
            return questPanel.Set("quests", quests).Set("questAskPopup_panel", askPanel).Set("questAskPopupData_text", askText);
        }

        /// <summary>
        /// Seven day buttons, each with "today" and "taken" pictures created under it.
        /// </summary>
        static UI_Attendance BuildAttendancePanel(Transform parent)
        {
            GameObject panel = Panel("Panel_attendance", parent, false);
            UI_Attendance attendance = panel.AddComponent<UI_Attendance>();
            Button[] days = new Button[7];
            for (int i = 0; i < 7; i++)
            {
                // Days are 1-based: the button at index 0 is "Button_day1" and calls
                // ClickRewardButton(1).
                int day = i + 1;
                days[i] = Button("Button_day" + day, panel.transform, () => attendance.ClickRewardButton(day));
                Picture("Image_today", days[i].transform, false).sprite = Art("Attendance_today");
                Picture("Image_taken", days[i].transform, false).sprite = Art("Attendance_taken");
            }
            Button("Button_close", panel.transform, attendance.Close);
            return attendance.Set("reward_buttons", days);
        }

        /// <summary>
        /// The sound and effect buttons of the option and pause panels.
        /// </summary>
        static void BuildSoundButtons(UI_Setting setting, Transform parent, UI_AskPopup askPopup)
        {
            // Takes a UI_Setting so the option and pause panels, which are both passed in here,
            // get the same two toggle buttons, their on and off sprites, and the ask popup.
            setting.Set("bgm_button_image", Button("Button_bgm", parent, setting.ClickBgmButton).image)
                .Set("bgm_on_sprite", Art("Bgm_on")).Set("bgm_off_sprite", Art("Bgm_off"))
                .Set("effect_button_image", Button("Button_effect", parent, setting.ClickEffectButton).image)
                .Set("effect_on_sprite", Art("Effect_on")).Set("effect_off_sprite", Art("Effect_off"))
                .Set("uI_askPopup", askPopup);
        }

        /// <summary>
        /// Three tabs, each with its own panel, plus a credit panel and ten language buttons. The
        /// sound tab starts non-interactable and its panel is the only one created without the
        /// false flag.
        /// </summary>
        static UI_Option BuildOptionPanel(Transform parent, UI_AskPopup askPopup)
        {
            GameObject panel = Panel("Panel_option", parent, false);
            UI_Option option = panel.AddComponent<UI_Option>();
            Button soundTab = Button("Button_soundTab", panel.transform, option.ClickSoundTap);
            soundTab.interactable = false;
            Button gameInfoTab = Button("Button_gameInfoTab", panel.transform, option.ClickGameInfoTap);
            gameInfoTab.transform.localPosition = new Vector3(-380f, 0f, 0f);
            Button languageTab = Button("Button_languageTab", panel.transform, option.ClickLanguageTap);
            languageTab.transform.localPosition = new Vector3(-190f, 0f, 0f);

            GameObject soundPanel = Panel("Panel_sound", panel.transform);
            BuildSoundButtons(option, soundPanel.transform, askPopup);

            GameObject gameInfoPanel = Panel("Panel_gameInfo", panel.transform, false);
            Button("Button_credit", gameInfoPanel.transform, option.ClickCreditButton);
            GameObject creditPanel = Panel("Panel_credit", panel.transform, false);
            Button("Button_closeCredit", creditPanel.transform, option.ClickCreditCloseButton);

            GameObject languagePanel = Panel("Panel_language", panel.transform, false);
            // Each button is named by casting its index to Language. An index with no enum member
            // would be named by its digits instead.
            Button[] languageButtons = new Button[10];
            for (int i = 0; i < languageButtons.Length; i++)
            {
                // The index is copied per pass so each language button's lambda keeps its own
                // index.
                int index = i;
                languageButtons[i] = Button("Button_" + (Language)i, languagePanel.transform, () => option.ClickLanguageButton(index));
            }
            Button("Button_close", panel.transform, option.Close);

            // The privacy, more-games, mail and Facebook buttons are created inside this chain.
            // Only their images are stored on the option script.
            return option.Set("leftTempTap_image", Picture("Image_leftTempTab", panel.transform, false))
                .Set("rightTempTap_image", Picture("Image_rightTempTab", panel.transform, false))
                .Set("soundTap_button", soundTab).Set("sound_panel", soundPanel)
                .Set("gameInfoTap_button", gameInfoTab).Set("gameInfo_panel", gameInfoPanel).Set("credit_panel", creditPanel)
                .Set("privacyPolicy_button_image", Button("Button_privacyPolicy", gameInfoPanel.transform, option.ClickPrivacyPolicyButton).image)
                .Set("moreGame_button_image", Button("Button_moreGame", gameInfoPanel.transform, option.ClickMoreGameButton).image)
                .Set("mail_button_image", Button("Button_mail", gameInfoPanel.transform, option.ClickMailButton).image)
                .Set("facebook_button_image", Button("Button_facebook", gameInfoPanel.transform, option.ClickFacebookButton).image)
                .Set("languageTap_button", languageTab).Set("language_panel", languagePanel).Set("language_buttons", languageButtons);
        }

        #endregion

        #region Stage frame

        /// <summary>
        /// The frame every stage shares: camera, game controller, UI manager with its panels and
        /// effects, sound, story, inventory, hints, pause, shop, and the start, clear and dead
        /// panels. Then the room, if one is given.
        /// </summary>
        static void BuildStage()
        {
            // Builds the shared stage frame. The audio manager comes first, and its stage clips
            // are named after whichever stage is active.
            BuildAudioManager();
            Obj("EventSystem", null).AddComponent<EventSystem>();
            GameObject cameraObj = Obj("Main Camera", null);
            cameraObj.transform.localPosition = new Vector3(0f, 0f, -10f);
            // An orthographic size of 3.33 with the camera at z = -10, looking toward z = 0.
            cameraObj.AddComponent<Camera>().orthographicSize = 3.33f;
            CameraController cameraController = cameraObj.AddComponent<CameraController>();
            // The GameController receives the camera's CameraController.
            Obj("GameController", null).AddComponent<GameController>().Set("cameraController", cameraController);

            GameObject canvas = Panel("Canvas", null);
            ((RectTransform)canvas.transform).sizeDelta = new Vector2(1920f, 1080f);
            UIManager uiManager = Obj("UIManager", null).AddComponent<UIManager>();

            // The inventory and hint panels are created before their buttons because the buttons'
            // lambdas open them directly with SetActive(true).
            GameObject inventoryPanel = Cover(Panel("Panel_inventory", canvas.transform, false));
            GameObject hintPanel = Cover(Panel("Panel_hint", canvas.transform, false));
            Button inventoryButton = Button("Button_inventory", canvas.transform, () => inventoryPanel.SetActive(true));
            Image equip = Picture("Image_equip", inventoryButton.transform);
            // The equip picture on the inventory button starts disabled.
            equip.enabled = false;
            Button pauseButton = Button("Button_pause", canvas.transform, uiManager.ClickPauseButton);
            Button hintButton = Button("Button_hint", canvas.transform, () => hintPanel.SetActive(true));
            // The order godHand, hint, shield matches the indexes BuildShop reads: 0, 1 and 2.
            Text[] inGameCounts = { Label("Text_godHandCount", hintButton.transform), Label("Text_hintCount", hintButton.transform), Label("Text_shieldCount", hintButton.transform) };

            // This shop keeps the in-game counts shown on the hint button.
            Shop shop = BuildShop(canvas.transform, inGameCounts);
            // The shop's own ask popup is parented under the shop, separate from the stage's main
            // ask popup built next.
            shop.Set("askPopup", BuildAskPopup("Panel_shopAskPopup", shop.transform, shop));
            // The main ask popup is shared by the pause, start, clear, dead and hint parts.
            UI_AskPopup askPopup = BuildAskPopup("Panel_askPopup", canvas.transform, shop);
            // The shop opens over the ask popup that sends the player there.
            shop.transform.SetAsLastSibling();

            // The three always-visible buttons are stored in inventory, pause, hint order. The
            // start, clear and dead panels are types 0, 1 and 2.
            uiManager.Set("button_objs", new[] { inventoryButton.gameObject, pauseButton.gameObject, hintButton.gameObject })
                .Set("storyManager", BuildStoryPanel(canvas.transform))
                .Set("pause_panel", BuildPausePanel(canvas.transform, askPopup))
                .Set("effect_touchPoint", Add<Effect_TouchPoint>("Image_touchPoint", canvas.transform, false))
                .Set("ui_acquireItem", BuildAcquireItemPanel(canvas.transform))
                .Set("systemMessage", BuildSystemMessage(canvas.transform))
                .Set("effectCrossFade", Cover(Add<Image>("Image_crossFade", canvas.transform, false).gameObject).AddComponent<Effect_CrossFade>())
                .Set("start_panel", BuildGameStartEnd("Panel_start", canvas.transform, 0, askPopup))
                .Set("clear_panel", BuildGameStartEnd("Panel_clear", canvas.transform, 1, askPopup))
                .Set("dead_panel", BuildGameStartEnd("Panel_dead", canvas.transform, 2, askPopup));
            // The inventory and hint panels are filled in after the UIManager is wired, into the
            // panel objects created at the top.
            BuildInventoryPanel(inventoryPanel, equip);
            BuildHintPanel(hintPanel, askPopup);

            // The room is built last, so its objects can rely on the whole frame already existing.
            if (room != null)
                room();
        }

        /// <summary>
        /// The story panel holds a speaker name, the story text, an item picture and three
        /// character pictures. Its next button calls story.ClickPanel.
        /// </summary>
        static StoryManager BuildStoryPanel(Transform parent)
        {
            GameObject panel = Panel("Panel_story", parent, false);
            StoryManager story = panel.AddComponent<StoryManager>();
            GameObject speaker = Panel("SpeakerName", panel.transform);
            Label("Text_speaker", speaker.transform);
            Button("Button_next", panel.transform, story.ClickPanel);
            return story.Set("speaker_name_panel", speaker).Set("speaker_data_text", Label("Text_story", panel.transform))
                .Set("item_image", Picture("Image_storyItem", panel.transform, false)).Set("click_audioClip", Sound("Click"))
                .Set("m_Character_Jassica", Picture("Image_Jessica", panel.transform, false).gameObject)
                .Set("m_Character_Stew", Picture("Image_Stew", panel.transform, false).gameObject)
                .Set("m_Character_Drum", Picture("Image_Drum", panel.transform, false).gameObject);
        }

        /// <summary>
        /// Returns the panel object rather than UI_Pause, because UIManager receives pause_panel as
        /// a GameObject.
        /// </summary>
        static GameObject BuildPausePanel(Transform parent, UI_AskPopup askPopup)
        {
            GameObject panel = Cover(Panel("Panel_pause", parent, false));
            UI_Pause pause = panel.AddComponent<UI_Pause>();
            BuildSoundButtons(pause, panel.transform, askPopup);
            Button("Button_home", panel.transform, pause.ClickHomeButton);
            Button("Button_close", panel.transform, pause.Close);
            return panel;
        }

        /// <summary>
        /// The acquired-item picture is created before the UI_AcquireItem script is added.
        /// </summary>
        static UI_AcquireItem BuildAcquireItemPanel(Transform parent)
        {
            GameObject panel = Cover(Panel("Panel_acquireItem", parent, false));
            Picture("Image_acquiredItem", panel.transform, false);
            UI_AcquireItem acquire = panel.AddComponent<UI_AcquireItem>();
            Button("Button_closeAcquired", panel.transform, acquire.Close);
            return acquire;
        }

        /// <summary>
        /// The message label exists before SystemMessage is added to the panel.
        /// </summary>
        static SystemMessage BuildSystemMessage(Transform parent)
        {
            GameObject panel = Panel("Panel_systemMessage", parent, false);
            Label("Text_message", panel.transform);
            return panel.AddComponent<SystemMessage>();
        }

        /// <summary>
        /// type 0 is the start, 1 the clear and 2 the game-over sequence.
        /// </summary>
        static GameObject BuildGameStartEnd(string name, Transform parent, int type, UI_AskPopup askPopup)
        {
            // Substring(6) removes "Panel_", so "Panel_clear" gets a picture named
            // "Image_clearText". All three panels receive the same three "GameOver_" sprites and
            // the same ask popup.
            GameObject panel = Cover(Panel(name, parent, false));
            panel.AddComponent<Effect_GameStartEnd>().Set("type", type)
                .Set("text_image", Picture("Image_" + name.Substring(6) + "Text", panel.transform))
                .Set("light_image", Picture("Image_light", panel.transform, false))
                .Set("gameOver_sprites", Arts("GameOver_", 3)).Set("uI_askPopup", askPopup);
            return panel;
        }

        static void BuildInventoryPanel(GameObject panel, Image equip)
        {
            UI_Inventory inventory = panel.AddComponent<UI_Inventory>();
            // One button per inventory slot. Its image is what slot_images holds.
            Image[] slots = new Image[Inventory.MAX_SLOT_COUNT];
            for (int i = 0; i < slots.Length; i++)
            {
                // The slot index is copied per pass so each slot button's lambda keeps its own
                // index.
                int slot = i;
                slots[i] = Button("Button_slot" + i, panel.transform, () => inventory.ClickSlotButton(slot)).image;
                Picture("Image_selected", slots[i].transform, false);
            }
            GameObject observe = Panel("Panel_observe", panel.transform, false);
            Picture("Image_observedItem", observe.transform, false);
            // The arrays are 0-based and the object names 1-based, so index 2 is "Note_3" and the
            // picture "Image_observedImage_3".
            GameObject[] notes = new GameObject[NOTE_OBJECT_COUNT];
            GameObject[] images = new GameObject[NOTE_OBJECT_COUNT];
            for (int i = 0; i < NOTE_OBJECT_COUNT; i++)
            {
                notes[i] = Panel("Note_" + (i + 1), observe.transform, false);
                Label("Text_note", notes[i].transform);
                images[i] = Picture("Image_observedImage_" + (i + 1), observe.transform, false).gameObject;
                // The art is named after the active stage. In Stage_02, index 2 loads
                // "Stage_02_Image_3".
                images[i].GetComponent<Image>().sprite = Art(Engine.activeSceneName + "_Image_" + (i + 1));
            }
            Button("Button_close", panel.transform, inventory.Close);
            inventory.Set("equip_image", equip).Set("slot_images", slots).Set("emptySlot_sprite", Art("Slot_empty"))
                .Set("observe_panel", observe).Set("noteData_objs", notes).Set("observeImage_objs", images)
                .Set("use_button", Button("Button_use", panel.transform, inventory.ClickUseButton))
                .Set("combination_button", Button("Button_combine", panel.transform, inventory.ClickCombineButton))
                .Set("dismantle_button", Button("Button_dismantle", panel.transform, inventory.ClickDismantleButton))
                .Set("observe_button", Button("Button_observe", panel.transform, inventory.ClickObserveButton))
                .Set("combine_audioClip", Sound("Combine")).Set("dismantle_audioClip", Sound("Dismantle"));
        }

        /// <summary>
        /// Three hints a stage, each a tab and a view of pages to swipe.
        /// </summary>
        static void BuildHintPanel(GameObject panel, UI_AskPopup askPopup)
        {
            // Each tab button and each hint view is built in the same pass, so tabs[i] and
            // views[i] belong to the same hint.
            UI_Magnifier magnifier = panel.AddComponent<UI_Magnifier>();
            UI_HintButton[] tabs = new UI_HintButton[3];
            UI_HintView[] views = new UI_HintView[3];
            for (int i = 0; i < 3; i++)
            {
                // Declared before the button for the same reason as the stage buttons: the
                // component is added to the button's own object after it is created, and the
                // lambda reads the variable when clicked.
                UI_HintButton tab = null;
                Button button = Button("Button_hintTab" + (i + 1), panel.transform, () => tab.Set_Button_Select());
                tab = button.gameObject.AddComponent<UI_HintButton>();
                tab.m_Image = button.image;
                // The tab sprites are listed off first, then on.
                tab.m_Button_On_OffList = new List<Sprite> { Art("HintTab_off"), Art("HintTab_on") };
                tabs[i] = tab;

                GameObject view = Cover(Panel("Panel_hintView" + (i + 1), panel.transform, false));
                views[i] = view.AddComponent<UI_HintView>();
                // The view's touch-down and touch-up handlers are attached to the view object
                // itself.
                Triggers(view, views[i].Set_TouchDown, views[i].Set_TouchUp);
                views[i].m_Image = Picture("Image_hint", view.transform);
                views[i].m_Image.sprite = Art("Hint_locked");
                // Three page sprites per hint, named after the stage and the hint number. In
                // Stage_05, hint 2 uses the prefix "Stage_05_Hint2_Page".
                views[i].m_RewardHintList = Arts(Engine.activeSceneName + "_Hint" + (i + 1) + "_Page", 3).ToList();
                // Every view's unlock button calls the same magnifier.ClickUnlockButton.
                views[i].m_UnlockButton = Button("Button_unlock", view.transform, magnifier.ClickUnlockButton).gameObject;
            }
            Button("Button_close", panel.transform, magnifier.Close);
            // The magnifier receives the tabs and views in matching order, plus the stage's main
            // ask popup.
            magnifier.Set("hint_buttons", tabs).Set("hint_views", views).Set("uI_askPopup", askPopup);
        }

        #endregion
    }
}
