/*
 * Base class for puzzle panels. Connect ties the panel to its Obj_Puzzle and loads the solution by
 * that object's name; Show opens it in Play state. The Solution coroutine judges inputValue: a
 * match shows the success sprite, notifies the owner and closes after 1.25 seconds, and a miss
 * clears the input, waits 0.75 seconds, sets the hand animation and returns to Play.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public abstract class Puzzle : UI
{
	protected enum PuzzleState
	{
		None,
		Play,
		Effect,
		Success
	}

	protected PuzzleState m_puzzleState = PuzzleState.None;
	protected string inputValue;
	protected string solution;

	[SerializeField] protected Image result_image;
	[SerializeField] protected Sprite success_sprite;
	[SerializeField] protected Animator GodHandAni;

	public override void Close ()
	{
		// Closing is blocked during Effect, which keeps the panel open through the failure wait;
		// the delayed Close after success runs in Success state.
		if (IsCanClose () && m_puzzleState != PuzzleState.Effect) {
			ChangePuzzleState (PuzzleState.None);
			gameObject.SetActive (false);
		}
	}

	private Obj_Puzzle connectedObj_puzzle;

	public void Connect (Obj_Puzzle obj_puzzle)
	{
		connectedObj_puzzle = obj_puzzle;
		solution = PuzzleDataBase.instance.GetSolution (connectedObj_puzzle.name);
	}

	protected void ChangePuzzleState (PuzzleState puzzleState)
	{
		m_puzzleState = puzzleState;
	}

	protected bool IsPlayState ()
	{
		return m_puzzleState == PuzzleState.Play;
	}

	public void Show ()
	{
		gameObject.SetActive (true);
		ChangePuzzleState (PuzzleState.Play);
	}

	protected virtual bool CheckSolution ()
	{
		return solution.Equals (inputValue.ToString ());
	}

	protected virtual string GetSolutionString ()
	{
		return solution;
	}

	protected virtual void Success ()
	{
		AudioManager.instance.Play_Puzzle_Clear_Sound ();
		ChangePuzzleState (PuzzleState.Success);
		result_image.gameObject.SetActive (true);
		connectedObj_puzzle.SuccessPuzzle ();
		Invoke ("Close", 1.25f);
	}

	protected virtual void Fail ()
	{
		inputValue = string.Empty;
	}

	protected virtual IEnumerator Solution ()
	{			
		ChangePuzzleState (PuzzleState.Effect);
		result_image.gameObject.SetActive (true);

		if (CheckSolution ()) {
			result_image.sprite = success_sprite;	
			Success ();
		} else {			
			Fail ();
			yield return new WaitForSeconds (0.75f);
			GodHandAni.SetBool ("GodHand", true);
			result_image.gameObject.SetActive (false);
			ChangePuzzleState (PuzzleState.Play);
		}
	}
}
