/// <summary>
/// Player two sets Instance before the base Awake subscribes to blocked spawns, names its side
/// "two" and respawns through SpawnTwo.
/// </summary>
public class AimingVikingsPlayerTwo : AimingVikings
{
    public static AimingVikingsPlayerTwo Instance;

    protected override string Side { get { return "two"; } }

    protected override void Awake()
    {
        Instance = this;
        base.Awake();
    }

    protected override void Respawn()
    {
        Multi_Spawn_Controller.Instance.SpawnTwo();
    }
}
