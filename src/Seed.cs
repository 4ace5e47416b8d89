/*
 * Seed pickup that only a player wearing the Chicken mask can collect.
 */
using UnityEngine;

public class Seed : Pickup
{
    private void Reset()
    {
        GetComponent<Collider2D>().isTrigger = true;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!other.CompareTag("Player"))
        {
            return;
        }

        // Searching parents finds the MaskComponent when a child collider of the player enters.
        MaskComponent maskComponent = other.GetComponentInParent<MaskComponent>();
        if (maskComponent == null)
        {
            return;
        }

        if (maskComponent.CurrentMaskType != MaskType.Chicken)
        {
            return;
        }

        // The MaskComponent's object is passed as the picker, not the entering collider's.
        PickupBy(maskComponent.gameObject);
    }
}
