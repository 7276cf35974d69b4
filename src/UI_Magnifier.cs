using UnityEngine;

/// <summary>
/// The hint panel: a tab button and a hint view per hint. A locked hint is unlocked through the
/// useHint ask popup, which spends one hint item.
/// </summary>
public class UI_Magnifier : UI
{
    public static UI_Magnifier Shared;

    [SerializeField]
    private UI_HintButton[] hint_buttons;

    [SerializeField]
    private UI_HintView[] hint_views;

    [SerializeField]
    private UI_AskPopup uI_askPopup;

    private int m_SelectIndex;

    private void Awake()
    {
        Shared = this;

        for (int i = 0; i < hint_buttons.Length; i++)
        {
            hint_buttons[i].Set_Index(i);
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        Select_Hint(m_SelectIndex);
    }

    /// <summary>
    /// Switches the tab selected before back to its unselected sprite.
    /// </summary>
    public void PrevButtonOff()
    {
        hint_buttons[m_SelectIndex].Set_Button_UnSelect();
    }

    /// <summary>
    /// Shows only the hint view of this index.
    /// </summary>
    public void Select_Hint(int index)
    {
        m_SelectIndex = index;

        for (int i = 0; i < hint_views.Length; i++)
        {
            hint_views[i].gameObject.SetActive(i == index);
        }
        hint_views[index].Set_Select();
    }

    public void ClickUnlockButton()
    {
        uI_askPopup.Show(AskPopupType.useHint, ClickUnlock_YesButton);
    }

    /// <summary>
    /// The popup's first button spends the hint item after this handler, so it is only checked
    /// here.
    /// </summary>
    private void ClickUnlock_YesButton()
    {
        if (uI_askPopup.Get_UseItemCount(false))
        {
            hint_views[m_SelectIndex].Set_Unlock();
        }
    }
}
