/// <summary>
/// When the shield goes down, it tells PlayerSkills through BowShieldDeactivated.
/// </summary>
public class BowShield : ProtectiveShield
{
    protected override void Deactivated()
    {
        player_skills.BowShieldDeactivated();
    }
}
