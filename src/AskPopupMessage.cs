/*
 * Lists the kinds of confirmation popup and bundles a popup's message with its two button labels.
 */
using UnityEngine;

public enum AskPopupType
{
    watchAd,
    shortageTicket,
    shortageCoin,
    buyItem,
    questAskPopup,
    changeLanguage,
    quit,
    openHint,
    home,
    useShield,
    useGodHand,
    useHint
}
public struct AskPopupMessage
{
    public string text;
    public string firstBtn_text;
    public string secondBtn_text;
}
