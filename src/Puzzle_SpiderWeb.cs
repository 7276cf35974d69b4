/*
 * Runs a timed spider puzzle. MoveSpider slides the spider toward x = -450 over 7.5 seconds and
 * then starts Solution. ClickSpider starts Solution early only when the solution item is in use or
 * the god hand was taken. The coroutine is started and stopped by its string name everywhere,
 * which StopCoroutine("MoveSpider") needs in order to stop it.
 */
using System.Collections;
using UnityEngine;

public class Puzzle_SpiderWeb : Puzzle 
{
    [SerializeField]
    RectTransform spider_rectTransform;
    [SerializeField]
    UI_AskPopup uI_askPopup;

    bool m_isUseGodHand = false;
    Vector3 m_startPos;

    /// <summary>
    /// Does not call the base OnEnable; only the god-hand flag is reset.
    /// </summary>
    protected override void OnEnable()
    {
        m_isUseGodHand = false;
    }

    void Start()
    {
        StartCoroutine("MoveSpider");
        // Read after the coroutine starts, but MoveSpider yields before its first move, so this is
        // still the starting position.
        m_startPos = spider_rectTransform.localPosition;
    }

    protected override bool CheckSolution()
    {
        if(!m_isUseGodHand) return Inventory.instance.IsUsingItem(solution);

        return true;
    }
     
    public void ClickSpider()
    {
        if(CheckSolution())
        {
            StopCoroutine("MoveSpider");
            StartCoroutine(Solution());
        }
    }

    /// <summary>
    /// Lerps from wherever the spider is now, over the full 7.5 seconds, so a restart after the
    /// popup is declined takes the whole time again; at 3.75 s it is halfway.
    /// </summary>
    IEnumerator MoveSpider()
    {                
        float duration = 7.5f;
        float elapsedTime = 0f;
        Vector3 from = spider_rectTransform.localPosition;

        while(elapsedTime < duration)
        {
            yield return null;

            elapsedTime += Time.deltaTime;
            spider_rectTransform.localPosition = Vector3.Lerp(from, new Vector3(-450, 0, 0), elapsedTime / duration);
        }

        StartCoroutine(Solution());
    }            

    /// <summary>
    /// Plays the god-hand animation and a message, then switches to the Dead state one second
    /// later.
    /// </summary>
    protected override void Fail()
    {
        GodHandAni.SetBool("GodHand", true);
        UIManager.instance.ShowSystemMessage(ObjDataBase.instance.GetMessage("SpiderWeb"));

        Invoke("Dead", 1f);
    }

    void Dead()
    {
        GameController.instance.ChangeGameState(GameState.Dead);
    }

    public void Use_GodHand()
    {
        StopCoroutine("MoveSpider");
        uI_askPopup.Show(AskPopupType.useGodHand, ClickUseGodHand_YesButton, ClickUseGodHand_NoButton);
    }

    void ClickUseGodHand_YesButton()
    {
        if(uI_askPopup.Get_UseItemCount(false))
        {
            m_isUseGodHand = true;
            inputValue = solution.ToString();
            ClickSpider();
        }  
    }

    void ClickUseGodHand_NoButton()
    {
        StopCoroutine("MoveSpider");
        StartCoroutine("MoveSpider");
    }

    public void ResetSpider()
    {
        spider_rectTransform.localPosition = m_startPos;
        StopCoroutine("MoveSpider");
        StartCoroutine("MoveSpider");
    }   
}
