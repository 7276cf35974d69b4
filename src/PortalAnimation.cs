/*
 * Shows frames 0 to 6 at 0.2-second steps, then loops frames 3 to 6 forever; m_sprites needs at
 * least seven sprites.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PortalAnimation : MonoBehaviour
{

	[SerializeField] private SpriteRenderer m_image;
	[SerializeField] private Sprite[] m_sprites;

	void Start ()
	{
		StartCoroutine ("AnimatorLoop");
	}

	IEnumerator AnimatorLoop ()
	{
		int idx = 0;

		while (true) {			
			m_image.sprite = m_sprites [idx];
			idx++;

			if (idx == 7)
				idx = 3;
			
			yield return new WaitForSeconds (0.2f);
		}
	}
}
