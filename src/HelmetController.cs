using UnityEngine;

/// <summary>
/// A helmet. is_on_player marks the copy worn by the player, as opposed to one shown elsewhere.
/// </summary>
public class HelmetController : MonoBehaviour
{
    public bool is_on_player;
}
