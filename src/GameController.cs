/*
 * Drives a stage's game state and room navigation. Awake sets the singleton and enters Init, which
 * loads the databases and inventory; Start then enters Start, which shows the start effect, and
 * other components later switch to Story, Play, Clear or Dead. curRoom counts rooms and changes
 * before the fade-covered camera move. The static pause property maps directly onto
 * Time.timeScale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour {

	private static GameController _instance = null;
	public static GameController instance {
		get {
			if(_instance == null) {
				// Falls back to a scene search when accessed before this object's Awake has run.
				_instance = FindObjectOfType<GameController>();
			}
			return _instance;
		}
	}

	private GameState m_gameState;
	
	[SerializeField]
	private CameraController cameraController;

	private int curRoom = 1;

	private void Awake() {
		_instance = this;
		// Init runs in Awake, so data is loaded before any component's Start in the scene.
		ChangeGameState(GameState.Init);
	}

	private void Start() {
		ChangeGameState(GameState.Start);
	}

	public int GetCurRoom() {
		return curRoom;
	}

	private List<vv_Handler> eventHandler_list = new List<vv_Handler>();

	public static bool pause {
		get {
			// Any time scale other than exactly 0 counts as unpaused, and unpausing always sets 1
			// rather than an earlier value.
			return Time.timeScale == 0;
		}
		
		set {
			if (value == true) {
				Time.timeScale = 0;
			}
			else {
				Time.timeScale = 1;
			}
		}
	}

	public bool IsGameState(GameState state) {
		return m_gameState == state;
	}

	public void ChangeGameState(GameState state) {
		// The state is stored before the switch, so code called from the branches sees the new
		// state through IsGameState.
		m_gameState = state;
		switch (state) {
			case GameState.Init:
				UserData.ClearHandler();
				QuestManager.notify_handler = null;
				PuzzleDataBase.instance.LoadData();
				ObjDataBase.instance.LoadData();
				ItemDataBase.instance.LoadData();
				Inventory.instance.Init();
				break;
			case GameState.Start:
				UIManager.instance.ShowStartEffect();
				break;
			case GameState.Story:
				UIManager.instance.ActiveButtonPanel(false);
				break;
			case GameState.Play:
				cameraController.OnControl();
				UIManager.instance.ActiveButtonPanel(true);
				break;
			case GameState.Clear:
				Clear();
				break;
			case GameState.Dead:
				Dead();
				break;
			default:
				break;
		}
	}

	public void MovePreviousRoom(int moveRoomCount, vv_Handler handler = null) {
		// curRoom changes immediately, while the camera moves only after the first 0.7 second wait
		// in MoveRoom.
		curRoom = curRoom - moveRoomCount;
		StartCoroutine(MoveRoom(handler));
	}
	public void MoveNextRoom(int moveRoomCount, vv_Handler handler = null) {
		curRoom = curRoom + moveRoomCount;
		StartCoroutine(MoveRoom(handler));
	}

	private IEnumerator MoveRoom(vv_Handler handler) {
		UIManager.instance.ActiveButtonPanel(false);
		// Waits 0.7 seconds before moving the camera and 0.7 more before the buttons and the
		// handler return.
		UIManager.instance.ShowCrossFadeEffect(Color.black, 0.7f, 0.7f);
		yield return new WaitForSeconds(0.7f);
		cameraController.MoveToRoom();
		yield return new WaitForSeconds(0.7f);
		UIManager.instance.ActiveButtonPanel(true);
		if(handler != null)
			handler.Invoke();
	}

	private void Clear() {
		int stageNum = int.Parse(LoadingSceneManager.GetCurrentSceneName().Replace("Stage_", string.Empty));
		// Stage state, quest progress and the achievement change only on the first clear, while
		// the stage is still Open.
		if(UserData.GetStageState(stageNum) == StageState.Open) {
			UserData.ChangeStageState(stageNum, StageState.Clear);
			QuestManager.instance.ProgressQuest((QuestInfo.QuestType)stageNum);
			GPGSManager.UnlockAchievementStageClear(stageNum);
		}
		//다음 스테이지 오픈
		if(stageNum <= 8) {
			// The next stage is flagged for its opening effect only while still Lock, so clearing
			// a stage again does not repeat it.
			if(UserData.GetStageState(stageNum + 1) == StageState.Lock) {
				UserData.ChangeStageState(stageNum + 1, StageState.NeedOpenEffect);
			}
		} else if (stageNum == 9) {
			if (UserData.GetStageState(stageNum + 1) == StageState.Lock) {
				//네오디움 자석 아이템을 가졌다면
				if (Inventory.instance.IsExistItem("Item_neodymiumMagnet")) {
					UserData.ChangeStageState(stageNum + 1, StageState.NeedOpenEffect);
				}
			}
		} else if (stageNum == 10) {
			if (UserData.GetStageState(stageNum + 1) == StageState.Lock) {
				//네오디움 자석 아이템을 가지지 않았다면
				if (!Inventory.instance.IsExistItem("Item_neodymiumMagnet")) {
					// Together with the check above, stage 9 opens stage 10 only with the magnet,
					// and stage 10 opens stage 11 only without it.
					UserData.ChangeStageState(stageNum + 1, StageState.NeedOpenEffect);
				}
			}
		} else if (stageNum == 11) {
			if (UserData.GetStageState(stageNum + 1) == StageState.Lock) {
				UserData.ChangeStageState(12, StageState.NeedOpenEffect);
			}
		} else if (stageNum == 12) {
			if (UserData.GetStageState(stageNum + 1) == StageState.Lock) {
				UserData.ChangeStageState(13, StageState.NeedOpenEffect);
			}
		}
		UIManager.instance.ShowClearPanel();
	}

	private void Dead() {
		UIManager.instance.ShowDeadPanel();
	}
}
