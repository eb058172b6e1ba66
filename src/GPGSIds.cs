/// <summary>
/// Groups seven string constants, named for six achievements and one leaderboard rank; because they
/// are const, their values are built into any code that uses them, so changing one means rebuilding
/// that code.
/// </summary>
public static class GPGSIds
{
    public const string achievement_achievement__05 = "YOUR_ACHIEVEMENT_05_ID";
    public const string achievement_achievement__06 = "YOUR_ACHIEVEMENT_06_ID";
    public const string leaderboard_rank = "YOUR_LEADERBOARD_RANK_ID";
    public const string achievement_achievement__01 = "YOUR_ACHIEVEMENT_01_ID";
    public const string achievement_achievement__02 = "YOUR_ACHIEVEMENT_02_ID";
    public const string achievement_achievement__03 = "YOUR_ACHIEVEMENT_03_ID";
    public const string achievement_achievement__04 = "YOUR_ACHIEVEMENT_04_ID";
}
