/*
 * Spins the object continuously around z. A right mouse click reverses and briefly speeds up the
 * spin, and DOTween delayed calls handle the cooldown.
 */
using UnityEngine;
using DG.Tweening;

public class Flying_Shield_K : MonoBehaviour
{

    public float rotation_speed;
    public float accelerate_rate;
    public float accelerate_duraction;
    public float reload_time; // то, сколько времени проходит до того, как щит действительно можно будет снова бросить
    public bool is_active;
    public float time;

    void Start()
    {
        is_active = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButtonDown(1)) {
            ChangeDirection();
        }

        transform.Rotate(Vector3.forward * (rotation_speed * Time.deltaTime));

    }

    public void ChangeDirection()
    {
        if(!is_active) {
            return;
        }

        is_active = false;

        // Example: a speed of 90 with a rate of 2 becomes -90, then -180 for accelerate_duraction
        // seconds, then -90 again.
        rotation_speed *= -1;

        AccelerateRotation();

    }

    private void AccelerateRotation()
    {
        rotation_speed *= accelerate_rate;

        DOVirtual.DelayedCall(accelerate_duraction, () => {
            rotation_speed /= accelerate_rate;
        });

        // is_active stays false until reload_time passes, so clicks before then are ignored.
        DOVirtual.DelayedCall(reload_time, () =>  {
            is_active = true;
        });
    }
}
