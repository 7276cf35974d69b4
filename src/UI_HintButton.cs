/*
 * Swaps a hint button between two sprites. Selecting it plays a sound, calls the magnifier with
 * the stored index and shows the selected look; unselecting shows the plain look.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_HintButton : MonoBehaviour
{
    public Image m_Image;
    int m_Index;
    public List<Sprite> m_Button_On_OffList = new List<Sprite>();

    private void OnDestroy() 
    {
        m_Image = null;
        m_Button_On_OffList.Clear();
        m_Button_On_OffList = null;
    }

    public void Set_Index(int _index)
    {
        m_Index = _index;
    }
    public void Set_Button_Select()
    {
        AudioManager.instance.Play_Inven_ButtonSound();
        UI_Magnifier.Shared.PrevButtonOff();
        UI_Magnifier.Shared.Select_Hint(m_Index);
        // The list needs at least two entries: element 1 is the selected look and element 0 the
        // unselected one.
        m_Image.sprite = m_Button_On_OffList[1];

    }
    public void Set_Button_UnSelect()
    {
        m_Image.sprite = m_Button_On_OffList[0];
       
    }
}
