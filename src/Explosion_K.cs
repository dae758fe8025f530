/*
 * Applies one instant area hit when spawned and then removes itself 0.1 seconds later, after
 * spawning a particle effect. Every collider within 3 world units that is tagged as an enemy or a
 * player, or as their arms, gets TakeExplosionDamage on its E_criticalPoint_K.
 */
using UnityEngine;

public class Explosion_K : MonoBehaviour
{
    public GameObject explosion_particle;
    void Start()
    {
        //выполнить взрыв
        DoDamage();
        //создать партикл эффект
        Instantiate(explosion_particle, transform.position, transform.rotation);
        //удалить этот обьект
        Destroy(this.gameObject, 0.1f);
    }


    private void DoDamage()
    {
        Debug.Log("DoDamage");
        Collider2D[] hit_objects = Physics2D.OverlapCircleAll(transform.position, 3f);

        foreach(Collider2D hit_object in hit_objects) {
            // Colliders with any other tag are ignored, even when they are inside the radius.
            if(hit_object.tag == "Enemy" || hit_object.tag == "e_arms") {
                hit_object.GetComponent<E_criticalPoint_K>().TakeExplosionDamage();

            } else if(hit_object.tag == "Player" || hit_object.tag == "p_arms") {
                Debug.Log("Explosion hit Player");

                hit_object.GetComponent<E_criticalPoint_K>().TakeExplosionDamage();
            }
        }



    }

}
