using System.Collections;
using UnityEngine;

/// <summary>
/// One stage button of the stage list. It shows the stage's saved state, plays the open effect
/// once for a newly opened stage, and a tap on a stage that is not locked opens its info panel.
/// </summary>
public class Stage : MonoBehaviour
{
    [SerializeField]
    private int stageNum;

    [SerializeField]
    private StageSelectSceneManager manager;

    [SerializeField]
    private StageInfo stageInfo;

    [SerializeField]
    private GameObject lock_obj;

    [SerializeField]
    private GameObject clear_obj;

    [SerializeField]
    private GameObject openEffect_obj;

    private void Start()
    {
        if (UserData.GetStageState(stageNum) == StageState.NeedOpenEffect)
        {
            // Saved as Open at once, so the effect plays only on the first visit.
            UserData.ChangeStageState(stageNum, StageState.Open);
            StartCoroutine(OpenEffect());
        }
        else
        {
            ShowState(UserData.GetStageState(stageNum));
        }
    }

    private void ShowState(StageState state)
    {
        lock_obj.SetActive(state == StageState.Lock);
        clear_obj.SetActive(state == StageState.Clear);
    }

    private IEnumerator OpenEffect()
    {
        ShowState(StageState.Lock);
        openEffect_obj.SetActive(true);
        yield return new WaitForSeconds(1f);
        openEffect_obj.SetActive(false);
        ShowState(StageState.Open);
    }

    public void ClickStageButton()
    {
        if (!manager.IsCanClickButton() || UserData.GetStageState(stageNum) == StageState.Lock)
        {
            return;
        }

        stageInfo.gameObject.SetActive(true);
        manager.NotifyShowStageInfo(stageNum);
    }

    public bool IsOpenStageInfoPanel()
    {
        return stageInfo.gameObject.activeSelf;
    }

    public void CloseStageInfoPanel()
    {
        stageInfo.Close();
    }
}
