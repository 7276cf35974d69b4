/*
 * Lazily created singleton holding object messages read through XmlManager. LoadData must run
 * before any lookup; it clears both dictionaries and refills them. Default messages are keyed by
 * index, and object messages are keyed by their Name column, with their text taken from the column
 * named after UserData.language.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjDataBase
{
    private static ObjDataBase _instance;
    private Dictionary<int, string> defaultMessage_dic = new Dictionary<int, string>();
    private Dictionary<string, ObjMessage> objMessage_dic = new Dictionary<string, ObjMessage>();

    public static ObjDataBase instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ObjDataBase();
            }

            return _instance;
        }
    }

    public string GetDefaultMessage()
    {
        // Integer Random.Range excludes the upper bound, so with 3 messages it picks key 0, 1 or
        // 2; with none loaded the lookup throws.
        return defaultMessage_dic[Random.Range(0, defaultMessage_dic.Count)];
    }

    public bool IsExistMessage(string name, bool b_isCanFind)
    {
        // True only when the name is known and its stored IsCanFind flag equals the argument.
        return objMessage_dic.ContainsKey(name) && objMessage_dic[name].b_isCanFind == b_isCanFind;
    }

    public string GetMessage(string name)
    {
        return objMessage_dic[name].data;
    }

    public void LoadData()
    {
        defaultMessage_dic.Clear();
        objMessage_dic.Clear();

        string[] defaultMessages = XmlManager.instance.LoadDefaultMessages();

        for (int i = 0; i < defaultMessages.Length; i++)
        {
            defaultMessage_dic.Add(i, defaultMessages[i]);
        }

        for (int i = 0; i < XmlManager.instance.GetObjMessageDataCount(); i++)
        {
            ObjMessage objMessage = new ObjMessage();
            objMessage.b_isCanFind = bool.Parse(XmlManager.instance.LoadObjectMessageDataByIndex(i, "IsCanFind"));
            objMessage.data = XmlManager.instance.LoadObjectMessageDataByIndex(i, UserData.language.ToString());
            Debug.Log(XmlManager.instance.LoadObjectMessageDataByIndex(i, "Name"));
            // A repeated Name in the data makes Add throw.
            objMessage_dic.Add(XmlManager.instance.LoadObjectMessageDataByIndex(i, "Name"), objMessage);
        }
    }
}
