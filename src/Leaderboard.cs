using UnityEngine;

public class Leaderboard : MonoBehaviour
{
    public string leaderboard_id = "best_score";

    /// <summary>
    /// The score arrives split in two, as ScoreController keeps it; the leaderboard gets the sum.
    /// </summary>
    public void IncludeScoreInLeaderboard(int score, int score_offset)
    {
        Social.ReportScore(score + score_offset, leaderboard_id, success => Debug.Log("leaderboard: score reported " + success));
    }
}
