/// <summary>
/// Pause menu that sets GameController.pause while shown and clears it when hidden, and loads stage
/// select once the home prompt is confirmed.
/// </summary>
public class UI_Pause : UI_Setting
{
    protected override void OnEnable()
    {
        base.OnEnable();
        GameController.pause = true;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        GameController.pause = false;
    }

    public void ClickHomeButton()
    {
        uI_askPopup.Show(AskPopupType.home, ClickHomeYesButton, null);
    }

    private void ClickHomeYesButton()
    {
        LoadingSceneManager.LoadScene("StageSelectScene", true);
    }
}
