/*
 * Shows a brief growing marker where the screen was touched: Show moves it to the touch position
 * converted into the parent canvas's coordinates, restarts the scale-up effect, and the object
 * deactivates itself when the effect ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Effect_TouchPoint : MonoBehaviour {

	private bool b_onEffect = false;
	private Coroutine effectCoroutine;
	private Vector2 canvasSize;
	private void Awake() {
		// The parent size is read once, so later resizes are not picked up.
		canvasSize = transform.parent.GetComponent<RectTransform>().sizeDelta;
	}

	public void Show(Vector2 pos) {
		gameObject.SetActive(true);
		transform.localPosition = GetPosForScreenPos(pos);
		// A new touch during a running effect stops the old coroutine, so only one drives the
		// scale.
		if(b_onEffect && effectCoroutine != null)
			StopCoroutine(effectCoroutine);
		effectCoroutine = StartCoroutine(Effect());
	}

	private IEnumerator Effect() {
		b_onEffect = true;
		float duration = 0.2f;
		float elapsedTime = 0;
		while (elapsedTime < duration) {
			elapsedTime += Time.deltaTime;
			transform.localScale = Vector2.Lerp(Vector2.one * 0.5f, Vector2.one, elapsedTime / duration);
			yield return null;
		}
		b_onEffect = false;
		gameObject.SetActive(false);
	}

	private Vector2 GetPosForScreenPos(Vector2 touchPos) {
		// Normalizes to 0..1 of the screen, then recentres on the canvas middle: a touch at (540,
		// 960) on a 1080x1920 screen maps to (0, 0).
		Vector2 convertPos = new Vector2(touchPos.x / Screen.width, touchPos.y / Screen.height);
		touchPos.x = (convertPos.x - 0.5f) * canvasSize.x;
		touchPos.y = (convertPos.y - 0.5f) * canvasSize.y;
		return touchPos;
	}

}
