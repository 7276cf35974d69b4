/*
 * Shows a hint image that pages through reward sprites by horizontal swipe, but only after
 * Set_Unlock has run. Until then, Set_Select, Set_TouchDown and Set_TouchUp return without effect.
 * Set_TouchDown stores where the first touch began, and Set_TouchUp compares it with where that
 * touch ended. A swipe of 200 pixels or more plays a page sound and moves the index one step,
 * clamped to the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_HintView : MonoBehaviour
{
    public Image m_Image;
    /// <summary>
    /// Starts at 0, so unlocking shows the first reward sprite unless the index was already moved.
    /// </summary>
    int m_HintIndex;

    Vector3 m_touchBeganPoint;
    Vector3 m_touchEndPoint;

    public List<Sprite> m_RewardHintList = new List<Sprite>();
    public GameObject m_UnlockButton;
    bool m_isUnLock;

    private void OnDestroy()
    {
        m_Image = null;
        m_RewardHintList.Clear();
        m_RewardHintList = null;
        m_UnlockButton = null;
    }
    public void Set_Select()
    {
        // While locked, selecting leaves the unlock button and the current sprite as they are.
        if(m_isUnLock)
        {
            m_UnlockButton.SetActive(false);
            m_Image.sprite = m_RewardHintList[m_HintIndex];
        }
  

    }
    public void Set_TouchDown()
    {
        if (!m_isUnLock)
            return;
        
        if (Input.touchCount > 0)
        {
            Touch t = Input.GetTouch(0);
            switch (t.phase)
            {
                case TouchPhase.Began:
                    // detect Touch
                    m_touchBeganPoint = Input.GetTouch(0).position;                    
                    break;
            }
        }
    }
    public void Set_Unlock()
    {
        m_isUnLock = true;
        m_UnlockButton.SetActive(false);
        m_Image.sprite = m_RewardHintList[m_HintIndex];
    }

    public void Set_TouchUp()
    {
        if (!m_isUnLock)
            return;
        if (Input.touchCount > 0)
        {
            Touch t = Input.GetTouch(0);
            switch (t.phase)
            {
                case TouchPhase.Ended:
                    // detect Touch
                    m_touchEndPoint = Input.GetTouch(0).position;
                    // The distance counts vertical movement as well. From (600,500) to (350,520)
                    // it is about 250.8, which passes the threshold.
                    if (Vector3.Distance(m_touchBeganPoint, m_touchEndPoint) >= 200)
                    {                       
                        AudioManager.instance.Play_HintPage_Sound();
                        // A leftward swipe, where the start x is greater, moves to the next hint.
                        // Anything else, including a purely vertical swipe, moves back.
                        if (m_touchBeganPoint.x > m_touchEndPoint.x)
                        {
                            ++m_HintIndex;
                            // With three sprites at index 2, the increment gives 3, which is
                            // clamped back to 2, so the last page stays shown.
                            if (m_HintIndex >= m_RewardHintList.Count)
                                m_HintIndex = m_RewardHintList.Count - 1;
                            m_Image.sprite = m_RewardHintList[m_HintIndex];
                           

                        }
                        else
                        {
                            
                            --m_HintIndex;
                            if (m_HintIndex <= 0)
                                m_HintIndex = 0;
                            m_Image.sprite = m_RewardHintList[m_HintIndex];
                        }
                    }
                    break;
            }
        }
    }
}
