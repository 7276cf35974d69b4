/// <summary>
/// Stage scene names, the values LoadingSceneManager.GetCurrentSceneName returns in a stage.
/// </summary>
public static class Scene
{
    public const string Stage_01 = "Stage_01";
    public const string Stage_02 = "Stage_02";
    public const string Stage_03 = "Stage_03";
    public const string Stage_04 = "Stage_04";
    public const string Stage_05 = "Stage_05";
    public const string Stage_06 = "Stage_06";
    public const string Stage_07 = "Stage_07";
    public const string Stage_08 = "Stage_08";
    public const string Stage_09 = "Stage_09";
    public const string Stage_10 = "Stage_10";
    public const string Stage_11 = "Stage_11";
    public const string Stage_12 = "Stage_12";
    public const string Stage_13 = "Stage_13";
}
