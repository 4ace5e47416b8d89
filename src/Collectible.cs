/*
 * Removes itself when a Player-tagged collider enters its trigger; subclasses may override
 * Collect.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class Collectible : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            Collect(other.gameObject);
        }
    }

    protected virtual void Collect(GameObject collector)
    {
        Destroy(gameObject);
    }
}
