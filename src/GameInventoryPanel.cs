using UnityEngine;

/// <summary>
/// The round's inventory panel. The coins of the run are split across money_count and
/// money_count_offset, like ScoreController's qar and qar_k, and the shown value is their sum.
/// </summary>
public class GameInventoryPanel : MonoBehaviour
{
    public static GameInventoryPanel instance { get; private set; }

    public int money_count;
    public int money_count_offset;
    public PlayerWeapons player_weapons = new PlayerWeapons();

    void Awake()
    {
        instance = this;
        money_count = Random.Range(-100, -10);
        money_count_offset = -money_count;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Adds the run's coins to the saved coins and saves the weapons.
    /// </summary>
    public void SaveInventory()
    {
        PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + money_count + money_count_offset);
        player_weapons.SaveWeapons();
    }
}
