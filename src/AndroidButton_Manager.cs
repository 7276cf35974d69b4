/*
 * Polls each frame for the Escape key, which Unity reports for the Android back button. Registered
 * panels take priority. If none is showing and none of five named panels is found active, the key
 * toggles the quit popup, whose confirm action calls Exit.
 */
using UnityEngine;

public class AndroidButton_Manager : MonoBehaviour {

    public UI_AskPopup m_ExitPopup;

    void Update () {
        if (Input.GetKeyDown (KeyCode.Escape)) {
            // The newest registered panel closes first; the exit prompt is only offered when no
            // other panel is open.
            if (BackButtonController.IsExistRegisteredShowingUI()) {
                BackButtonController.CloseCurrentShowingUI();
            }
            else if (GameObject.Find("Panel_attendance") == null &&
                GameObject.Find ("Panel_shop") == null &&
                GameObject.Find ("Panel_quest") == null &&
                GameObject.Find ("Panel_option") == null &&
                GameObject.Find ("Panel_askPopup") == null) {
                if (!m_ExitPopup.gameObject.activeSelf) {
                    m_ExitPopup.Show (AskPopupType.quit, Exit, null);
                }
                else {
                    m_ExitPopup.Close ();
                }
            }
        }
    }

    public void Exit () {
        Application.Quit ();
    }
}
