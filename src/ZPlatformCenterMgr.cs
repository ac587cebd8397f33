/*
 * Passes sign-in, score posting and leaderboard display straight to PlayServices, adding nothing
 * of its own; leaderboardId picks the board.
 */
using PlatformServices;

/// <summary>
/// Sign-in and leaderboards, through the platform's service.
/// </summary>
public class ZPlatformCenterMgr : ZSingleton<ZPlatformCenterMgr>
{
    public void Login()
    {
        PlayServices.Authenticate();
    }

    public void PostScore(int score, string leaderboardId)
    {
        PlayServices.ReportScore(score, leaderboardId);
    }

    public void ShowLeaderboardUI(string leaderboardId)
    {
        PlayServices.ShowLeaderboard(leaderboardId);
    }
}
