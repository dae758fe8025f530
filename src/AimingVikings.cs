using DG.Tweening;
using UnityEngine;

/// <summary>
/// A player of the two-player arena. A drag turns the spear; the release throws it the opposite way
/// of the drag, and a spear that reaches the other player kills it.
/// </summary>
public abstract class AimingVikings : MonoBehaviour
{
    public bool is_Dead;
    public bool isAiming;
    public bool IsBlockLevel;
    public GameObject spear;
    public GameObject winner;
    public float spear_speed = 40;
    public float spear_radius = 0.5f;

    Vector2 aim;
    GameObject flying_spear;
    Vector2 spear_velocity;

    /// <summary>
    /// "one" or "two", as Multi_Score_Conroller names the sides.
    /// </summary>
    protected abstract string Side { get; }

    protected abstract void Respawn();

    protected virtual void Awake()
    {
        Multi_Spawn_Controller.SpawnBlocked += GoDownToBlock;
    }

    void OnDestroy()
    {
        Multi_Spawn_Controller.SpawnBlocked -= GoDownToBlock;
        Destroy(flying_spear);
    }

    void GoDownToBlock()
    {
        // The player of the block level stays on the ground, and the other one comes down to it.
        if (!IsBlockLevel)
        {
            transform.DOMoveY(-21, 0.5f).SetEase(Ease.Linear);
        }
    }

    public void RotateAiming(Vector2 start, Vector2 current)
    {
        aim = start - current;
        spear.transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(aim.y, aim.x) * Mathf.Rad2Deg);
    }

    public void LaunchSpear()
    {
        spear.SetActive(false);
        flying_spear = Instantiate(spear, spear.transform.position, spear.transform.rotation);
        flying_spear.SetActive(true);
        spear_velocity = aim.normalized * spear_speed;
    }

    void Update()
    {
        if (!flying_spear)
        {
            return;
        }
        flying_spear.transform.position += (Vector3)(spear_velocity * Time.deltaTime);

        foreach (Collider2D hit in Physics2D.OverlapCircleAll(flying_spear.transform.position, spear_radius))
        {
            AimingVikings victim = hit.GetComponent<AimingVikings>();
            if (victim && victim != this && !victim.is_Dead)
            {
                Kill(victim);
                return;
            }
            if (hit.tag == "bonusHP")
            {
                Multi_Score_Conroller.Instance.AddHeart(Side);
                hit.gameObject.SetActive(false);
                Destroy(flying_spear);
                return;
            }
        }

        // A spear that missed is gone once it is far out of the arena.
        if (((Vector2)flying_spear.transform.position).magnitude > 60)
        {
            Destroy(flying_spear);
        }
    }

    void Kill(AimingVikings victim)
    {
        Destroy(flying_spear);
        victim.is_Dead = true;
        Multi_Score_Conroller.Instance.AddScore(Side);
        victim.Respawn();
        Destroy(victim.gameObject);
    }

    public void Winner()
    {
        winner.SetActive(true);
        Debug.Log("Player " + Side + " wins");
    }
}
