/*
 * Starts the app from the title scene. Awake loads the saved user, quest and ask-popup data,
 * requests an ad, starts Google Play Games sign-in and picks a localized title image. Start waits
 * 2.5 seconds and then loads the stage select scene, the same as a tap would. UserData.LoadData
 * runs before the language check because that check reads the loaded language.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class TitleSceneManager : MonoBehaviour
{
    public Image                m_ImageBg;
    public List<Sprite>         m_ImageBgList = new List<Sprite>();
    private void Awake()
    {
        // Turns off Unity log output for the whole app.
        Debug.unityLogger.logEnabled = false;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        Input.multiTouchEnabled = false;

        UserData.LoadData();

        QuestManager.instance.LoadData();

        AskPopupManager.LoadData();

        AdsManager.instance.RequestAd();

        GPGSManager.InitializeGPGS();
        GPGSManager.LoginGPGS();

        // The order in m_ImageBgList is Korean, Japanese, Chinese (both scripts share index 2),
        // French, German, Spanish, Portuguese, Russian, English. Any other language keeps the
        // sprite already set on the Image.
        if (UserData.language == Language.Korea)
        {
            m_ImageBg.sprite = m_ImageBgList[0];
        }
        else if (UserData.language == Language.Japanese)
        {
            m_ImageBg.sprite = m_ImageBgList[1];
        }
        else if (UserData.language == Language.Chinese_Traditional ||
                 UserData.language == Language.Chinese_Simplified)
        {
            m_ImageBg.sprite = m_ImageBgList[2];
        }
        else if (UserData.language == Language.French)
        {
            m_ImageBg.sprite = m_ImageBgList[3];
        }
        else if (UserData.language == Language.German)
        {
            m_ImageBg.sprite = m_ImageBgList[4];
        }
        else if (UserData.language == Language.Spanish)
        {
            m_ImageBg.sprite = m_ImageBgList[5];
        }
        else if (UserData.language == Language.Portuguese)
        {
            m_ImageBg.sprite = m_ImageBgList[6];
        }
        else if (UserData.language == Language.Russian)
        {
            m_ImageBg.sprite = m_ImageBgList[7];
        }
        else if (UserData.language == Language.English)
        {
            m_ImageBg.sprite = m_ImageBgList[8];
        }
    }

    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine, which is what allows the delay before moving
    /// on.
    /// </summary>
    private IEnumerator Start()
    {
        AdsManager.instance.HideBanner();
        yield return new WaitForSeconds(2.5f);

        ClickToStart();
    }

    /// <summary>
    /// 화면을 터치해서 다음 씬으로 넘어가도록 하는 버튼 이벤트
    /// </summary>
    public void ClickToStart()
    {
        LoadingSceneManager.LoadScene("StageSelectScene", true);
    }
}
