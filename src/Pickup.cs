/*
 * Base pickup that runs the OnPickup hook for a Player-tagged collider and then, if set, destroys
 * itself.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class Pickup : MonoBehaviour
{
    [SerializeField] private bool destroyOnPickup = true;

    private void Reset()
    {
        GetComponent<Collider2D>().isTrigger = true;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            PickupBy(other.gameObject);
        }
    }

    /// <summary>
    /// OnPickup runs before Destroy, so an override still has a live object.
    /// </summary>
    public void PickupBy(GameObject picker)
    {
        OnPickup(picker);

        if (destroyOnPickup)
        {
            Destroy(gameObject);
        }
    }
    

    /// <summary>
    /// Empty by default; subclasses override it to add an effect.
    /// </summary>
    protected virtual void OnPickup(GameObject picker)
    {
    }
}
