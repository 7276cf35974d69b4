/*
 * Acts as the scene-wide entry point that other scripts reach through UIManager.instance to drive
 * UI pieces assigned in the Inspector. Each public method forwards to one component or toggles one
 * panel: stories go to StoryManager, effects to the touch-point, acquired-item and cross-fade
 * components, text to SystemMessage, and game-state screens to the start, clear and dead panels.
 * The instance is set in Awake and otherwise found lazily with FindObjectOfType, so calls made
 * before Awake still reach a UIManager present in the loaded scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    private static UIManager _instance = null;

    [SerializeField]
    private GameObject[] button_objs = default;

    [SerializeField]
    private StoryManager storyManager = default;

    [SerializeField]
    private GameObject pause_panel = default;

    [SerializeField]
    private Effect_TouchPoint effect_touchPoint = default;

    [SerializeField]
    private UI_AcquireItem ui_acquireItem = default;

    [SerializeField]
    private SystemMessage systemMessage = default;

    [SerializeField]
    private Effect_CrossFade effectCrossFade = default;

    [SerializeField]
    private GameObject start_panel = default;

    [SerializeField]
    private GameObject clear_panel = default;

    [SerializeField]
    private GameObject dead_panel = default;

    [HideInInspector]
    public bool _isDeadCheck = default;

    public static UIManager instance{
        get{
            // Falls back to a scene search when Awake has not run yet; if no active UIManager
            // exists this returns null.
            if(_instance == null){
                _instance = FindObjectOfType<UIManager>();
            }       
            return _instance;
        }
    }

    private void Awake() 
    {
        // Overwrites any earlier reference, so with several UIManagers the last one to wake is the
        // one used.
        _instance = this;
    }

    #region UI_액션함수

    #region 버튼터치

    public void ClickPauseButton()
    {
        pause_panel.SetActive(true);
    }

    #endregion

    #endregion

    #region 스토리 출력 함수

    public void ShowStoryPanel(string tag)
    {
        storyManager.Show(tag);
    }

    public void ShowStoryPanelForItem(string tag)
    {
        storyManager.ShowForItem(tag);
    }
    #endregion

    #region 하단 버튼 출력 여부
    public void ActivePauseButton(bool b_active)
    {
        // Index 1 of button_objs is treated as the pause button, so the array needs at least two
        // entries.
        button_objs[1].SetActive(b_active);
    }
    public void ActiveButtonPanel(bool b_active)
    {
        // Toggles every entry, including the pause button at index 1.
        for(int i = 0; i < button_objs.Length; ++i)
        {
            button_objs[i].SetActive(b_active);
        }
    }
    #endregion

    #region 효과 출력
    public void ShowTouchPoint(Vector2 pos)
    {
        effect_touchPoint.Show(pos);
    }

    public void RegistAcquireItemBuffer(string itemName)
    {
        ui_acquireItem.RegistItemSprite(itemName);
    }

    public void ShowCrossFadeEffect(Color color, float fadeOutTime, float fadeInTime)
    {
        effectCrossFade.ShowCrossFade(color, fadeOutTime, fadeInTime) ;
    }
    #endregion    

    #region 시스템 메세지
    public void ShowDefaultMessage()
    {
        // The default text comes from ObjDataBase.instance, which must exist when this is called.
        systemMessage.Show(ObjDataBase.instance.GetDefaultMessage());
    }
    public void ShowSystemMessage(string text)
    {
        systemMessage.Show(text);
    }

    public void CloseSystemMessage()
    {
        // Close runs only for a visible message, so calling this with nothing shown does nothing.
        if(systemMessage.gameObject.activeInHierarchy)
        {
            systemMessage.Close();
        }
    }
    #endregion
    
    #region 게임 상태별 화면

    public void ShowStartEffect()
    {
        start_panel.SetActive(true);
    }

    public void ShowClearPanel()
    {
        clear_panel.SetActive(true);
    }

    public void ShowDeadPanel()
    {
        dead_panel.SetActive(true);
    }
	#endregion
}
