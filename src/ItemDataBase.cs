using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// The current stage's items, read from the item data when a stage starts: id, name, type, note
/// texts, and which pairs combine and which items dismantle. Note and Img ids are 1-based indexes
/// of the stage's note and image objects.
/// </summary>
public class ItemDataBase
{
    private static ItemDataBase _instance;
    private Dictionary<string, Item> item_dic = new Dictionary<string, Item>();
    private Dictionary<string, string> noteData_dic = new Dictionary<string, string>();
    private Dictionary<string, string> combine_dic = new Dictionary<string, string>();
    private Dictionary<string, string[]> dismantle_dic = new Dictionary<string, string[]>();

    public static ItemDataBase instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ItemDataBase();
            }

            return _instance;
        }
    }

    public Item GetItem(string name)
    {
        return item_dic[name];
    }

    public Sprite GetItemSprite(string name)
    {
        return Resources.Load<Sprite>("Item/" + name);
    }

    public Sprite GetItemSprite(int id)
    {
        foreach (Item item in item_dic.Values)
        {
            if (item.id == id)
            {
                return GetItemSprite(item.name);
            }
        }
        return null;
    }

    public string GetNoteData(string name)
    {
        return noteData_dic[name];
    }

    /// <summary>
    /// The pair is unordered: A with B is the same entry as B with A.
    /// </summary>
    private string GetCombineKey(string itemName1, string itemName2)
    {
        return string.CompareOrdinal(itemName1, itemName2) < 0 ? itemName1 + "+" + itemName2 : itemName2 + "+" + itemName1;
    }

    /// <summary>
    /// The item the pair makes, or null when the pair has no entry.
    /// </summary>
    public string GetCombineItem(string itemName1, string itemName2)
    {
        string result;
        return combine_dic.TryGetValue(GetCombineKey(itemName1, itemName2), out result) ? result : null;
    }

    /// <summary>
    /// The parts the item comes apart into, or null when it has no entry.
    /// </summary>
    public string[] GetDismantleItems(string itemName)
    {
        string[] parts;
        return dismantle_dic.TryGetValue(itemName, out parts) ? parts : null;
    }

    public void LoadData()
    {
        item_dic.Clear();
        noteData_dic.Clear();
        combine_dic.Clear();
        dismantle_dic.Clear();

        XmlNode stage = XmlManager.instance.LoadStageData("Item");
        if (stage == null)
        {
            return;
        }

        foreach (XmlNode node in stage.SelectNodes("Item"))
        {
            Item item = new Item();
            item.id = int.Parse(node["Id"].InnerText);
            item.name = node["Name"].InnerText;
            item.type = (ItemType)Enum.Parse(typeof(ItemType), node["Type"].InnerText);
            item_dic.Add(item.name, item);

            if (node["Note"] != null)
            {
                noteData_dic.Add(item.name, XmlManager.instance.GetText(node["Note"]));
            }
        }

        foreach (XmlNode node in stage.SelectNodes("Combine"))
        {
            XmlNodeList pair = node.SelectNodes("Item");
            combine_dic.Add(GetCombineKey(pair[0].InnerText, pair[1].InnerText), node["Result"].InnerText);
        }

        foreach (XmlNode node in stage.SelectNodes("Dismantle"))
        {
            XmlNodeList results = node.SelectNodes("Result");
            string[] parts = new string[results.Count];
            for (int i = 0; i < results.Count; i++)
            {
                parts[i] = results[i].InnerText;
            }
            dismantle_dic.Add(node["Item"].InnerText, parts);
        }
    }
}
