/// <summary>
/// Settings and flags shared by every scene for the whole session.
/// </summary>
public static class GlobalVariables
{
    public static bool player_potision = true;
    public static bool is_exit_or_reload;
    public static int deaths_from_first_enemy_count;
    public static bool sound = true;
    public static bool music = true;
    public static bool is_music_paused;
    public static int background_id = 0;
}
