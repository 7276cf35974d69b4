/*
 * Runs a one-shot timed swap: once affectedObjs[0] is active, waits five seconds, plays a sound,
 * hides it and shows the rest. Re-enabling restarts the wait; the object cannot be clicked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Obj_Smoke : Obj
{
	void OnEnable ()
	{
		StartCoroutine ("Smoke");
	}

	void OnDisable ()
	{
		StopCoroutine ("Smoke");
	}

	protected override bool IsCanFind ()
	{
		return false;
	}

	protected override void Find ()
	{

	}

	IEnumerator Smoke ()
	{
		while (!affectedObjs [0].gameObject.activeInHierarchy)
			yield return null;
		yield return new WaitForSeconds (5.0f);

		AudioManager.instance.Play_Stage_SoundIndex (8);

		affectedObjs [0].gameObject.SetActive (false);
		for (int i = 1; i < affectedObjs.Length; ++i)
			affectedObjs [i].gameObject.SetActive (true);
	}
}
