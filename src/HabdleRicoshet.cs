/*
 * Watches this object's trigger for the first contact with something other than its own blade and
 * a set of excluded tags. That object is handed to AxeController.HandleContact, which runs as a
 * coroutine on this component.
 */
using UnityEngine;

public class HabdleRicoshet : MonoBehaviour
{
    public AxeController controllerD;
    public GameObject blade;
    bool is_handling_contact;

    private void OnTriggerEnter2D(Collider2D other)
    {
        // The flag is set before the coroutine starts, and nothing in this class clears it, so
        // later contacts stop here.
        if(is_handling_contact)
        {
            return;
        }
        if (other == null)
        {
            return;
        }

        if (other.gameObject != blade
        && other.tag != "p_arms" && other.tag != "Player" && other.tag != "Arrow" && other.tag != "Untagged"
        && other.tag != "e_arms" && other.tag != "bonusHP" && !is_handling_contact)
        {
            is_handling_contact = true;
            StartCoroutine(controllerD.HandleContact(other.gameObject));

        }
    }

    /// <summary>
    /// Repeats the enter check while overlapping, so an object already inside the trigger can still
    /// be picked up.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        if(is_handling_contact)
        {
            return;
        }
        if (other == null)
        {
            return;
        }

        if (other.gameObject != blade
        && other.tag != "p_arms" && other.tag != "Player" && other.tag != "Arrow" && other.tag != "Untagged"
        && other.tag != "e_arms" && other.tag != "bonusHP" && !is_handling_contact)
        {
            is_handling_contact = true;
            StartCoroutine(controllerD.HandleContact(other.gameObject));

        }
    }
}
