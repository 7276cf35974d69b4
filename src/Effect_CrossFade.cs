/*
 * ShowCrossFade runs one coroutine on this object: the image goes from transparent to the given
 * colour, back again, and then the object deactivates itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Full-screen fade for room moves: the image fades to the colour, back to clear, then hides.
/// </summary>
public class Effect_CrossFade : MonoBehaviour
{
    private Image fade_image;

    private void Awake()
    {
        fade_image = GetComponent<Image>();
    }

    public void ShowCrossFade(Color color, float fadeOutTime, float fadeInTime)
    {
        gameObject.SetActive(true);
        // A second call cancels a running fade, so two loops never write the colour at once.
        StopAllCoroutines();
        StartCoroutine(CrossFade(color, fadeOutTime, fadeInTime));
    }

    private IEnumerator CrossFade(Color color, float fadeOutTime, float fadeInTime)
    {
        // The RGB stays the same and alpha is zero, so only opacity changes.
        Color clearColor = new Color(color.r, color.g, color.b, 0f);

        float elapsedTime = 0f;
        while (elapsedTime < fadeOutTime)
        {
            elapsedTime += Time.deltaTime;
            // Color.Lerp clamps t, so an overshooting last frame still lands on the full colour. A
            // time of zero skips the loop.
            fade_image.color = Color.Lerp(clearColor, color, elapsedTime / fadeOutTime);
            yield return null;
        }

        elapsedTime = 0f;
        while (elapsedTime < fadeInTime)
        {
            elapsedTime += Time.deltaTime;
            fade_image.color = Color.Lerp(color, clearColor, elapsedTime / fadeInTime);
            yield return null;
        }

        gameObject.SetActive(false);
    }
}
