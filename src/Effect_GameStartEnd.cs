/*
 * Plays the stage start, clear or game-over sequence chosen by the serialized type each time the
 * object is enabled, after hiding the button panel and the system message. The start sequence
 * slides the text to the centre, then either opens the story dialog for stages up to 10 or
 * switches the game to Play. The clear sequence fades the text in, spins a light for four seconds
 * and returns to stage select. The game-over sequence steps through sprites, shakes the text, then
 * either offers a shield through the ask popup or exits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Effect_GameStartEnd : MonoBehaviour {

	private enum Type {
		gameStart,
		gameClear,
		gameOver
	}

	private enum MoveType {
		horizontal,
		vertical
	}

	[SerializeField]
	private Type type;

	[SerializeField]
	private Image text_image;

	[Header("Game Clear")]
	[SerializeField]
	private Image light_image;
	[Header("Game Over")]
	[SerializeField]
	private Sprite[] gameOver_sprites;

	[SerializeField]
	private UI_AskPopup uI_askPopup;

	private void OnEnable() {
		UIManager.instance.ActiveButtonPanel(false);
		UIManager.instance.CloseSystemMessage();
		switch (type) {
			case Type.gameStart:
				AudioManager.instance.Play_StartSound();
				StartCoroutine(Effect_GameStart());
				break;
			case Type.gameClear:
				if(UserData.onBgm)
					AudioManager.instance.OnBgm(false);
				AudioManager.instance.Play_StageClearSound();
				StartCoroutine(Effect_gameClear());
				break;
			case Type.gameOver:
				AudioManager.instance.Play_GameOverSound();
				StopCoroutine(Effect_gameOver());
				StartCoroutine(Effect_gameOver());
				break;
		}
	}

	private IEnumerator Effect_GameStart() {
		float elapsedTime = 0;
		float duration = 0.25f;
		Vector3 fromPos = text_image.transform.localPosition;
		while (elapsedTime < duration) {
			// Yields first, so movement starts on the next frame; scaled deltaTime is used, so
			// this stalls while the game is paused.
			yield return null;
			elapsedTime += Time.deltaTime;
			text_image.transform.localPosition = Vector3.Lerp(fromPos, Vector3.zero, elapsedTime / duration);
		}
		yield return new WaitForSeconds(0.5f);
		// The stage number comes from the scene name: "Stage_03" becomes 3 and opens the dialog,
		// "Stage_11" becomes 11 and goes straight to Play; int.Parse throws if the remainder is
		// not a number.
		if(int.Parse(LoadingSceneManager.GetCurrentSceneName().Replace("Stage_", string.Empty)) <= 10) {
			UIManager.instance.ShowStoryPanel("Dialog");
		}
		else {
			GameController.instance.ChangeGameState(GameState.Play);
		}
		gameObject.SetActive(false);
	}


	private void Exit() {
		LoadingSceneManager.b_needShowInterstitialAd = true;
		LoadingSceneManager.LoadScene("StageSelectScene", true);
	}

	private IEnumerator Effect_gameClear() {
		float elapsedTime = 0;
		float duration = 0.5f;
		while (elapsedTime < duration) {
			yield return null;
			elapsedTime += Time.deltaTime;
			text_image.color = Color.Lerp(new Color(1, 1, 1, 0.2f), new Color(1, 1, 1, 0.8f), elapsedTime / duration);
		}
		// Not yielded, so the light spins during the four-second wait that follows.
		StartCoroutine(RotateLight(4f));
		yield return new WaitForSeconds(4f);
		if (UserData.onBgm)
			AudioManager.instance.OnBgm(true);
		Exit();
	}

	private IEnumerator RotateLight(float duration) {
		light_image.gameObject.SetActive(true);
		float elapsedTime = 0;
		while (elapsedTime < duration) {
			elapsedTime += Time.deltaTime;
			// Rotates a fixed 15 degrees per frame, so spin speed depends on frame rate; alpha
			// oscillates between 0.5 and 1.
			light_image.transform.Rotate(0, 0, -15f);
			light_image.color = new Color(1, 1, 1, 0.5f + Mathf.PingPong(Time.time, 0.5f));
			yield return null;
		}
	}

	private IEnumerator Effect_gameOver() {
		for (int idx = 0; idx < gameOver_sprites.Length; idx++) {
			text_image.sprite = gameOver_sprites[idx];
			yield return new WaitForSeconds(0.1f);
		}

		yield return StartCoroutine(MoveLerpText(MoveType.horizontal, 0.8f));

		yield return new WaitForSeconds(0.7f);

		// When _isDeadCheck is false, this panel hides itself and the shield popup decides between
		// continuing and exiting; otherwise it exits at once.
		if (!UIManager.instance._isDeadCheck) {
			gameObject.SetActive(false);
			uI_askPopup.Show(AskPopupType.useShield, ClickUseShield_YesButton, ClickUseShield_NoButton);
		}
		else
			Exit();
	}

	private void ClickUseShield_YesButton() {
		// Nothing happens unless Get_UseItemCount(false) returns true; some stages then reset
		// their hazard by messaging a named scene object before play resumes, and other stages
		// just resume.
		if (uI_askPopup.Get_UseItemCount(false)) {
			switch (LoadingSceneManager.GetCurrentSceneName()) {
				case "Stage_02":
					if(GameObject.Find("Panel_puzzleTimeBomb") != null) {
						GameObject.Find("Panel_puzzleTimeBomb").SendMessage("ResetTimeBomb");
					}
					break;
				case "Stage_06":
					if (GameObject.Find("DynamiteLight") != null) {
						GameObject.Find("DynamiteLight").SendMessage("UseGodHand");
					}
					break;
				case "Stage_07":
					if (GameObject.Find("Panel_puzzleSpiderWeb") != null) {
						GameObject.Find("Panel_puzzleSpiderWeb").SendMessage("ResetSpider");
					}
					break;
			}
			GameController.instance.ChangeGameState(GameState.Play);
		}
	}

	private void ClickUseShield_NoButton() {
		Exit();
	}

	private IEnumerator MoveLerpText(MoveType moveType, float duration) {
		int point = 1;
		float term = 0.1f;
		float elapsedTime = 0;
		while (elapsedTime < duration) {
			point++;
			if(moveType == MoveType.horizontal) {
				// point starts at 2, and PingPong(point, 2) on whole numbers gives 2, 1, 0, 1,
				// ..., so x cycles -15, 0, 15, 0 to shake the text.
				text_image.rectTransform.localPosition = new Vector3(-15f * (Mathf.PingPong(point, 2) - 1), 0, 0);
			}
			else {
				text_image.rectTransform.localPosition = new Vector3(0, -15f * (Mathf.PingPong(point, 2) - 1), 0);
			}
			// Time advances by the fixed step, not measured time, so 0.8 seconds yields about
			// eight positions.
			elapsedTime += term;
			
			yield return new WaitForSeconds(term);
		}
	}


}
