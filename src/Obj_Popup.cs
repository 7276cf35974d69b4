/*
 * Opens a linked popup panel on click, after scene-specific sounds, and runs the object's story
 * when NotifyClosePopup is called. Start hands this object to the panel.
 */
using UnityEngine;

public class Obj_Popup : Obj
{
	[SerializeField] private UI_Popup popup_panel;

	void Start ()
	{
		popup_panel.Connect (this);
	}

	protected override bool IsCanFind ()
	{
		return true;
	}

	protected override void Find ()
	{
		switch (LoadingSceneManager.GetCurrentSceneName ()) {
		case Scene.Stage_04:
			// Clicking the acid bottle with the hammer ends the game and returns before the popup
			// opens.
			if (name.Equals ("HydrochloricAcidBottle") && Inventory.instance.IsUsingItem ("Item_hammer")) {
				AudioManager.instance.Play_Stage_SoundIndex (10);
				GameController.instance.ChangeGameState (GameState.Dead);
				return;
			}
			break;
		case Scene.Stage_09:
			if (name.Equals ("ComputerScreen")) {
				AudioManager.instance.Play_Stage_SoundIndex (7);
			}
			break;
		case Scene.Stage_10:
			if (name.Equals ("TvOn")) {
				AudioManager.instance.Play_Stage_SoundIndex (0);
			}
			break;
		}
		popup_panel.gameObject.SetActive (true);
	}

	public void NotifyClosePopup ()
	{
		if (IsExistGenerateStory ())
			GenerateStory ();
	}
}
