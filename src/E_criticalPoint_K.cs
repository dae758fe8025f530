using UnityEngine;

/// <summary>
/// A part of a character that an explosion can hit: the player's body or arms (tags Player, p_arms)
/// or an enemy's (tags Enemy, e_arms). A character has several, and dies once however many are hit.
/// </summary>
public class E_criticalPoint_K : MonoBehaviour
{
    public void TakeExplosionDamage()
    {
        if (tag == "Player" || tag == "p_arms")
        {
            if (!SingleGameController_1.instance.isPlayerDead)
            {
                SingleGameController_1.instance.PlayerDead();
            }
        }
        else
        {
            // The enemy is switched off at once, so its other parts in the same blast find it dead.
            GameObject enemy = transform.root.gameObject;
            if (enemy.activeSelf)
            {
                enemy.SetActive(false);
                Player_statistics.kills_count++;
                SingleGameController_1.instance.firs_enemy_was_killed = true;
                ScoreController.instance.AddPoint();
                Destroy(enemy);
            }
        }
    }
}
