public static class GameEnums
{
    // PlayerPrefs key names
    public const string NoAdsDone = "NoAdsDone";
    public const string TotalLevelUnlocked = "TotalLevelUnlocked";
    public const string Music = "Music";
    public const string FirstRun = "FirstRun";
    public const string Quality = "Quality";
    public const string Control = "Control";
    public const string LevelSelected = "LevelSelected";

    // the level picked on the level selection screen (one-based)
    public static int currentLevel;
}
