/*
 * Decides in the first scene whether to ask for consent: devices set to Korean, Japanese or
 * Chinese go straight to the title scene, and others see the popup until a choice is stored in
 * PlayerPrefs under "GDPR".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GDPR_Manager : MonoBehaviour {

	public GameObject m_Popup;

	void Awake () {
		if (Application.systemLanguage == SystemLanguage.Korean || Application.systemLanguage == SystemLanguage.Japanese
			|| Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional) {
			SceneManager.LoadScene("TitleScene");
		} else {
			string storedConsent = PlayerPrefs.GetString("GDPR");

			// No stored answer means no choice has been made yet, so the popup is shown.
			if (storedConsent.Equals(string.Empty)) { 

				m_Popup.SetActive(true);

			} else {

				SceneManager.LoadScene("TitleScene");

			}

		}

	}

	public void OnDestroy(){

		m_Popup = null;

	}

	public void Set_Yes(){

		// Both answers store a non-empty value, so the popup is skipped on later launches while it
		// stays stored.
		PlayerPrefs.SetString ("GDPR", "YES");

		SceneManager.LoadScene ("TitleScene");

	}

	public void Set_No(){

		PlayerPrefs.SetString ("GDPR", "NO");

		SceneManager.LoadScene ("TitleScene");

	}

}
