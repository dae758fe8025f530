using UnityEngine;

/// <summary>
/// The bonus heart of the two-player arena. The heart itself, tagged bonusHP, is hidden until
/// VisibleHeart; a spear that hits it gives the thrower a heart back and hides it again.
/// </summary>
public class Bonus_Heart_MultiPlayer : MonoBehaviour
{
    public static Bonus_Heart_MultiPlayer Instance;

    public GameObject heart;

    void Awake()
    {
        Instance = this;
    }

    public void VisibleHeart()
    {
        heart.SetActive(true);
    }
}
