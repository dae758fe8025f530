using UnityEngine;

/// <summary>
/// The chosen equipment and the weapons in stock. Weapon counts and slots are read back from what
/// PlayerWeapons.SaveWeapons wrote.
/// </summary>
public static class PlayerInventory
{
    // -1 means no helmet and no protective skill.
    public static int current_helmet_id = -1;
    public static int current_bow_id = 0;
    public static int current_protective_skill = -1;

    // Three slots of weapon ids; slot 0 always holds the axe, weapon 0.
    public static int[] weapon_slots = new int[3];
    // One count a weapon id.
    public static int[] weapon_counts = new int[5];

    static PlayerInventory()
    {
        for (int i = 0; i < weapon_counts.Length; i++)
        {
            weapon_counts[i] = PlayerPrefs.GetInt("weapon_count_" + i);
        }
        for (int i = 0; i < weapon_slots.Length; i++)
        {
            weapon_slots[i] = PlayerPrefs.GetInt("weapon_slot_" + i);
        }
    }
}
