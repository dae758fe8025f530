/*
 * Fills the main menu statistics labels once, at Start, from the static Player_statistics totals,
 * so values that change while this menu stays open are not refreshed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuStatistics : MonoBehaviour
{
    public Text best_score;
    public Text best_score_2;
    public Text headshots;
    public Text headshots_combo;
    public Text apples;
    public Text arrows;
    public Text accuracy;
    public Text kills;
    public Text deaths;
    public Text money_earned;

    void Start()
    {
        SetStatisticValues();
    }

    void SetStatisticValues()
    {
        Debug.Log("SetStatisticValues");
        Debug.Log("total_headshots_count= " + Player_statistics.total_headshots_count);

        best_score.text = "Best score: " + Player_statistics.best_score;
        // Both best score labels show the same text, including the "Best score: " prefix.
        best_score_2.text = best_score.text;
        // Concatenating with an empty string turns each number into its text form.
        headshots.text = "" + Player_statistics.total_headshots_count;
        headshots_combo.text = "" + Player_statistics.total_headshots_combo;
        apples.text = "" + Player_statistics.total_apples_count;
        arrows.text = "" + Player_statistics.total_arrows_count;
        // Accuracy is shown as stored, with a percent sign appended.
        accuracy.text = "" + Player_statistics.total_accuracy + "%";
        kills.text = "" + Player_statistics.total_kills;
        deaths.text = "" + Player_statistics.total_deaths;
        money_earned.text = "" + Player_statistics.total_money_earned;
    }
}
