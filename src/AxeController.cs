using System.Collections;
using UnityEngine;

/// <summary>
/// A thrown axe. It flies by its velocity until HandleContact bounces it off what it hit; a short
/// while later it is removed.
/// </summary>
public class AxeController : MonoBehaviour
{
    public Vector2 velocity;
    public float remove_delay = 0.5f;

    void Update()
    {
        transform.position += (Vector3)(velocity * Time.deltaTime);
    }

    public IEnumerator HandleContact(GameObject other)
    {
        // The axe keeps its speed and flies straight away from what it hit.
        Vector2 away = transform.position - other.transform.position;
        velocity = away.normalized * velocity.magnitude;
        yield return new WaitForSeconds(remove_delay);
        Destroy(gameObject);
    }
}
