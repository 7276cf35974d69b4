/*
 * On click, toggles the sprite, runs scene-specific effects, shows the success message and drops
 * whatever item is in use.
 */
using UnityEngine;
using UnityEngine.UI;

public class Obj_SwitchOff : Obj_ExistHidedItem
{
	[Header ("GameObject Items")]
	[SerializeField] public GameObject[] m_affectedGameObjs;

	protected override bool IsCanFind ()
	{
		return true;
	}

	protected override void Find ()
	{
		if (IsExist ()) {
			if (IsCanFind ()) {
				if (IsCanEnableSprite ())
					EnableSprite (!m_spriteRenderer.enabled);
				switch (LoadingSceneManager.GetCurrentSceneName ()) {
				case Scene.Stage_10:
					if (name.Equals ("TurnSwitch")) {
						// Deactivating the parent also deactivates this object, which is its
						// child, hiding the whole group.
						transform.parent.gameObject.SetActive (false);
					}
					break;
				}
				if (ObjDataBase.instance.IsExistMessage (name, true))
					UIManager.instance.ShowSystemMessage (ObjDataBase.instance.GetMessage (name));

				// The held item is released after each completed find, so it does not stay
				// selected for the next click.
				if (Inventory.instance.IsExistUsingItem ())
					Inventory.instance.ReleaseUsingItem ();
			} else {
				switch (LoadingSceneManager.GetCurrentSceneName ()) {
				case Scene.Stage_03:
					if (name.Equals ("ElectricLine_left") || name.Equals ("ElectricLine_right"))
						GameController.instance.ChangeGameState (GameState.Dead);
					break;
				}
			
				if (ObjDataBase.instance.IsExistMessage (name, false))
					UIManager.instance.ShowSystemMessage (ObjDataBase.instance.GetMessage (name));
			}
		}
	}
}
