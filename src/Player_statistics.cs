using UnityEngine;

/// <summary>
/// Counters of the current run and totals over all runs. The totals and the best score are kept in
/// PlayerPrefs under their own names.
/// </summary>
public static class Player_statistics
{
    public static int headshots_count, headshots_combo, apples_count, arrows_count, hits_count, kills_count;

    public static int total_headshots_count = PlayerPrefs.GetInt("total_headshots_count");
    public static int total_headshots_combo = PlayerPrefs.GetInt("total_headshots_combo");
    public static int total_apples_count = PlayerPrefs.GetInt("total_apples_count");
    public static int total_arrows_count = PlayerPrefs.GetInt("total_arrows_count");
    public static int total_hits_count = PlayerPrefs.GetInt("total_hits_count");
    public static int total_accuracy = PlayerPrefs.GetInt("total_accuracy");
    public static int total_kills = PlayerPrefs.GetInt("total_kills");
    public static int total_deaths = PlayerPrefs.GetInt("total_deaths");
    public static int total_money_earned = PlayerPrefs.GetInt("total_money_earned");
    public static int best_score = PlayerPrefs.GetInt("statistics_best_score");

    public static void ResetStatistics()
    {
        headshots_count = headshots_combo = apples_count = arrows_count = hits_count = kills_count = 0;
    }

    /// <summary>
    /// Hits as a whole percent of the arrows released; 0 when none were.
    /// </summary>
    public static int GetAccuracy()
    {
        return Percent(hits_count, arrows_count);
    }

    static int Percent(int hits, int arrows)
    {
        return arrows == 0 ? 0 : hits * 100 / arrows;
    }

    /// <summary>
    /// Adds the finished run into the totals, counts its death and keeps the best score.
    /// </summary>
    public static void SetTotalValues(int money, int best)
    {
        total_headshots_count += headshots_count;
        total_headshots_combo += headshots_combo;
        total_apples_count += apples_count;
        total_arrows_count += arrows_count;
        total_hits_count += hits_count;
        total_accuracy = Percent(total_hits_count, total_arrows_count);
        total_kills += kills_count;
        total_deaths++;
        total_money_earned += money;
        best_score = best;

        PlayerPrefs.SetInt("total_headshots_count", total_headshots_count);
        PlayerPrefs.SetInt("total_headshots_combo", total_headshots_combo);
        PlayerPrefs.SetInt("total_apples_count", total_apples_count);
        PlayerPrefs.SetInt("total_arrows_count", total_arrows_count);
        PlayerPrefs.SetInt("total_hits_count", total_hits_count);
        PlayerPrefs.SetInt("total_accuracy", total_accuracy);
        PlayerPrefs.SetInt("total_kills", total_kills);
        PlayerPrefs.SetInt("total_deaths", total_deaths);
        PlayerPrefs.SetInt("total_money_earned", total_money_earned);
        PlayerPrefs.SetInt("statistics_best_score", best_score);
    }
}
