/// <summary>
/// When the shield goes down, it tells PlayerSkills through EnergyShieldDeactivated.
/// </summary>
public class EnergyShield : ProtectiveShield
{
    protected override void Deactivated()
    {
        player_skills.EnergyShieldDeactivated();
    }
}
