/*
 * Shows one of four hint variants for the trash-box puzzle. The serialized hint type chooses the
 * background sprite and which sprite list to use. Each of the first four solution digits then
 * picks the sprite for one hint image. The same component serves all four variants; only the
 * inspector settings differ.
 */
using UnityEngine;
using UnityEngine.UI;

public class Observe_Stage13Hint : MonoBehaviour
{
    /// <summary>
    /// The enum order matches the background indices 0 to 3 that each case in Start uses.
    /// </summary>
    private enum HintType
    {
        Memo,
        Pda,
        Plate,
        Cup
    };

    [SerializeField]
    private HintType            m_HintType;
    [SerializeField]
    private Image               m_BG;
    [SerializeField]
    private Image[]             m_Hint;

    [SerializeField]
    private Sprite[]            m_SpriteBGList;

    /// <summary>
    /// Each digit list is indexed by digit minus one, so it needs a sprite for every digit the
    /// solution can hold, counting from 1.
    /// </summary>
    [SerializeField]
    private Sprite[]            m_MemoSpriteList;
    [SerializeField]
    private Sprite[]            m_PdaSpriteList;
    [SerializeField]
    private Sprite[]            m_PlateSpriteList;
    [SerializeField]
    private Sprite[]            m_CupSpriteList;

    private void Start()
    {
        // Only the first four characters are read, and each must be a decimal digit for int.Parse
        // to succeed.
        string solution = PuzzleDataBase.instance.GetSolution("TrashBox");

        switch(m_HintType)
        {
            case HintType.Memo :
                m_BG.sprite = m_SpriteBGList[0];
                // Digits are 1-based here: a solution that starts with '4' shows element 3 of the
                // memo list on the first hint image.
                m_Hint[0].sprite = m_MemoSpriteList[int.Parse(solution[0].ToString()) - 1];
                m_Hint[1].sprite = m_MemoSpriteList[int.Parse(solution[1].ToString()) - 1];
                m_Hint[2].sprite = m_MemoSpriteList[int.Parse(solution[2].ToString()) - 1];
                m_Hint[3].sprite = m_MemoSpriteList[int.Parse(solution[3].ToString()) - 1];
                break;
            case HintType.Pda:
                m_BG.sprite = m_SpriteBGList[1];
                m_Hint[0].sprite = m_PdaSpriteList[int.Parse(solution[0].ToString()) - 1];
                m_Hint[1].sprite = m_PdaSpriteList[int.Parse(solution[1].ToString()) - 1];
                m_Hint[2].sprite = m_PdaSpriteList[int.Parse(solution[2].ToString()) - 1];
                m_Hint[3].sprite = m_PdaSpriteList[int.Parse(solution[3].ToString()) - 1];
                break;
            case HintType.Plate:
                m_BG.sprite = m_SpriteBGList[2];
                m_Hint[0].sprite = m_PlateSpriteList[int.Parse(solution[0].ToString()) - 1];
                m_Hint[1].sprite = m_PlateSpriteList[int.Parse(solution[1].ToString()) - 1];
                m_Hint[2].sprite = m_PlateSpriteList[int.Parse(solution[2].ToString()) - 1];
                m_Hint[3].sprite = m_PlateSpriteList[int.Parse(solution[3].ToString()) - 1];
                break;
            case HintType.Cup:
                m_BG.sprite = m_SpriteBGList[3];
                m_Hint[0].sprite = m_CupSpriteList[int.Parse(solution[0].ToString()) - 1];
                m_Hint[1].sprite = m_CupSpriteList[int.Parse(solution[1].ToString()) - 1];
                m_Hint[2].sprite = m_CupSpriteList[int.Parse(solution[2].ToString()) - 1];
                m_Hint[3].sprite = m_CupSpriteList[int.Parse(solution[3].ToString()) - 1];
                break;
        }
    }
}
