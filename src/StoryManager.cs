/*
 * Plays a story dialogue. Show queues every story line whose tag matches, and a coroutine displays
 * the queued lines one at a time. Each line is typed out character by character with one speaker
 * portrait shown. The game state is Story until the queue empties, then returns to Play. A single
 * click flag set by ClickPanel does two jobs: during typing it completes the line at once, and
 * after typing it moves on to the next line.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StoryManager : MonoBehaviour
{
    #region list

    /// <summary>
    /// Holds every story line, loaded once in Awake. textBuffer_list holds the lines still to be
    /// shown, in order.
    /// </summary>
    private List<StoryData> storyData_list = new List<StoryData>();
    private List<StoryData> textBuffer_list = new List<StoryData>();

    #endregion

    #region text

    /// <summary>
    /// ClickPanel sets this flag and whichever coroutine reads it clears it, so one click acts only
    /// once.
    /// </summary>
    private bool b_isClick = false;

    [SerializeField]
    private GameObject speaker_name_panel;

    private Text speaker_name_text;

    [SerializeField]
    private Text speaker_data_text;

    [SerializeField]
    private Image item_image;

    [SerializeField]
    private AudioClip click_audioClip;

    [SerializeField]
    private GameObject m_Character_Jassica;

    [SerializeField]
    private GameObject m_Character_Stew;

    [SerializeField]
    private GameObject m_Character_Drum;

    #endregion

    #region MonoBehaviour

    private void Awake()
    {
        // The name label is found under the panel, so the panel needs a Text child.
        speaker_name_text = speaker_name_panel.GetComponentInChildren<Text>();
        storyData_list = XmlManager.instance.LoadStoryDatas();
    }

    private void OnEnable()
    {
        // 현재 열려져 있는 시스템 메시지는 닫음
        UIManager.instance.CloseSystemMessage();
    }
    private void OnDisable()
    {
        speaker_name_panel.SetActive(false);
        // Resets the view so the next dialogue does not briefly show the previous line or item.
        speaker_data_text.text = string.Empty;
        item_image.gameObject.SetActive(false);
    }

    #endregion

    #region function

    public void Show(string tag)
    {
        gameObject.SetActive(true);
        // Lines keep their order from the story data, and the tag must match exactly.
        for (int i = 0; i < storyData_list.Count; i++)
        {
            if (storyData_list[i].tag.Equals(tag))
            {
                textBuffer_list.Add(storyData_list[i]);
            }
        }
        StartCoroutine(TextBuffer());
    }

    public void ShowForItem(string tag)
    {
        item_image.gameObject.SetActive(true);
        item_image.sprite = ItemDataBase.instance.GetItemSprite(tag);


        // Any tag that contains Item_pendent plays the single Item_pendent story, while the sprite
        // above still comes from the full tag.
        if (tag.Contains("Item_pendent"))
            Show("Item_pendent");
        else
            Show(tag);
    }

    public void ClickPanel()
    {
        b_isClick = true;
    }

    #endregion

    #region corountine Method

    IEnumerator TextBuffer()
    {
        GameController.instance.ChangeGameState(GameState.Story);
        while (textBuffer_list.Count != 0)
        {
            m_Character_Jassica.SetActive(false);
            m_Character_Stew.SetActive(false);
            m_Character_Drum.SetActive(false);

            // A line with an empty name hides the name panel, and the else branch below then shows
            // m_Character_Drum.
            if (textBuffer_list[0].name.Equals(string.Empty))
            {
                speaker_name_panel.SetActive(false);
            }
            else
            {
                speaker_name_panel.SetActive(true);
                speaker_name_text.text = textBuffer_list[0].name;
            }

            if (speaker_name_panel.activeSelf == true)
            {
                // Each portrait matches either the Korean or the English form of its speaker's
                // name; any other name shows no portrait.
                if (speaker_name_text.text.Equals("스튜") || speaker_name_text.text.Equals("Stew"))
                {
                    m_Character_Stew.SetActive(true);
                }
                else if (speaker_name_text.text.Equals("제시카") || speaker_name_text.text.Equals("Jessica"))
                {
                    m_Character_Jassica.SetActive(true);                    
                }     
                else if (speaker_name_text.text.Equals("드럼") || speaker_name_text.text.Equals("Drum"))
                {
                    m_Character_Drum.SetActive(true);
                }

            }
            else
            {
                m_Character_Drum.SetActive(true);
            }
                
                // The line is typed out (or completed by a click) before Wait starts. It is
                // removed only after the next click, so the first entry in the list is the line on
                // screen.
                yield return StartCoroutine(TextEffect(textBuffer_list[0]));             
                yield return Wait();
                textBuffer_list.RemoveAt(0);
        
        }
        // The game state returns to Play before the object is hidden, and hiding it also runs the
        // reset in OnDisable.
        GameController.instance.ChangeGameState(GameState.Play);
        gameObject.SetActive(false);
        m_Character_Jassica.SetActive(false);
        m_Character_Stew.SetActive(false);
        m_Character_Drum.SetActive(false);
    }

    IEnumerator TextEffect(StoryData storyLine)
    {
        int curTextLength = 0;
        var textDelay = new WaitForSeconds(0.05f);
        // Example: a 3-character line grows over three steps 0.05 s apart. A click completes it
        // early and consumes the flag, so a second click is needed to advance.
        while (curTextLength < storyLine.data.Length)
        {
            if (b_isClick == true)
            {
                b_isClick = false;
                speaker_data_text.text = storyLine.data;
                yield break;
            }
            speaker_data_text.text = storyLine.data.Substring(0, curTextLength + 1);
            curTextLength++;
            yield return textDelay;
        }
    }

    /// <summary>
    /// Polls once per frame until a click arrives, then clears the flag.
    /// </summary>
    IEnumerator Wait()
    {
        while (b_isClick == false)
        {
            yield return null;
        }
        b_isClick = false;
    }

    #endregion
}
