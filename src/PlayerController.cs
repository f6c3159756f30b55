/*
 * Holds the current note, None until set, and three health points; TakeDamage deactivates the
 * object once health reaches zero.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public Notes currentNote = Notes.None;
    public int Health = 3;

    public void TakeDamage()
    {
        Health--;
        if (Health <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
