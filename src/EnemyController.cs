/*
 * Each TakeDamage call removes one of three health points, and the third call deactivates the
 * object.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    public int Health = 3;

    public void TakeDamage(GameObject attacker)
    {
        Health--;
        if (Health <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
