/*
 * Keeps the open UI objects in the order they were shown, so the back button can hide the most
 * recent one. The UI base class adds its object in OnEnable and removes it in OnDisable.
 */
using System.Collections.Generic;
using UnityEngine;

public static class BackButtonController
{
    static List<GameObject>     showing_ui_obj = new List<GameObject>();
    #region function

    public static void Init()
    {
        showing_ui_obj.Clear();
    }

    /// <summary>
    /// 등록된 UI중에 하나라도 켜져 있는지 체크
    /// </summary>
    public static bool IsExistRegisteredShowingUI()
    {
        return (showing_ui_obj.Count > 0) ? true : false;
    }

    public static void RegistShowingUIObj(GameObject gameObject)
    {
        showing_ui_obj.Add(gameObject);
    }

    public static void RemoveShowingUIObj(GameObject gameObject)
    {
        if (showing_ui_obj.Contains(gameObject) == true)
        {
            showing_ui_obj.Remove(gameObject);
        }
    }

    public static void CloseCurrentShowingUI()
    {
        if (showing_ui_obj.Count > 0)
        {
            // This only deactivates the last entry. The entry leaves the list when a UI component
            // on that object runs OnDisable.
            showing_ui_obj[showing_ui_obj.Count - 1].SetActive(false);
        }
    }

    #endregion
}
