using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// Reads the game data shipped as XML in Resources/Xml, and keeps the player's save data in an XML
/// file under Application.persistentDataPath, made from the shipped defaults on the first run.
/// Texts are stored per Language name; a language with no text reads the English one.
/// </summary>
public class XmlManager
{
    private static XmlManager _instance;
    private XmlDocument saveData_doc;
    private Dictionary<string, XmlDocument> gameData_dic = new Dictionary<string, XmlDocument>();

    public static XmlManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new XmlManager();
            }

            return _instance;
        }
    }

    #region 저장 데이터

    private string GetSaveDataPath()
    {
        return Path.Combine(Application.persistentDataPath, "SaveData.xml");
    }

    private XmlElement GetSaveDataRoot()
    {
        if (saveData_doc == null)
        {
            saveData_doc = new XmlDocument();
            if (File.Exists(GetSaveDataPath()))
            {
                saveData_doc.Load(GetSaveDataPath());
            }
            else
            {
                saveData_doc.LoadXml(Resources.Load<TextAsset>("Xml/DefaultSaveData").text);
                WriteSaveData();
            }
        }

        return saveData_doc.DocumentElement;
    }

    private void WriteSaveData()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        saveData_doc.Save(GetSaveDataPath());
    }

    /// <summary>
    /// Stores the value under path/key, e.g. ("StageData/Stage_07", "State"), and writes the file at
    /// once.
    /// </summary>
    public void SaveData(string path, string key, string value)
    {
        XmlElement node = GetSaveDataRoot();
        foreach (string name in (path + "/" + key).Split('/'))
        {
            XmlElement child = node[name];
            if (child == null)
            {
                child = saveData_doc.CreateElement(name);
                node.AppendChild(child);
            }
            node = child;
        }
        node.InnerText = value;
        WriteSaveData();
    }

    /// <summary>
    /// The stored value, or string.Empty where nothing is stored.
    /// </summary>
    public string LoadSavedData(string path, string key)
    {
        XmlNode node = GetSaveDataRoot().SelectSingleNode(path + "/" + key);
        return node == null ? string.Empty : node.InnerText;
    }

    /// <summary>
    /// The number of entries under path, e.g. the stages under "StageData".
    /// </summary>
    public int GetSaveDataCount(string path)
    {
        return GetSaveDataRoot().SelectNodes(path + "/*").Count;
    }

    #endregion

    #region 게임 데이터

    private XmlElement GetGameData(string dataName)
    {
        if (!gameData_dic.ContainsKey(dataName))
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Resources.Load<TextAsset>("Xml/" + dataName).text);
            gameData_dic.Add(dataName, doc);
        }

        return gameData_dic[dataName].DocumentElement;
    }

    /// <summary>
    /// The child element named key, or the English text when key is a language with no text.
    /// </summary>
    private string ReadField(XmlNode node, string key)
    {
        XmlNode field = node[key];
        if (field == null)
        {
            field = node[Language.English.ToString()];
        }
        return field == null ? string.Empty : field.InnerText;
    }

    /// <summary>
    /// The node's text in the current language.
    /// </summary>
    public string GetText(XmlNode node)
    {
        return ReadField(node, UserData.language.ToString());
    }

    /// <summary>
    /// The current stage's element of a per-stage data file (Item, Puzzle, ...), or null outside a
    /// stage.
    /// </summary>
    public XmlNode LoadStageData(string dataName)
    {
        return GetGameData(dataName)[LoadingSceneManager.GetCurrentSceneName()];
    }

    public string[] LoadDefaultMessages()
    {
        XmlNodeList messages = GetGameData("DefaultMessage").SelectNodes("Message");
        string[] texts = new string[messages.Count];
        for (int i = 0; i < messages.Count; i++)
        {
            texts[i] = GetText(messages[i]);
        }
        return texts;
    }

    public int GetObjMessageDataCount()
    {
        XmlNode stage = LoadStageData("ObjectMessage");
        return stage == null ? 0 : stage.SelectNodes("Message").Count;
    }

    /// <summary>
    /// field is Name, IsCanFind or a Language name.
    /// </summary>
    public string LoadObjectMessageDataByIndex(int index, string field)
    {
        return ReadField(LoadStageData("ObjectMessage").SelectNodes("Message")[index], field);
    }

    public int GetAskPopupDataCount()
    {
        return GetGameData("AskPopup").SelectNodes("AskPopup").Count;
    }

    public string LoadAskPopupDataByIndex(int index)
    {
        return GetText(GetGameData("AskPopup").SelectNodes("AskPopup")[index]);
    }

    /// <summary>
    /// button is FirstBtn or SecondBtn: that button's label in the current language.
    /// </summary>
    public string LoadAskPopupDataByIndex(int index, string button)
    {
        return GetText(GetGameData("AskPopup").SelectNodes("AskPopup")[index][button]);
    }

    public int GetQuestDataCount()
    {
        return GetGameData("Quest").SelectNodes("*").Count;
    }

    /// <summary>
    /// key is MaxProgressVal, Reward or a Language name.
    /// </summary>
    public string LoadQuestData(QuestInfo.QuestType type, string key)
    {
        return ReadField(GetGameData("Quest")[type.ToString()], key);
    }

    public string LoadShopData(string path, string key)
    {
        return GetGameData("Shop").SelectSingleNode(path + "/" + key).InnerText;
    }

    /// <summary>
    /// The current stage's story lines in file order, in the current language.
    /// </summary>
    public List<StoryData> LoadStoryDatas()
    {
        List<StoryData> storyDatas = new List<StoryData>();
        XmlNode stage = LoadStageData("Story");
        if (stage == null)
        {
            return storyDatas;
        }

        foreach (XmlNode node in stage.SelectNodes("Story"))
        {
            StoryData storyData = new StoryData();
            storyData.tag = node["Tag"].InnerText;
            storyData.name = GetText(node["Name"]);
            storyData.data = GetText(node["Data"]);
            storyDatas.Add(storyData);
        }
        return storyDatas;
    }

    #endregion
}
