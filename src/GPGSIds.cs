/// <summary>
/// Holds the string ID used for the high-score leaderboard.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_highscore = "LEADERBOARD_ID_PLACEHOLDER";
}
