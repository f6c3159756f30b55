/*
 * Holds a note value and deactivates its own object when OpenLock is called.
 */
using UnityEngine;

public class Lock : MonoBehaviour
{
    public Notes Note;

    public void OpenLock()
    {
        gameObject.SetActive(false);
    }
}
