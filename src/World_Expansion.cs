/*
 * Once Expand is called, fades out every child sprite of this world frame by frame, then activates
 * the next world and destroys this one four seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class World_Expansion : MonoBehaviour
{
    public GameObject next_world;
    Color fade;
    float timer = 0;

    private SpriteRenderer[] SpriteRenderers;
    private void Start()
    {
        SpriteRenderers = GetComponentsInChildren<SpriteRenderer>();
    }

    public void Expand()
    {
        StartCoroutine(DoExpand());
    }

    IEnumerator DoExpand()
    {
        while (true)
        {
            yield return null;

            for (int i = 0; i < SpriteRenderers.Length; i++)
            {
                fade = SpriteRenderers[i].color;
                fade.a /= 1.1f;
                SpriteRenderers[i].color = fade;
            }
            Debug.Log("DoExpansion");

            // Only the last renderer's alpha is tested. Dividing by 1.1 each frame takes an alpha
            // of 1 below 0.01 after 49 frames.
            if (fade.a <= 0.01)
            {
                next_world.SetActive(true);
                yield return new WaitForSeconds(4f);
                Destroy(gameObject);
            }
        }
    }
}
