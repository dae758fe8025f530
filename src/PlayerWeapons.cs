using UnityEngine;

/// <summary>
/// Saves PlayerInventory's weapon counts and slots to PlayerPrefs, where PlayerInventory reads them
/// back.
/// </summary>
public class PlayerWeapons
{
    public void SaveWeapons()
    {
        for (int i = 0; i < PlayerInventory.weapon_counts.Length; i++)
        {
            PlayerPrefs.SetInt("weapon_count_" + i, PlayerInventory.weapon_counts[i]);
        }
        for (int i = 0; i < PlayerInventory.weapon_slots.Length; i++)
        {
            PlayerPrefs.SetInt("weapon_slot_" + i, PlayerInventory.weapon_slots[i]);
        }
    }
}
