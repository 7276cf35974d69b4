/*
 * Stage info popup. In Awake it shows the play sprite on the entrance label when the stage is
 * cleared or when the stored ticket flag reads "True". Each time it is enabled, it waits for the
 * show effect to finish, then pulses the label's alpha until Close clears the flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageInfo : UI
{
    private bool b_showingEffect;

    [SerializeField]
    private int stageNum;

    [SerializeField]
    private Sprite play_Img; 

    private GameObject entrance_img_obj;
    private Image entranceText_img;

    private void Awake()
    {
        effect_enableUI = GetComponent<Effect_EnableUI>();

        entrance_img_obj = transform.GetChild(0).gameObject;
        entranceText_img = entrance_img_obj.transform.GetChild(0).GetComponent<Image>();

        var temp = UserData.GetStageState(stageNum);

        var str = PlayerPrefs.GetString("UseStage_" + stageNum + "_Ticket");
        bool b = false;
        // Stage 3, for example, reads UseStage_3_Ticket; only the exact string "True" counts as a
        // used ticket.
        if (str != null && str.Equals("True"))
        {
            b = true;
        }

        if (b || temp == StageState.Clear)
        {
            entranceText_img.sprite = play_Img;
        }
    }

    protected override void OnEnable()
    {
        StartCoroutine(TextEffect());
    }

    public override void Close()
    {
        if (!IsCanClose())
        {
            return;
        }

        // Clearing the flag ends TextEffect's loop on its next frame, which then hides the
        // entrance image.
        b_showingEffect = false;
        effect_enableUI.Hide();
    }

    private IEnumerator TextEffect()
    {
        b_showingEffect = true;

        // The entrance image stays hidden until the enable effect reports no state, so the pulse
        // never overlaps the show animation.
        while(!effect_enableUI.IsStateNone())
        {
            yield return null;
        }

        entrance_img_obj.SetActive(true);

        while(b_showingEffect)
        {
            // PingPong(Time.time, 0.5) times 2 runs from 0 to 1 and back each second, so alpha
            // swings between 0.3 and 1.
            entranceText_img.color = Color.Lerp( new Color( 1, 1, 1, 0.3f ), Color.white, Mathf.PingPong(Time.time, 0.5f) * 2 );
            yield return null;
        }

        entrance_img_obj.SetActive( false );
    }
}
