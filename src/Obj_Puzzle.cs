/*
 * Opens a puzzle panel on click and applies the reward when that panel reports success. Start
 * links the panel, which looks up its solution by this object's name; Find checks IsExist and the
 * per-scene required item, then either plays a sound and shows the panel or shows the refusal
 * message, with a death outcome for the spider web. The panel calls SuccessPuzzle on a correct
 * answer, which reveals the object and runs its scene-specific effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class Obj_Puzzle : Obj_ExistHidedItem
{	
	protected override bool IsCanFind ()
	{
		// Three objects need a specific item in hand; every other object opens freely.
		switch (LoadingSceneManager.GetCurrentSceneName ()) {
		case Scene.Stage_02:
			if (name.Equals ("TimeBomb"))
				return Inventory.instance.IsUsingItem ("Item_nipper");
			break;
		case Scene.Stage_07:
			if (name.Equals ("SpiderWeb")) 
				return Inventory.instance.IsUsingItem ("Item_fireCandlePaper");
			break;
		case Scene.Stage_09:
			if (name.Equals ("SmallLocker"))
				return Inventory.instance.IsUsingItem ("Item_stethoScope");
			break;
		}
		return true;
	}

	[SerializeField] private Puzzle puzzle;
	[SerializeField] private GameObject[] m_CheckObjs;

	void Start ()
	{
		puzzle.Connect (this);
	}

	protected override void Find ()
	{
		if (IsExist ()) {
			if (IsCanFind ()) {
				switch (LoadingSceneManager.GetCurrentSceneName ()) {
				case Scene.Stage_05:
					if (name.Equals ("RustsLocker")) {
						AudioManager.instance.Play_Stage_SoundIndex (0);
					}					
					break;
				case Scene.Stage_07:
					if (name.Equals ("SpiderWeb")) {
						// The candle paper is used up as soon as the web's puzzle opens, before it
						// is solved.
						Inventory.instance.RemoveItem ("Item_fireCandlePaper");
					}
					break;
				case Scene.Stage_09:
					if (name.Equals ("SmallLocker")) {
						AudioManager.instance.Play_Stage_SoundIndex (2);
					} else if (name.Equals ("AluminiumLocker")) {
						AudioManager.instance.Play_Stage_SoundIndex (4);
					}
					break;
				case Scene.Stage_10:
					if (name.Equals ("MagicSquareFrame")) {
						AudioManager.instance.Play_Stage_SoundIndex (5);
					}
					break;
				}
				puzzle.Show ();
			} else {
				if (ObjDataBase.instance.IsExistMessage (name, false)) {
					UIManager.instance.ShowSystemMessage (ObjDataBase.instance.GetMessage (name));
				}
				switch (LoadingSceneManager.GetCurrentSceneName ()) {
				case Scene.Stage_07:
					if (name.Equals ("SpiderWeb")) {
						// Clicking the web without the candle paper activates child 0 and ends the
						// game.
						transform.GetChild (0).gameObject.SetActive (true);
						GameController.instance.ChangeGameState (GameState.Dead);
					}
					break;
				}
			}
		}
	}

	public void SuccessPuzzle ()
	{		
		// Solved objects stop taking clicks, except PianoPuzzle, whose collider stays on.
		if (!name.Equals ("PianoPuzzle"))
			m_collider2D.enabled = false;

		EnableSprite (true);
		if (IsExistHidedItem ())
			ShowHidedItem (true);

		switch (LoadingSceneManager.GetCurrentSceneName ()) {
		case Scene.Stage_04:
			if (name.Equals ("ElecDoor")) {
				affectedObjs [0].SendMessage ("Open");
			}
			break;
		case Scene.Stage_07:
			if (name.Equals ("SpiderWeb")) {
				// The web hides its sprite right after EnableSprite(true) and swaps child 0 for
				// child 1.
				EnableSprite (false);
				transform.GetChild (0).gameObject.SetActive (false);
				transform.GetChild (1).gameObject.SetActive (true);
			} else if (name.Equals ("PuzzleBox_open")) {
				AudioManager.instance.Play_Stage_SoundIndex (10);
				affectedObjs [0].SendMessage ("Open");
			}
			break;
		case Scene.Stage_08:
			if (name.Equals ("PuzzleBox")) {
				AudioManager.instance.Play_Stage_SoundIndex (13);
				affectedObjs [0].GetComponent<SpriteRenderer> ().enabled = true;
			}
			break;
		case Scene.Stage_10:
			if (name.Equals ("MagicSquareFrame")) {
				affectedObjs [0].SendMessage ("Open");
			} else if (name.Equals ("ElectricBox")) {
				AudioManager.instance.Play_Stage_SoundIndex (8);
				affectedObjs [0].SendMessage ("Open");
			} else if (name.Equals ("MirrorLocker")) {
				if (IsExistGenerateStory ())
					GenerateStory ();
				// All entries are cleared, then exactly one of [0] to [2] is shown: [1] when
				// m_CheckObjs[0]'s sprite is enabled, [0] when it is not and m_CheckObjs[1] is
				// active, [2] when both are off. The array needs at least four entries.
				for (int i = 0; i < affectedObjs.Length; ++i)
					affectedObjs [i].gameObject.SetActive (false);

				bool isEnableLight = m_CheckObjs [0].GetComponent<SpriteRenderer> ().enabled;
				AudioManager.instance.Play_Stage_SoundIndex (18);
				if (!isEnableLight && m_CheckObjs [1].activeSelf)
					affectedObjs [0].gameObject.SetActive (true);
				else if (!isEnableLight && !m_CheckObjs [1].activeSelf)
					affectedObjs [2].gameObject.SetActive (true);
				else if (isEnableLight)
					affectedObjs [1].gameObject.SetActive (true);

				affectedObjs [3].gameObject.SetActive (false);
			}
			break;
		case Scene.Stage_11:
			if (name.Equals ("LockerLock")) {
				AudioManager.instance.Play_Stage_SoundIndex (4);
				affectedObjs [0].gameObject.SetActive (true);
			} else if (name.Equals("PianoPuzzle")) {
				affectedObjs [0].gameObject.SetActive (true);
			} else if (name.Equals("OrgolPuzzle")) {
				AudioManager.instance.Play_Stage_SoundIndex (7);
				affectedObjs [0].gameObject.SetActive (true);
			}
			break;
		case Scene.Stage_12:
			if (name.Equals ("PurpleLocker")) {
				AudioManager.instance.Play_Stage_SoundIndex (4);
				affectedObjs [0].gameObject.SetActive (true);
			}
			break;
		case Scene.Stage_13:
			if (name.Equals ("TrashBox")) {
				affectedObjs [0].gameObject.SetActive (true);
			}
			break;
		}
	}
}
