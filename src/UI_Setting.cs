/*
 * Toggles the player's music and effect settings in UserData and swaps each button's sprite to
 * match. Showing or hiding the panel shows or hides the ad banner.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Setting : UI
{
    [Header("Bgm:")]
    [SerializeField]
    private Image bgm_button_image;
    [SerializeField]
    private Sprite bgm_on_sprite;
    [SerializeField]
    private Sprite bgm_off_sprite;

    [Header("Effect:")]
    [SerializeField]
    private Image effect_button_image;
    [SerializeField]
    private Sprite effect_on_sprite;
    [SerializeField]
    private Sprite effect_off_sprite;

    [SerializeField]
    protected UI_AskPopup uI_askPopup;

    private void Start()
    {
        // Start only sets the off sprites, so both buttons must begin with their on sprites for
        // settings that are on.
        if (!UserData.onBgm) { bgm_button_image.sprite = bgm_off_sprite; }
        if (!UserData.onEffect) { effect_button_image.sprite = effect_off_sprite; }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        
        AdsManager.instance.ShowBanner();
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        AdsManager.instance.HideBanner();
    }

    public void ClickBgmButton()
    {
        // Only the stored flag and the sprite change here; no audio call is made in this method.
        UserData.onBgm = !UserData.onBgm;
        bgm_button_image.sprite = (UserData.onBgm ? bgm_on_sprite : bgm_off_sprite);
    }

    public void ClickEffectButton()
    {
        UserData.onEffect = !UserData.onEffect;
        effect_button_image.sprite = (UserData.onEffect ? effect_on_sprite : effect_off_sprite);
    }
}
