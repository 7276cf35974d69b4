/*
 * Switches scenes, optionally through a loading scene with a progress bar. The static LoadScene
 * stores the target name and then loads either that scene or LoadingScene. In LoadingScene, this
 * component's Start reads the stored name and loads the scene asynchronously. Activation waits
 * until the bar is full, and after that a pending interstitial ad is shown once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingSceneManager : MonoBehaviour
{
    public static bool b_needShowInterstitialAd;
    static string loadSceneName;

    [SerializeField]
    private Text loading_text;

    [SerializeField]
    private Image progressBar;

    [SerializeField]
    private Image loading_image;

    [SerializeField]
    private Sprite[] roomInfo_sprites;

    WaitForSeconds waitForSeconds = new WaitForSeconds(0.75f);

    void Start()
    {
        StartCoroutine(LoadScene());
    }

    public static string GetCurrentSceneName()
    {
        return SceneManager.GetActiveScene().name;
    }

    // 로딩 후 불러올 씬 이름, 로딩 씬에서 실행시키는지 유무
    public static void LoadScene(string sceneName, bool b_wantLoading)
    {
        // Static so that the new instance in the loading scene can read it after the switch.
        loadSceneName = sceneName;

        if (b_wantLoading)
        {
            SceneManager.LoadScene("LoadingScene");
        }
        else
        {
            SceneManager.LoadScene(loadSceneName);
        }           
    }

    IEnumerator LoadingTextEffect()
    {
        int idx = 0;
        int frame = 0;
        string[] dots = { "Now Loading.", "Now Loading..", "Now Loading..." };

        while (true)
        {
            // PingPong over the frame count gives indices 1, 2, 1, 0, 1, 2 on frames one to six.
            idx = (int)Mathf.PingPong(++frame, dots.Length - 1);

            loading_text.text = dots[idx];

            yield return null;
        }        
    }

    IEnumerator LoadScene()
    {
        AdsManager.instance.HideBanner();

        StartCoroutine(LoadingTextEffect());

        if (loadSceneName.Contains("Stage_"))
        {
            // Stage_3 parses to 3 and selects roomInfo_sprites[2].
            loading_image.sprite = roomInfo_sprites[int.Parse(loadSceneName.Replace("Stage_", string.Empty)) - 1];
        }

        yield return null;

        float timer = 0f;

        AsyncOperation op = SceneManager.LoadSceneAsync(loadSceneName);
        // With activation held back, the load stops at progress 0.9, so the loop treats 0.9 as
        // loaded.
        op.allowSceneActivation = false;

        while (progressBar.fillAmount < 1f)
        {
            timer += Time.deltaTime;

            if (op.progress >= 0.9f)
            {
                // The timer keeps growing, so once it reaches 1 the Lerp returns exactly 1 and the
                // loop exits.
                progressBar.fillAmount = Mathf.Lerp(progressBar.fillAmount, 1f, timer);

                yield return new WaitForSeconds(UnityEngine.Random.value * 0.03f);
            }
            else
            {
                progressBar.fillAmount = Mathf.Lerp(progressBar.fillAmount, op.progress, timer);

                if (progressBar.fillAmount >= op.progress)
                {
                    timer = 0f;
                }
            }

            yield return null;
        }

        op.allowSceneActivation = true;

        if (b_needShowInterstitialAd)
        {
            b_needShowInterstitialAd = false;
            AdsManager.instance.ShowInterstitialAd();
        }
    }
}
