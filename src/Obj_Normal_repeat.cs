/*
 * Handles clicks on scene objects that can be switched back and forth. IsCanFind gates a click by
 * scene and object name; Find then runs the scene- and name-specific sounds and side effects, and
 * finally flips the shared state: the sprite, the optional open-state collider and any hidden item
 * each toggle, so a second click reverses the first. Because the scene switch runs before that
 * toggle, m_spriteRenderer.enabled inside it still holds the state from before the click. Branches
 * that return early skip the toggle and the message.
 */
using UnityEngine;

public class Obj_Normal_repeat : Obj_ExistHidedItem
{
	/// <summary>
	/// Optional collider flipped on every completed Find; when it is unassigned, only the sprite
	/// and hidden item toggle.
	/// </summary>
	[SerializeField] private Collider2D openState_collider2D;

	protected override bool IsCanFind ()
	{
		switch (LoadingSceneManager.GetCurrentSceneName ()) {
		case Scene.Stage_13:
			// Only these two Stage_13 objects are gated: TurnOff works once affectedObjs[0] is
			// inactive, and Cabinet_2 needs the key as the item in use.
			if (name.Equals ("TurnOff"))
				return !affectedObjs [0].gameObject.activeSelf;
			else if (name.Equals ("Cabinet_2"))
				return Inventory.instance.IsUsingItem ("Item_key");
			break;
		}
		return true;
	}

	protected override void Find ()
	{
		if (IsCanFind ()) {
			switch (LoadingSceneManager.GetCurrentSceneName ()) {
			case Scene.Stage_01:
				if (name.Equals ("CabinetLeft") || name.Equals ("CabinetRight")) {
					// Sound 4 plays while the sprite is off and sound 5 while it is on; the toggle
					// at the end of Find flips it, so successive clicks alternate the two sounds.
					if (!m_spriteRenderer.enabled)
						AudioManager.instance.Play_Stage_SoundIndex (4);
					else
						AudioManager.instance.Play_Stage_SoundIndex (5);
				} else if (name.Equals ("Box")) {
					AudioManager.instance.Play_Stage_SoundIndex (6);
				}
				break;
			case Scene.Stage_02:
				if (name.Equals ("Box_1_2")) {
					AudioManager.instance.Play_Stage_SoundIndex (3);
				} else if (name.Equals ("Drawer_3_1")) {
					AudioManager.instance.Play_Stage_SoundIndex (9);
				}
				break;
			case Scene.Stage_03:
				if (name.Equals ("Refrigerator")) {
					// Sound 3 is skipped when a water item is in hand, because that click is taken
					// by the item branch below.
					if (!m_spriteRenderer.enabled)
						AudioManager.instance.Play_Stage_SoundIndex (2);
					else if (!Inventory.instance.IsUsingItem ("Item_watercup") && !Inventory.instance.IsUsingItem ("Item_waterkeyframe"))
						AudioManager.instance.Play_Stage_SoundIndex (3);
					// Using a held item on the open refrigerator consumes it and returns early, so
					// that click does not close the door and plays no closing sound.
					if (m_spriteRenderer.enabled) {
						if (Inventory.instance.IsUsingItem ("Item_watercup")) {
							Inventory.instance.RemoveItem ("Item_watercup");
							affectedObjs [1].gameObject.SetActive (true);
							return;
						} else if (Inventory.instance.IsUsingItem ("Item_waterkeyframe")) {
							Inventory.instance.RemoveItem ("Item_waterkeyframe");
							affectedObjs [2].gameObject.SetActive (true);
							return;
						}
					}
					// With affectedObjs[0] active and the sprite currently off, entries 1 and 2
					// are swapped for their alternates at i+2, so the array needs at least five
					// entries. Other active entries get their sprite and collider set to the state
					// the sprite is about to take. Example: [0] and [1] active, sprite off: i=1
					// hides [1] and shows [3]; the loop later reaches i=3, finds it active, and
					// enables its sprite and collider.
					for (int i = 1; i < affectedObjs.Length; ++i) {
						if (affectedObjs [i].gameObject.activeInHierarchy) {
							if (!m_spriteRenderer.enabled && i <= 2 && affectedObjs [0].gameObject.activeInHierarchy) {
								affectedObjs [i].gameObject.SetActive (false);
								affectedObjs [i + 2].gameObject.SetActive (true);
							} else {
								affectedObjs [i].EnableSprite (!m_spriteRenderer.enabled);
								affectedObjs [i].EnableCollider (!m_spriteRenderer.enabled);
							}
						}
					}
				} else if (name.Equals ("Sink")) {
					// While child 0 is off, a click plays sound 5 and turns it on; only once it is
					// active can a held cup or keyframe be swapped for its water version.
					if (!transform.GetChild (0).gameObject.activeSelf)
						AudioManager.instance.Play_Stage_SoundIndex (5);

					if (transform.GetChild (0).gameObject.activeInHierarchy) {
						if (Inventory.instance.IsUsingItem ("Item_cup")) {
							AudioManager.instance.Play_Stage_SoundIndex (6);
							Inventory.instance.RemoveItem ("Item_cup");
							Inventory.instance.AddItem ("Item_watercup", true, true);
						} else if (Inventory.instance.IsUsingItem ("Item_keyframe")) {
							AudioManager.instance.Play_Stage_SoundIndex (6);
							Inventory.instance.RemoveItem ("Item_keyframe");
							Inventory.instance.AddItem ("Item_waterkeyframe", true, true);
						}
					} else
						transform.GetChild (0).gameObject.SetActive (true);
				}
				break;
			case Scene.Stage_04:
				if (name.Equals ("Cabinet_left") || name.Equals ("Cabinet_right")) {
					if (!m_spriteRenderer.enabled)
						AudioManager.instance.Play_Stage_SoundIndex (2);
					else
						AudioManager.instance.Play_Stage_SoundIndex (3);
				} else if (name.Equals ("Box") || name.Equals ("Box 2")) {
					AudioManager.instance.Play_Stage_SoundIndex (4);
				}
				break;
			case Scene.Stage_05:
				if (name.Equals ("Switch")) {
					AudioManager.instance.Play_Stage_SoundIndex (7);
					// Each press inverts affectedObjs[0]'s active state.
					affectedObjs [0].gameObject.SetActive (!affectedObjs [0].gameObject.activeInHierarchy);
				} else if (name.Equals ("Switch2")) {
					AudioManager.instance.Play_Stage_SoundIndex (7);
					// SendMessage calls ShowLight on every component of the target that defines
					// it.
					affectedObjs [0].SendMessage ("ShowLight");
				} else if (name.Equals ("MedicineCart")) {
					AudioManager.instance.Play_Stage_SoundIndex (4);
				} else if (name.Equals ("Cabinet")) {
					AudioManager.instance.Play_Stage_SoundIndex (8);
				}
				break;
			case Scene.Stage_06:
				if (name.Equals ("Drawer")) {
					AudioManager.instance.Play_Stage_SoundIndex (2);
				} else if (name.Equals ("Box") || name.Equals ("Box2")) {
					AudioManager.instance.Play_Stage_SoundIndex (5);
				} else if (name.Equals ("Bible")) {
					AudioManager.instance.Play_Stage_SoundIndex (9);
				} else if (name.Equals ("CabinetLeft")) {
					if (!m_spriteRenderer.enabled)
						AudioManager.instance.Play_Stage_SoundIndex (11);
					else
						AudioManager.instance.Play_Stage_SoundIndex (12);
				} else if (name.Equals ("CabinetRight")) {
					if (!m_spriteRenderer.enabled)
						AudioManager.instance.Play_Stage_SoundIndex (11);
					else
						AudioManager.instance.Play_Stage_SoundIndex (12);
				} else if (name.Equals ("Drawer2")) {
					AudioManager.instance.Play_Stage_SoundIndex (15);
				} else if (name.Equals ("RustLocker")) {
					AudioManager.instance.Play_Stage_SoundIndex (8);
				}
				break;
			case Scene.Stage_07:
				if (name.Equals ("Handle")) {
					transform.GetChild (1).gameObject.SetActive (!transform.GetChild (1).gameObject.activeInHierarchy);
				} else if (name.Equals ("Box") || name.Equals ("Box2") || name.Equals ("PinkBox") || name.Equals ("PinkBox2")) {
					AudioManager.instance.Play_Stage_SoundIndex (0);
				}

				break;
			case Scene.Stage_08:
				if (name.Equals ("Swiich")) {
					AudioManager.instance.Play_Stage_SoundIndex (1);
					affectedObjs [0].SendMessage ("OnSwitch");
				} else if (name.Equals ("Button")) {
					// Sound 6 starts when affectedObjs[0] is about to be activated, and all stage
					// sound stops when it is about to be deactivated.
					if (!affectedObjs [0].gameObject.activeSelf) {
						AudioManager.instance.Play_Stage_SoundIndex (6);
					} else
						AudioManager.instance.Stop_StageSound ();
					
					affectedObjs [0].gameObject.SetActive (!affectedObjs [0].gameObject.activeInHierarchy);

					// The rest of the array flips only while affectedObjs[2] reports IsExist;
					// after that, presses toggle affectedObjs[0] alone.
					if (affectedObjs [2].IsExist ())
						for (int i = 1; i < affectedObjs.Length; ++i)
							affectedObjs [i].gameObject.SetActive (!affectedObjs [i].gameObject.activeInHierarchy);
				} else if (name.Equals ("Bible")) {
					AudioManager.instance.Play_Stage_SoundIndex (4);
				}

				break;
			case Scene.Stage_09:
				if (name.Equals ("DeskOpen")) {
					AudioManager.instance.Play_Stage_SoundIndex (3);
				}
				break;
			case Scene.Stage_10:
				if (name.Contains ("Frame")) {
					// Each click turns the frame 90 degrees clockwise, so localEulerAngles.z reads
					// 270, 180, 90, then 0.
					transform.Rotate (0, 0, -90);

					string solution = PuzzleDataBase.instance.GetSolution ("Frame");


					// Only the frame that holds the other frames has entries; the rest just
					// rotate. The target is 0, 270, 180 and 90 degrees for frames 0 to 3; angles are
					// rounded, so float drift such as 269.99 or 359.99 still counts as 270 or 0.
					if (affectedObjs.Length > 0) {
						// An unsolved set returns here and skips the toggles and message at the
						// end of Find. Frame 1 example: one click from 0 reads 270, and 360 - 270
						// = 90 passes.
						if (Mathf.RoundToInt (affectedObjs [0].transform.localEulerAngles.z) % 360 != 0)
							return;
						if (360 - Mathf.RoundToInt (affectedObjs [1].transform.localEulerAngles.z) != 90)
							return;
						if (360 - Mathf.RoundToInt (affectedObjs [2].transform.localEulerAngles.z) != 180)
							return;
						if (360 - Mathf.RoundToInt (affectedObjs [3].transform.localEulerAngles.z) != 270)
							return;
						
						AudioManager.instance.Play_Stage_SoundIndex (18);
						affectedObjs [4].SendMessage ("Open");
					}
				} else if (name.Contains ("Light_")) {
					affectedObjs [0].SendMessage ("Find");
				} else if (name.Contains ("Lamp") || name.Contains ("Lamp_1") || name.Contains ("Lamp_2")) {
					AudioManager.instance.Play_Stage_SoundIndex (15);

					// Steps the lamp down 30 degrees and wraps. From 30, pos 0 is kept; from 0,
					// -30 is stored and reads back as 330; from 330, pos 300 is below 325 and
					// resets to 30, so the lamp cycles 30, 0, 330.
					float pos = transform.localEulerAngles.z - 30;
					if (transform.localEulerAngles.z > 325 && pos < 325)
						pos = 30;
					transform.localEulerAngles = new Vector3 (0, 0, pos);
				} else if (name.Equals ("Box")) {
					AudioManager.instance.Play_Stage_SoundIndex (3);
				} else if (name.Equals ("PhotoFrame")) {
					AudioManager.instance.Play_Stage_SoundIndex (4);
				} else if (name.Equals ("ChestLeft") || name.Equals ("ChestRight")) {
					AudioManager.instance.Play_Stage_SoundIndex (6);
				} else if (name.Equals ("GreenChest")) {
					AudioManager.instance.Play_Stage_SoundIndex (6);
				}
				break;
			case Scene.Stage_11:
				if (name.Equals ("IndusrtyRefrigerator")) {
					AudioManager.instance.Play_Stage_SoundIndex (0);
				} else if (name.Equals ("Box")) {
					AudioManager.instance.Play_Stage_SoundIndex (1);
				} else if (name.Equals ("brownChest")) {
					AudioManager.instance.Play_Stage_SoundIndex (8);
				}
				break;
			case Scene.Stage_12:
				if (name.Equals ("Book")) {
					AudioManager.instance.Play_Stage_SoundIndex (5);
				} else if (name.Equals ("greenChest")) {
					AudioManager.instance.Play_Stage_SoundIndex (17);
				}
				break;
			case Scene.Stage_13:
				if (name.Equals ("Cabinet_1") || name.Equals ("Cabinet_3")) {
					if (!m_spriteRenderer.enabled)
						AudioManager.instance.Play_Stage_SoundIndex (0);
					else
						AudioManager.instance.Play_Stage_SoundIndex (1);
				} else if (name.Equals ("Medicine")) {
					AudioManager.instance.Play_Stage_SoundIndex (2);
				} else if (name.Equals ("TurnOff")) {
					AudioManager.instance.Play_Stage_SoundIndex (5);
				} else if (name.Equals ("Drawer")) {
					AudioManager.instance.Play_Stage_SoundIndex (8);
				} else if (name.Equals ("Drawer04")) {
					AudioManager.instance.Play_Stage_SoundIndex (9);
				} else if (name.Equals ("Bible")) {
					AudioManager.instance.Play_Stage_SoundIndex (12);
				} else if (name.Equals ("Box")) {
					AudioManager.instance.Play_Stage_SoundIndex (13);
				}
				break;
			}
		
			// Shared tail for every branch that did not return; each part toggles, so the next
			// click undoes this one.
			if (IsCanEnableSprite ())
				EnableSprite (!m_spriteRenderer.enabled);
			if (openState_collider2D != null)
				openState_collider2D.enabled = !openState_collider2D.enabled;
			if (IsExistHidedItem ()) {
				ShowHidedItem (!IsShowingHidedItem ());
			}
			// Successful finds in these classes pass true here; refused finds pass false.
			if (ObjDataBase.instance.IsExistMessage (name, true))
				UIManager.instance.ShowSystemMessage (ObjDataBase.instance.GetMessage (name));
		}
	}
}
