/*
 * Builds a table from each ask-popup type to its body text and two button labels, read by index
 * from XmlManager. LoadData must run before GetAskPopupMessage, which UI_AskPopup uses to fill its
 * message.
 */
using System.Collections.Generic;

public static class AskPopupManager
{
    static Dictionary<AskPopupType, AskPopupMessage> askPopup_dictionary = new Dictionary<AskPopupType, AskPopupMessage>();

    #region function

    public static void LoadData()
    {
        // Clearing first lets LoadData run again without Add throwing on keys that are already
        // present.
        askPopup_dictionary.Clear();
        int askType_count = XmlManager.instance.GetAskPopupDataCount();
        for (int i = 0; i < askType_count; i++)
        {
            AskPopupMessage message;
            message = new AskPopupMessage();
            message.text = XmlManager.instance.LoadAskPopupDataByIndex(i);
            message.firstBtn_text = XmlManager.instance.LoadAskPopupDataByIndex(i, "FirstBtn");
            message.secondBtn_text = XmlManager.instance.LoadAskPopupDataByIndex(i, "SecondBtn");
            // The XML index is cast to the enum, so entry 2 in the data becomes the message for
            // the AskPopupType whose value is 2.
            askPopup_dictionary.Add((AskPopupType)i, message);
        }
    }

    public static AskPopupMessage GetAskPopupMessage(AskPopupType type)
    {
        // The dictionary indexer throws KeyNotFoundException for a type that LoadData never added.
        return askPopup_dictionary[type];
    }

    #endregion
}
