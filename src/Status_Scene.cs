namespace Assets.All_Scripts
{
    /// <summary>
    /// Flags that tell the online scene how it was reached, and how often level1 was loaded.
    /// </summary>
    public class Status_Scene
    {
        public static Status_Scene Inst { get; } = new Status_Scene();

        public bool status_order_invitation;
        public bool status_create_inv_native_rezult;
        public int count_load_level1_scene;
    }
}
