/// <summary>
/// Player one sets Instance before the base Awake subscribes to blocked spawns, names its side
/// "one" and respawns through SpawnOne.
/// </summary>
public class AimingVikingsPlayerOne : AimingVikings
{
    public static AimingVikingsPlayerOne Instance;

    protected override string Side { get { return "one"; } }

    protected override void Awake()
    {
        Instance = this;
        base.Awake();
    }

    protected override void Respawn()
    {
        Multi_Spawn_Controller.Instance.SpawnOne();
    }
}
