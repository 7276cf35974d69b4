/*
 * Animates a UI element when it is enabled and when Hide is called, using one of three serialized
 * modes: growing its scale, growing its height through sizeDelta, or sliding it down into place
 * and fading it out on hide. Awake records the resting scale, size or position that OnEnable and
 * Hide animate toward and away from, so those values are captured before any effect runs. All
 * coroutines advance on unscaled time, so they still play while Time.timeScale is zero. m_state
 * marks a running effect for callers that poll IsStateNone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Effect_EnableUI : MonoBehaviour {

	private enum EnableType {
		type_1,
		type_2,
		type_3
	}

	private enum State {
		none,
		effect
	}
	private State m_state;

	[SerializeField]
	private EnableType enableType;
	private RectTransform rectTransform;
	private Vector2 originVec;
	private Vector3 originScale;

	private CanvasGroup canvasGroup;

	[SerializeField]
	private bool b_playSound = true;

	private void Awake() {
		rectTransform = GetComponent<RectTransform>();
		originScale = rectTransform.localScale;
		// originVec means different things per mode: sizeDelta for type_2 and localPosition for
		// type_3, while type_1 needs only the scale.
		switch (enableType) {
			case EnableType.type_2:
				originVec = rectTransform.sizeDelta;
				break;
			case EnableType.type_3:
				originVec = rectTransform.localPosition;
				// type_3 fades through CanvasGroup.alpha on hide, so a CanvasGroup is added when
				// the object lacks one.
				canvasGroup = GetComponent<CanvasGroup>();
				if(canvasGroup == null) {
					canvasGroup = gameObject.AddComponent<CanvasGroup>();
				}
				break;
			default:
				break;
		}
	}

	private void OnEnable() {
		switch (enableType) {
			case EnableType.type_1:
				// Starts at half scale and grows to the resting scale taken in Awake.
				StartCoroutine(EnableEffect1(Vector3.one * 0.5f, originScale));
				break;
			case EnableType.type_2:
				StartCoroutine(EnableEffect2(new Vector2(originVec.x, 0), originVec, true));
				break;
			case EnableType.type_3:
				// A previous hide leaves alpha near 0, so it is restored before showing again.
				canvasGroup.alpha = 1;
				// Slides from 50 units above the stored position down to it, with z forced to 0.
				StartCoroutine(EnableEffect3(new Vector3(originVec.x, originVec.y + 50, 0), originVec, true));
				break;
			default:
				break;
		}

		if (b_playSound)
			AudioManager.instance.PlayEnableUISound();
	}

	private IEnumerator EnableEffect1(Vector3 fromScale, Vector3 toScale) {
		m_state = State.effect;
		float duration = 0.15f;
		float elapsedTime = 0;
		while (elapsedTime < duration) {
			elapsedTime += Time.unscaledDeltaTime;
			// elapsedTime overshoots duration on the last frame, but Lerp clamps t to 1, so the
			// final scale lands exactly on the target.
			rectTransform.localScale = Vector3.Lerp(fromScale, toScale, elapsedTime / duration);
			yield return null;
		}
		m_state = State.none;
	}

	private IEnumerator EnableEffect2(Vector2 fromSizeDelta, Vector2 toSizeDelta, bool b_show) {
		m_state = State.effect;
		float duration = b_show ? 0.15f : 0.075f;
		float elapsedTime = 0;
		while (elapsedTime < duration) {
			elapsedTime += Time.unscaledDeltaTime;
			rectTransform.sizeDelta = Vector3.Lerp(fromSizeDelta, toSizeDelta, elapsedTime / duration);
			yield return null;
		}
		m_state = State.none;
		// Hide passes b_show false, which halves the duration to 0.075 seconds and deactivates
		// this object at the end.
		if(!b_show)
			gameObject.SetActive(false);
	}

	private IEnumerator EnableEffect3(Vector3 from, Vector3 to, bool b_show) {
		m_state = State.effect;
		float duration = b_show ? 0.15f : 0.075f;
		float elapsedTime = 0;
		while (elapsedTime < duration) {
			elapsedTime += Time.unscaledDeltaTime;
			rectTransform.localPosition = Vector3.Lerp(from, to, elapsedTime / duration);
			if(!b_show)
				canvasGroup.alpha = 1-(elapsedTime / duration);
			yield return null;
		}
		m_state = State.none;
		if(!b_show)
			transform.parent.gameObject.SetActive(false);
	}

	public bool IsStateNone() {
		return m_state == State.none;
	}

	public void Hide() {
		switch (enableType) {
			case EnableType.type_2:
				StartCoroutine(EnableEffect2(originVec, new Vector2(originVec.x, 0), false));
				break;
			case EnableType.type_3:
				StartCoroutine(EnableEffect3(originVec, new Vector3(originVec.x, originVec.y + 50, 0), false));
				break;
			default:
				// type_1 has no hide animation, so it deactivates immediately.
				gameObject.SetActive(false);
				break;
		}
	}
}
