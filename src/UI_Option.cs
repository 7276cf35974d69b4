/*
 * Drives the options screen. Three tab buttons (sound, game info, language) sit in three slots on
 * a bar. Clicking one opens its panel, closes the other open panel and rotates the buttons so the
 * clicked one ends in the rightmost slot. Each rotation runs 0.25 s coroutines that slide buttons
 * between slots. Meanwhile one button is hidden, snapped to its new slot, and two temporary images
 * with shrinking or growing fill imitate its exit and entry at the bar's ends. The slot fields are
 * the state every tab handler reads and rewrites; the remaining handlers confirm a language
 * change, toggle credits with ad calls and open external links.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class UI_Option : UI_Setting
{
    [SerializeField] private Image leftTempTap_image;
    [SerializeField] private Image rightTempTap_image;

    [Header("Sound Tap")]

    [SerializeField] private Button soundTap_button;
    [SerializeField] private GameObject sound_panel;

    /// <summary>
    /// Slot index of each tab, 0 leftmost to 2 rightmost (see GetPosForPoint). Every tab handler
    /// reassigns all three so they stay one of each value. The clicked tab is always moved to slot
    /// 2. Initially sound is at 2, game info at 0 and language at 1.
    /// </summary>
    private int soundTapPoint = 2;
    private int gameInfoTapPoint;
    private int languageTapPoint = 1;

    [Header("GameInfo Tap")]

    [SerializeField] private Button gameInfoTap_button;
    [SerializeField] private GameObject gameInfo_panel;

    [SerializeField] private GameObject credit_panel;

    [SerializeField] private Image privacyPolicy_button_image;

    [SerializeField] private Image moreGame_button_image;

    [SerializeField] private Image mail_button_image;

    [SerializeField] private Image facebook_button_image;

    [Header("Language Tap")]

    [SerializeField] private Button languageTap_button;
    [SerializeField] private GameObject language_panel;
    [SerializeField] private Button[] language_buttons;

    /// <summary>
    /// Display names inserted into the change-language prompt, indexed the same way as
    /// language_buttons and the index passed to ClickLanguageButton.
    /// </summary>
    private string[] languages = { "한국어", "ENGLISH", "日本語", "中文(繁體)",
        "简体中文", "FRANÇAIS", "DEUTSCH", "ESPAÑOL", "PORTUGUÊS", "РУССКИЙ" };

    /// <summary>
    /// Carries the chosen index from ClickLanguageButton to the popup's yes callback.
    /// </summary>
    private int selectedLanguageIndex;

    /// <summary>
    /// Disables the button of the current language, which assumes the button order matches the
    /// Language enum values.
    /// </summary>
    private void Start()
    {
        // 언어 버튼 목록 처리
        language_buttons[(int)UserData.language].interactable = false;
    }

    /// <summary>
    /// Only one other panel is closed, so at most one is expected open. If the sound tab is already
    /// in slot 2, neither rotation branch runs and only the panel state is set.
    /// </summary>
    public void ClickSoundTap()
    {
        // Slides left running by a click within 0.25 s would keep moving the tabs.
        StopAllCoroutines();
        // 패널을 닫는 처리
        if (gameInfo_panel.activeInHierarchy) // gameInfo 패널 처리
        {
            gameInfoTap_button.interactable = true;
            gameInfo_panel.SetActive(false);
        }
        else if (language_panel.activeInHierarchy) // language 패널 처리
        {
            languageTap_button.interactable = true;
            language_panel.SetActive(false);
        }

        soundTap_button.interactable = false;
        sound_panel.SetActive(true);

        // 패널을 여는 처리
        if (soundTapPoint == 0) // 왼쪽이면 오른쪽으로 회전
        {
            gameInfoTapPoint = 0;
            StartCoroutine(MoveTapPosition(gameInfoTap_button.transform, GetPosForPoint(1), GetPosForPoint(0), 0.25f));

            languageTapPoint = 1;
            StartCoroutine(MoveTapPosition(languageTap_button.transform, GetPosForPoint(2), GetPosForPoint(1), 0.25f));

            soundTap_button.gameObject.SetActive(false);
            soundTapPoint = 2;
            soundTap_button.transform.localPosition = GetPosForPoint(2);
            Invoke("ActiveSoundTap", 0.25f);

            // temp를 이용해서 부자연스럽지 않게 보이도록 처리
            SetLeftTapTempImage(soundTap_button.image.sprite, Vector2.left);
            SetRightTapTempImage(soundTap_button.image.sprite, Vector2.left);
        }
        else if (soundTapPoint == 1) // 중앙이면 왼쪽으로 회전
        {
            languageTapPoint = 1;
            StartCoroutine(MoveTapPosition(languageTap_button.transform, GetPosForPoint(0), GetPosForPoint(1), 0.25f));

            soundTapPoint = 2;
            StartCoroutine(MoveTapPosition(soundTap_button.transform, GetPosForPoint(1), GetPosForPoint(2), 0.25f));

            gameInfoTap_button.gameObject.SetActive(false);
            gameInfoTapPoint = 0;
            gameInfoTap_button.transform.localPosition = GetPosForPoint(0);
            Invoke("ActiveGameInfoTap", 0.25f);

            // temp를 이용해서 부자연스럽지 않게 보이도록 처리
            SetLeftTapTempImage(gameInfoTap_button.image.sprite, Vector2.right);
            SetRightTapTempImage(gameInfoTap_button.image.sprite, Vector2.right);
        }
    }

    /// <summary>
    /// Same rotation as ClickSoundTap with the language tab as the one brought to slot 2. Changes
    /// to the animation must be kept in step across all three tab handlers.
    /// </summary>
    public void ClickLanguageTap()
    {
        StopAllCoroutines();
        if (sound_panel.activeInHierarchy) // sound 패널 처리
        {
            soundTap_button.interactable = true;
            sound_panel.SetActive(false);
        }
        else if (gameInfo_panel.activeInHierarchy) // gameInfo 패널 처리
        {
            gameInfoTap_button.interactable = true;
            gameInfo_panel.SetActive(false);
        }

        languageTap_button.interactable = false;
        language_panel.SetActive(true);

        if (languageTapPoint == 0) // 왼쪽이면 오른쪽으로 회전
        {
            soundTapPoint = 0;
            StartCoroutine(MoveTapPosition(soundTap_button.transform, GetPosForPoint(1), GetPosForPoint(0), 0.25f));

            gameInfoTapPoint = 1;
            StartCoroutine(MoveTapPosition(gameInfoTap_button.transform, GetPosForPoint(2), GetPosForPoint(1), 0.25f));

            languageTap_button.gameObject.SetActive(false);
            languageTapPoint = 2;
            languageTap_button.transform.localPosition = GetPosForPoint(2);
            Invoke("ActiveLanguageTap", 0.25f);

            // temp를 이용해서 부자연스럽지 않게 보이도록 처리
            SetLeftTapTempImage(languageTap_button.image.sprite, Vector2.left);
            SetRightTapTempImage(languageTap_button.image.sprite, Vector2.left);
        }
        else if (languageTapPoint == 1) // 중앙이면 왼쪽으로 회전
        {
            gameInfoTapPoint = 1;
            StartCoroutine(MoveTapPosition(gameInfoTap_button.transform, GetPosForPoint(0), GetPosForPoint(1), 0.25f));

            languageTapPoint = 2;
            StartCoroutine(MoveTapPosition(languageTap_button.transform, GetPosForPoint(1), GetPosForPoint(2), 0.25f));

            soundTap_button.gameObject.SetActive(false);
            soundTapPoint = 0;
            soundTap_button.transform.localPosition = GetPosForPoint(0);
            Invoke("ActiveSoundTap", 0.25f);

            // temp를 이용해서 부자연스럽지 않게 보이도록 처리
            SetLeftTapTempImage(soundTap_button.image.sprite, Vector2.right);
            SetRightTapTempImage(soundTap_button.image.sprite, Vector2.right);
        }
    }

    /// <summary>
    /// Stores the choice and asks for confirmation, replacing the message's {0} with the display
    /// name; for example, index 1 inserts the second entry of languages. Nothing changes unless the
    /// yes callback runs.
    /// </summary>
    public void ClickLanguageButton(int languageIndex)
    {
        // 실제 언어결정은 LanguageDataBase 가지고 있어서 데이터베이스에 직접 넣어주면 됨
        selectedLanguageIndex = languageIndex;
        uI_askPopup.Show(AskPopupType.changeLanguage, AskPopupManager.GetAskPopupMessage(AskPopupType.changeLanguage).text.Replace("{0}", languages[languageIndex]), ClickLanguageYesButton, null);
    }

    /// <summary>
    /// Saves the language, hides the banner, then reloads the title scene.
    /// </summary>
    public void ClickLanguageYesButton()
    {
        UserData.language = (Language)selectedLanguageIndex;
        AdsManager.instance.HideBanner();
        LoadingSceneManager.LoadScene("TitleScene", false);
    }

    /// <summary>
    /// Same rotation as ClickSoundTap with the game info tab as the one brought to slot 2.
    /// </summary>
    public void ClickGameInfoTap()
    {
        StopAllCoroutines();
        // 패널을 닫는 처리
        if (sound_panel.activeInHierarchy) // sound 패널 처리
        {
            soundTap_button.interactable = true;
            sound_panel.SetActive(false);
        }
        else if (language_panel.activeInHierarchy) // language 패널 처리
        {
            languageTap_button.interactable = true;
            language_panel.SetActive(false);
        }

        gameInfoTap_button.interactable = false;
        gameInfo_panel.SetActive(true);

        // 패널을 여는 처리
        if (gameInfoTapPoint == 0) // 왼쪽이면 오른쪽으로 회전
        {
            languageTapPoint = 0;
            StartCoroutine(MoveTapPosition(languageTap_button.transform, GetPosForPoint(1), GetPosForPoint(0), 0.25f));

            soundTapPoint = 1;
            StartCoroutine(MoveTapPosition(soundTap_button.transform, GetPosForPoint(2), GetPosForPoint(1), 0.25f));

            gameInfoTap_button.gameObject.SetActive(false);
            gameInfoTapPoint = 2;
            gameInfoTap_button.transform.localPosition = GetPosForPoint(2);
            Invoke("ActiveGameInfoTap", 0.25f);

            // temp를 이용해서 부자연스럽지 않게 보이도록 처리
            SetLeftTapTempImage(gameInfoTap_button.image.sprite, Vector2.left);
            SetRightTapTempImage(gameInfoTap_button.image.sprite, Vector2.left);
        }
        else if (gameInfoTapPoint == 1) // 중앙이면 왼쪽으로 회전
        {
            soundTapPoint = 1;
            StartCoroutine(MoveTapPosition(soundTap_button.transform, GetPosForPoint(0), GetPosForPoint(1), 0.25f));

            gameInfoTapPoint = 2;
            StartCoroutine(MoveTapPosition(gameInfoTap_button.transform, GetPosForPoint(1), GetPosForPoint(2), 0.25f));

            languageTap_button.gameObject.SetActive(false);
            languageTapPoint = 0;
            languageTap_button.transform.localPosition = GetPosForPoint(0);
            Invoke("ActiveLanguageTap", 0.25f);

            // temp를 이용해서 부자연스럽지 않게 보이도록 처리
            SetLeftTapTempImage(languageTap_button.image.sprite, Vector2.right);
            SetRightTapTempImage(languageTap_button.image.sprite, Vector2.right);
        }
    }

    /// <summary>
    /// The banner is hidden while the credit panel is open; closing it shows an interstitial ad and
    /// brings the banner back.
    /// </summary>
    public void ClickCreditButton()
    {
        AdsManager.instance.HideBanner();
        credit_panel.gameObject.SetActive(true);
    }

    public void ClickCreditCloseButton()
    {
        credit_panel.gameObject.SetActive(false);
        AdsManager.instance.ShowInterstitialAd();
        AdsManager.instance.ShowBanner();
    }

    public void ClickPrivacyPolicyButton()
    {
        // Privacy Policy 이동
        Application.OpenURL("http://studio.example/customer/privacy.asp");
    }

    public void ClickMoreGameButton()
    {
        // 구글 플레이스토어의 다른 게임 정보 보여지는 URL 링크를 여는 것으로 처리
        Application.OpenURL("http://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
    }

    public void ClickMailButton()
    {
        string emailAddress = "help@studio.example";
        string subject = "ESCAPE GAME : THE ROOMS";
        // An empty body opens the mail client with only the address and subject filled.
        string messageBody = string.Empty;

        // Subject and body are URL-encoded, as a mailto link needs.
        Application.OpenURL("mailto:" + emailAddress + "?subject=" + System.Uri.EscapeDataString(subject) + "&body=" + System.Uri.EscapeDataString(messageBody));
    }

    public void ClickFacebookButton()
    {
        Application.OpenURL("https://www.facebook.com/studiopage");
    }

    /// <summary>
    /// Maps a slot to its x offset in 190-unit steps: slot 0 → -380, 1 → -190, 2 → 0. The temp
    /// images use -530 and 150, just outside either end, as off-bar positions.
    /// </summary>
    private Vector3 GetPosForPoint(int point)
    {
        return new Vector3(-380 + point * 190, 0f, 0f);
    }

    /// <summary>
    /// Called by name through Invoke 0.25 s after a rotation, to show a tab that was hidden while
    /// being snapped to its new slot; the other two Active methods do the same for their tabs.
    /// </summary>
    private void ActiveSoundTap()
    {
        soundTap_button.gameObject.SetActive(true);
    }

    private void ActiveGameInfoTap()
    {
        gameInfoTap_button.gameObject.SetActive(true);
    }

    private void ActiveLanguageTap()
    {
        languageTap_button.gameObject.SetActive(true);
    }

    private void SetLeftTapTempImage(Sprite sprite, Vector2 moveDir)
    {
        leftTempTap_image.sprite = sprite;

        if (moveDir == Vector2.left)
        {
            StartCoroutine(LerpFillAmount(leftTempTap_image, 1, 0, 0.25f));
            StartCoroutine(MoveTapPosition(leftTempTap_image.transform, GetPosForPoint(0), new Vector3(-530f, 0f, 0f), 0.25f));
        }
        else
        {
            StartCoroutine(LerpFillAmount(leftTempTap_image, 0, 1, 0.25f));
            StartCoroutine(MoveTapPosition(leftTempTap_image.transform, new Vector3(-530f, 0f, 0f), GetPosForPoint(0), 0.25f));
        }
    }

    private void SetRightTapTempImage(Sprite sprite, Vector2 moveDir)
    {
        rightTempTap_image.sprite = sprite;

        if (moveDir == Vector2.left)
        {
            StartCoroutine(LerpFillAmount(rightTempTap_image, 0, 1, 0.25f));
            StartCoroutine(MoveTapPosition(rightTempTap_image.transform, new Vector3(150f, 0f, 0f), GetPosForPoint(2), 0.25f));
        }
        else
        {
            StartCoroutine(LerpFillAmount(rightTempTap_image, 1, 0, 0.25f));
            StartCoroutine(MoveTapPosition(rightTempTap_image.transform, GetPosForPoint(2), new Vector3(150f, 0f, 0f), 0.25f));
        }
    }

    /// <summary>
    /// Activates the image, animates fillAmount from the from value to the to value over duration
    /// seconds, then deactivates it. The last frame's t can exceed 1, but Mathf.Lerp clamps it, so
    /// the final value is exactly the target.
    /// </summary>
    private System.Collections.IEnumerator LerpFillAmount(Image image, int from, int to, float duration)
    {
        image.gameObject.SetActive(true);

        float elapsedTime = 0.0f;

        while (elapsedTime < duration)
        {
            elapsedTime += Time.deltaTime;
            image.fillAmount = Mathf.Lerp(from, to, (elapsedTime / duration));
            yield return null;
        }

        image.gameObject.SetActive(false);
    }

    /// <summary>
    /// Moves localPosition from fromPos to toPos, one step per frame. Vector3.Lerp clamps t, so the
    /// last frame lands on toPos. If StopAllCoroutines ends it early, the transform stays where it
    /// was.
    /// </summary>
    private System.Collections.IEnumerator MoveTapPosition(Transform transform, Vector3 fromPos, Vector3 toPos, float duration)
    {
        float elapsedTime = 0.0f;

        while (elapsedTime < duration)
        {
            elapsedTime += Time.deltaTime;
            transform.localPosition = Vector3.Lerp(fromPos, toPos, (elapsedTime / duration));
            yield return null;
        }
    }
}
