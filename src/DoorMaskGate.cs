/*
 * Lets a player through a door only while they wear one chosen mask. Each enter and stay contact
 * looks for a MaskComponent on either collider, directly or on a parent, and compares its current
 * mask with the required one. On a match, the door's collider becomes a trigger. When a masked
 * object leaves, collision between the pair is turned back on.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class DoorMaskGate : MonoBehaviour
{
    /// <summary>
    /// Set per door in the inspector; Chicken unless changed there.
    /// </summary>
    [SerializeField] private MaskType requiredMask = MaskType.Chicken;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        UpdateCollision(collision);
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        UpdateCollision(collision);
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        // Contacts without a MaskComponent on either side are ignored.
        if (!TryGetMask(collision, out Collider2D playerCollider, out MaskComponent _))
        {
            return;
        }

        // Clears any ignore flag for this pair of colliders; objects without a mask never reach
        // this line.
        Physics2D.IgnoreCollision(collision.collider, collision.otherCollider, false);
    }

    private void UpdateCollision(Collision2D collision)
    {
        if (!TryGetMask(collision, out Collider2D playerCollider, out MaskComponent maskComponent))
        {
            return;
        }

        // Turns the door's own collider into a trigger, so physics stops blocking the player from
        // then on.
        if (maskComponent.CurrentMaskType == requiredMask)
        {
            // Once the collider is a trigger, Unity sends trigger messages instead of collision
            // messages, so none of the collision handlers here run for it.
            collision.otherCollider.isTrigger = true;
        }
    }

    /// <summary>
    /// Either side of the contact may be the player, so both colliders are checked, the touching
    /// collider first.
    /// </summary>
    private bool TryGetMask(
        Collision2D collision,
        out Collider2D playerCollider,
        out MaskComponent maskComponent)
    {
        if (TryGetMaskFromCollider(collision.collider, out maskComponent))
        {
            playerCollider = collision.collider;
            return true;
        }

        if (TryGetMaskFromCollider(collision.otherCollider, out maskComponent))
        {
            playerCollider = collision.otherCollider;
            return true;
        }

        playerCollider = null;
        maskComponent = null;
        return false;
    }

    private bool TryGetMaskFromCollider(Collider2D collider2D, out MaskComponent maskComponent)
    {
        // A null collider means no mask, and the out value is set to null before the early return.
        if (collider2D == null)
        {
            maskComponent = null;
            return false;
        }

        if (!collider2D.TryGetComponent(out maskComponent))
        {
            // The fallback finds a MaskComponent on the player's root when the contact is a child
            // collider.
            maskComponent = collider2D.GetComponentInParent<MaskComponent>();
        }

        return maskComponent != null;
    }
}
