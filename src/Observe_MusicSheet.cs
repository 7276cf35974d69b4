/*
 * Places five note markers from the first five digits of the piano puzzle's solution. Each marker
 * has a fixed x, and y rises 11 units per digit from -52, so digit 0 sits at -52 and digit 3 sits
 * at -19.
 */
using UnityEngine;

public class Observe_MusicSheet : MonoBehaviour
{
    [SerializeField]
    private RectTransform[]          m_RectTransform;

    private void Start()
    {
        string solution = PuzzleDataBase.instance.GetSolution("PianoPuzzle");

        m_RectTransform[0].localPosition = new Vector3(-90, -52 + (11 * int.Parse(solution[0].ToString())));
        m_RectTransform[1].localPosition = new Vector3(-30, -52 + (11 * int.Parse(solution[1].ToString())));
        m_RectTransform[2].localPosition = new Vector3(30, -52 + (11 * int.Parse(solution[2].ToString())));
        m_RectTransform[3].localPosition = new Vector3(90, -52 + (11 * int.Parse(solution[3].ToString())));
        m_RectTransform[4].localPosition = new Vector3(150, -52 + (11 * int.Parse(solution[4].ToString())));
    }
}
