/*
 * Holds the player's settings, currencies, items, attendance, stage and quest progress in static
 * fields and mirrors each change to XmlManager. LoadData fills the fields from saved strings and
 * must run before the stage and quest methods are used, since those arrays are null until then.
 * Each property setter stores the new value, saves its string form under a section and key, and
 * then either updates AudioManager or calls a registered vv_Handler so listeners can react. The
 * handlers are shared static state that callers register, replace and remove.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

/// <summary>
/// Callback with no arguments or result, used to signal that a stored count changed; listeners read
/// the new value from the property themselves.
/// </summary>
public delegate void vv_Handler();

public class UserData
{
    #region 설정 변수
    /// <summary>
    /// Until LoadData runs these hold defaults: false for both switches and Korea, the first
    /// Language member.
    /// </summary>
    static bool b_onBgm = default;
    static bool b_onEffect = default;
    static Language m_language = default;
    #endregion
    #region 유저 데이터 변수 및 리소스
    /// <summary>
    /// LoadData writes these backing fields directly, so loading neither re-saves values nor fires
    /// handlers.
    /// </summary>
    static int m_coin = default;
    static int m_ticket = default;
    static int m_shield = default;
    static int m_sherlock = default;
    static int m_godHand = default;
    static AttendanceData m_attendanceData = default;
    /// <summary>
    /// Indexed by stage number minus one and sized by LoadData from the count of saved StageData
    /// entries.
    /// </summary>
    static StageState[] stageStates = default;
    /// <summary>
    /// Indexed by the integer value of QuestInfo.QuestType, so the enum order must match the saved
    /// QuestData entries.
    /// </summary>
    static QuestInfo.QuestData_User[] questDatas = default;
    static bool b_buyRemoveAdProduct = default;
    /// <summary>
    /// Multicast delegates that are null while nobody is subscribed, which is why each setter
    /// checks before invoking.
    /// </summary>
    static vv_Handler coinCount_handler = default;
    static vv_Handler ticketCount_handler = default;
    static vv_Handler itemCount_handler = default;
    #endregion

    #region 설정 변수 프로퍼티
    public static bool onBgm
    {
        get{return b_onBgm;}
        // Saves the flag as "True" or "False" via bool.ToString under Option/Bgm, which LoadData
        // reads back with bool.Parse, and only then passes it to AudioManager.OnBgm.
        set
        {
            b_onBgm = value;
            XmlManager.instance.SaveData("Option", "Bgm", b_onBgm.ToString()) ;
            AudioManager.instance.OnBgm(b_onBgm);
        }
    }

    public static bool onEffect
    {
        get{return b_onEffect;}
        // Same save-then-apply order as onBgm, keyed Option/Effect and passed to
        // AudioManager.OnEffect.
        set
        {
            b_onEffect = value;
            XmlManager.instance.SaveData("Option", "Effect", b_onEffect.ToString()) ;
            AudioManager.instance.OnEffect(b_onEffect);
        }
    }

    public static Language language
    {
        get{return m_language;}
        // Saved by member name, for example "Chinese_Traditional", which LoadData turns back with
        // Enum.Parse; nothing is notified here, so this setter does not change text already on
        // screen.
        set
        {
            m_language = value;
            XmlManager.instance.SaveData("Option", "Language", m_language.ToString()) ;
        }
    }
    #endregion
    #region 유저 데이터 변수 프로퍼티
    public static int coin
    {
        get{return m_coin;}
        // Stores the value as given with no range check, saves it as decimal text under
        // UserData/Coin, then calls each subscribed coin handler; for example coin = 150 saves
        // "150" before any handler runs.
        set
        {
            m_coin = value;

            XmlManager.instance.SaveData("UserData", "Coin", m_coin.ToString()) ;

            if(coinCount_handler != null)
                coinCount_handler() ;
        }
    }
    public static int ticket
    {
        get{return m_ticket;}
        // Same save-then-notify order as coin, under UserData/Ticket.
        set
        {
            m_ticket = value;
            XmlManager.instance.SaveData("UserData", "Ticket", m_ticket.ToString()) ;
            if(ticketCount_handler != null)
                ticketCount_handler();
        }
    }

    public static int shield
    {
        get{return m_shield;}
        // Shield, sherlock and godHand all share the single item handler, so a change to any of
        // them calls the same listener.
        set
        {
            m_shield = value;
            XmlManager.instance.SaveData("UserData", "Shield", m_shield.ToString()) ;
            if(itemCount_handler != null)
                itemCount_handler();
        }
    }

    public static int sherlock
    {
        get{return m_sherlock;}
        set
        {
            m_sherlock = value;
            XmlManager.instance.SaveData("UserData", "Sherlock", m_sherlock.ToString()) ;
            if(itemCount_handler != null)
                itemCount_handler();
        }
    }

    public static int godHand
    {
        get{return m_godHand;}
        set
        {
            m_godHand = value;
            XmlManager.instance.SaveData("UserData", "GodHand", m_godHand.ToString()) ;
            if(itemCount_handler != null)
                itemCount_handler();
        }
    }

    public static AttendanceData attendanceData{
        get{return m_attendanceData;}
        // Only assigning a whole AttendanceData reaches this setter; since it is a struct, writing
        // a field through the property does not compile, so callers copy, edit and assign back.
        set{
            m_attendanceData = value;
            XmlManager.instance.SaveData("UserData", "AttendanceDay", m_attendanceData.attendanceDay.ToString()) ;
            // ToShortDateString keeps only the date, so LoadData's DateTime.Parse returns midnight
            // of that day; both the save and the parse follow the current culture's date format.
            XmlManager.instance.SaveData("UserData", "LastAttendance", m_attendanceData.lastAttendance_dateTime.ToShortDateString()) ;
        }
    }
    #endregion
    #region 핸들러 관련
    /// <summary>
    /// Drops all three subscriber lists at once, so no count change calls any listener until
    /// handlers are registered again.
    /// </summary>
    public static void ClearHandler()
    {
        coinCount_handler = null;
        ticketCount_handler = null;
        itemCount_handler = null;
    }

    /// <summary>
    /// With b_addAfterClear true the handler replaces every existing subscriber; otherwise it is
    /// appended, and adding the same handler twice makes it run twice per change.
    /// </summary>
    public static void RegisterCoinCountHandler(vv_Handler handler, bool b_addAfterClear = false)
    {
        if(b_addAfterClear)
        {
            coinCount_handler = handler;
        }
        else
        {
            coinCount_handler += handler;
        }
    }
    /// <summary>
    /// Same replace-or-append rule as RegisterCoinCountHandler, for ticket changes.
    /// </summary>
    public static void RegisterTicketCountHandler(vv_Handler handler, bool b_addAfterClear = false)
    {
        if(b_addAfterClear)
        {
            ticketCount_handler = handler;
        }
        else
        {
            ticketCount_handler += handler;
        }
    }

    /// <summary>
    /// Always replaces, so only the most recently registered item handler is kept.
    /// </summary>
    public static void RegisterItemCountHandler(vv_Handler handler)
    {
        itemCount_handler = handler;
    }

    /// <summary>
    /// Takes back handlers registered above, so a destroyed object is no longer called.
    /// </summary>
    public static void RemoveHandler(vv_Handler coinHandler, vv_Handler ticketHandler, vv_Handler itemHandler)
    {
        // Removing a handler that was never added, or null, leaves a list unchanged; removing its
        // last subscriber sets the field back to null.
        coinCount_handler -= coinHandler;
        ticketCount_handler -= ticketHandler;
        itemCount_handler -= itemHandler;
    }
    #endregion

    #region 스테이지 상태

    /// <summary>
    /// Stage numbers start at 1: stage 1 reads index 0, and 0 or a number above the loaded count
    /// throws IndexOutOfRangeException.
    /// </summary>
    public static StageState GetStageState(int stageNum)
    {
        return stageStates[stageNum - 1];
    }

    public static void ChangeStageState(int stageNum, StageState state)
    {
        // Updates memory first, then saves the enum name in a two-digit section; for example stage
        // 7 set to Clear writes State = "Clear" in StageData/Stage_07.
        stageStates[stageNum- 1] = state;
        XmlManager.instance.SaveData("StageData/Stage_" + stageNum.ToString("00"), "State", state.ToString()) ;
    }
    #endregion

    #region 퀘스트 상태

    public static bool IsQuestState(QuestInfo.QuestType type, QuestInfo.QuestState state)
    {
        return questDatas[(int)type].state == state;
    }

    public static int GetQuestProgressVal(QuestInfo.QuestType type)
    {
        return questDatas[(int)type].curProgressVal;
    }

    public static void ProgressQuest(QuestInfo.QuestType type)
    {
        // Adds one with no upper bound and saves the new total; the quest state is left as it is,
        // and only ChangeQuestState sets it.
        ++questDatas[(int)type].curProgressVal;
        XmlManager.instance.SaveData("QuestData/" + type.ToString(), "CurProgressVal", questDatas[(int)type].curProgressVal.ToString()) ;

    }

    public static void ChangeQuestState(QuestInfo.QuestType type, QuestInfo.QuestState state)
    {
        questDatas[(int)type].state = state;
        XmlManager.instance.SaveData("QuestData/" + type.ToString(), "State", state.ToString()) ;
    }
    #endregion

    #region 상품 관련
    public static bool IsBuyRemoveAdProduct()
    {
        return b_buyRemoveAdProduct;
    }

    public static void BuyRemoveAdProduct()
    {
        // The flag only ever becomes true here, and the saved "true" is what LoadData parses back
        // on the next start.
        b_buyRemoveAdProduct = true;
        XmlManager.instance.SaveData("IAPData/RemoveAd", "Buy", "true") ;
    }
    #endregion

    /// <summary>
    /// bool.Parse, int.Parse and Enum.Parse throw if a saved entry is empty or malformed, which
    /// stops loading part way and leaves later fields at their previous values.
    /// </summary>
    public static void LoadData()
    {
        #region 설정 데이터
        b_onBgm = bool.Parse(XmlManager.instance.LoadSavedData("Option", "Bgm")) ;
        b_onEffect = bool.Parse(XmlManager.instance.LoadSavedData("Option", "Effect")) ;
        
        // An empty saved language means none was chosen yet; the fallback goes through the
        // language setter, so the choice is saved and later loads take the else branch. For
        // example a device set to Italian matches no case and is saved as English.
        if(XmlManager.instance.LoadSavedData("Option", "Language").Equals(string.Empty))
        {
            //저장된 언어 설정 값이 없으면 폰 설정 언어로 설정
            switch(Application.systemLanguage)
            {
                case SystemLanguage.French:
                    language = Language.French;
                    break;
                case SystemLanguage.German:
                    language = Language.German;
                    break;
                case SystemLanguage.Korean:
                    language = Language.Korea;
                    break;
                case SystemLanguage.Spanish:
                    language = Language.Spanish;
                    break;
                case SystemLanguage.Portuguese:
                    language = Language.Portuguese;
                    break;
                case SystemLanguage.Russian:
                    language = Language.Russian;
                    break;
                // Both the generic Chinese value and ChineseSimplified map to Chinese_Simplified.
                case SystemLanguage.Chinese:
                case SystemLanguage.ChineseSimplified:
                    language = Language.Chinese_Simplified;
                    break;
                case SystemLanguage.ChineseTraditional:
                    language = Language.Chinese_Traditional;
                    break;
                case SystemLanguage.Japanese:
                    language = Language.Japanese;
                    break;
                case SystemLanguage.English:
                default:
                    language = Language.English;
                    break;
            }
        }
        else
            m_language = (Language)Enum.Parse(typeof(Language), XmlManager.instance.LoadSavedData("Option", "Language")) ;
        #endregion

        #region 유저 게임 정보

        m_coin = int.Parse(XmlManager.instance.LoadSavedData("UserData", "Coin")) ;
        m_ticket = int.Parse(XmlManager.instance.LoadSavedData("UserData", "Ticket")) ;

        m_shield = int.Parse(XmlManager.instance.LoadSavedData("UserData", "Shield")) ;
        m_sherlock = int.Parse(XmlManager.instance.LoadSavedData("UserData", "Sherlock")) ;
        m_godHand = int.Parse(XmlManager.instance.LoadSavedData("UserData", "GodHand")) ;

        m_attendanceData.attendanceDay = int.Parse(XmlManager.instance.LoadSavedData("UserData", "AttendanceDay")) ;
        m_attendanceData.lastAttendance_dateTime = DateTime.Parse(XmlManager.instance.LoadSavedData("UserData", "LastAttendance")) ;

        // The count of saved StageData entries sets how many stages exist, and the loop reads
        // Stage_01, Stage_02 and so on, so it expects entries numbered without gaps from 01.
        stageStates = new StageState[XmlManager.instance.GetSaveDataCount("StageData")];
        for(int i = 0; i < stageStates.Length; ++i)
        {
            stageStates[i] = StageState.Lock;
            stageStates[i] = (StageState)Enum.Parse(typeof(StageState), XmlManager.instance.LoadSavedData("StageData/Stage_" + (i+1).ToString("00"), "State")) ;
        }

        // Quest i is read from the section named by casting i to QuestType; a value with no enum
        // member prints as digits and names no saved section, so the saved count must not exceed
        // the QuestType members.
        questDatas = new QuestInfo.QuestData_User[XmlManager.instance.GetSaveDataCount("QuestData")];
        for(int i = 0; i < questDatas.Length; ++i)
        {
            questDatas[i] = new QuestInfo.QuestData_User();
            questDatas[i].type = (QuestInfo.QuestType)i;
            questDatas[i].state = (QuestInfo.QuestState)Enum.Parse(typeof(QuestInfo.QuestState), XmlManager.instance.LoadSavedData("QuestData/" + ((QuestInfo.QuestType)i).ToString(), "State")) ;
            questDatas[i].curProgressVal = int.Parse(XmlManager.instance.LoadSavedData("QuestData/" + ((QuestInfo.QuestType)i).ToString(), "CurProgressVal")) ;
        }

        #endregion

        #region 상품 데이터
        b_buyRemoveAdProduct = bool.Parse(XmlManager.instance.LoadSavedData("IAPData/RemoveAd", "Buy")) ;
        #endregion
    }

}
