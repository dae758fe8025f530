using System.Collections;
using UnityEngine;

/// <summary>
/// A shield around the player. Activate raises it, with its collider and sprite, for life_time
/// seconds of game time; then it goes down and tells PlayerSkills, which starts the reload.
/// </summary>
public abstract class ProtectiveShield : MonoBehaviour
{
    public bool is_active;
    public float life_time;
    public bool is_reflecting;
    public PlayerSkills player_skills;

    public void Activate()
    {
        StartCoroutine(Raise());
    }

    IEnumerator Raise()
    {
        SetRaised(true);
        yield return new WaitForSeconds(life_time);
        SetRaised(false);
        Deactivated();
    }

    void SetRaised(bool raised)
    {
        is_active = raised;
        GetComponent<Collider2D>().enabled = raised;
        GetComponent<SpriteRenderer>().enabled = raised;
    }

    public void MakeReflecting()
    {
        is_reflecting = true;
    }

    protected abstract void Deactivated();
}
