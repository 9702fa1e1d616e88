/*
 * Static leaderboard entry points; each method body is empty, so calls have no effect.
 */
using UnityEngine;

public class GameCenterManager 
{
    public static void Authenticate()
    {
    }
    
    public static void ReportScore(long score, string leaderboardID)
    {
    }

    public static void ShowLeaderboard()
    {
    }
}
