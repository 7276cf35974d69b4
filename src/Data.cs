/*
 * Declares the small data types shared by the game: attendance progress, stage and game states,
 * items and their kinds, the supported languages, and text records for objects and story entries.
 * StageState and Language members are saved by name elsewhere, so renaming one changes what saved
 * text parses back.
 */
using UnityEngine;

public struct AttendanceData
{
    public int attendanceDay;

    public System.DateTime lastAttendance_dateTime;
}

public enum StageState
{
    Lock,
    NeedOpenEffect,
    Open,
    Clear
}

public enum GameState
{
    Init,
    Start,
    Story,
    Play,
    Clear,
    Dead
}

public struct Item
{
    public int id;
    public string name;
    public ItemType type;
}

public enum ItemType
{
    None,
    Normal,
    Note,
    Img,
    Story
}

public enum Language
{
    Korea,
    English,
    Japanese,
    Chinese_Traditional,
    Chinese_Simplified,
    French,
    German,
    Spanish,
    Portuguese,
    Russian
}

public struct ObjMessage
{
    public bool b_isCanFind;
    public string data;
}

public struct StoryData
{
    public string tag;
    public string name;
    public string data;
}
