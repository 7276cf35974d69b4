using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The current stage's puzzle solutions and popup texts, read from the puzzle data when a stage
/// starts. Each solution is a string in the shape its puzzle parses.
/// </summary>
public class PuzzleDataBase
{
    private static PuzzleDataBase _instance;
    private Dictionary<string, string> solution_dic = new Dictionary<string, string>();
    private Dictionary<string, string> popupData_dic = new Dictionary<string, string>();

    public static PuzzleDataBase instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PuzzleDataBase();
            }

            return _instance;
        }
    }

    public string GetSolution(string name)
    {
        return solution_dic[name];
    }

    public string GetPopupData(string name)
    {
        return popupData_dic[name];
    }

    public void LoadData()
    {
        solution_dic.Clear();
        popupData_dic.Clear();

        XmlNode stage = XmlManager.instance.LoadStageData("Puzzle");
        if (stage == null)
        {
            return;
        }

        foreach (XmlNode node in stage.SelectNodes("Puzzle"))
        {
            solution_dic.Add(node["Name"].InnerText, node["Solution"].InnerText);
        }

        foreach (XmlNode node in stage.SelectNodes("Popup"))
        {
            popupData_dic.Add(node["Name"].InnerText, XmlManager.instance.GetText(node));
        }
    }
}
