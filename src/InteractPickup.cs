/*
 * Shows an interact prompt while a Player-tagged object with an Interaction is inside the trigger.
 * Meanwhile it subscribes to that Interaction's Interacted event, and on each press it forwards
 * the interactor to whoever set handleInteractAction. It then may destroy itself. Leaving the
 * trigger or being destroyed unsubscribes.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;

public class InteractPickup : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI promptText;
    [SerializeField] public InputActionReference interactAction;
    [SerializeField] private bool destroyOnPickup = true;
    
    private Interaction currentInteractor;
    /// <summary>
    /// Set by another component on this object; if it is null, a press only logs a warning.
    /// </summary>
    public Action<Interaction> handleInteractAction;

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset, so the trigger flag is
    /// set up once there.
    /// </summary>
    private void Reset()
    {
        GetComponent<Collider2D>().isTrigger = true;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!other.CompareTag("Player") || !other.TryGetComponent(out Interaction player)) return;
        
        // A second player entering replaces this reference without unsubscribing the first.
        currentInteractor = player;
        currentInteractor.Interacted += HandleInteract;

        // Shows the display text of the action's first binding, so the action needs at least one
        // binding.
        string bindingText = interactAction.action.GetBindingDisplayString(0);
        promptText.text = bindingText;
        
        promptText.gameObject.SetActive(true);
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        // Only the tracked interactor leaving hides the prompt; other objects leaving are ignored.
        if (currentInteractor != null && other.gameObject == currentInteractor.gameObject)
        {
            currentInteractor.Interacted -= HandleInteract;
            currentInteractor = null;

            promptText.text = null;
            promptText.gameObject.SetActive(false);
        }
    }

    private void HandleInteract()
    {
        if (currentInteractor == null)
        {
            return;
        }

        if (handleInteractAction == null)
        {
            Debug.LogWarning("InteractPickup handleInteractAction is null");
            return;
        }

        // The handler runs before the optional Destroy, so it still sees a live object.
        handleInteractAction?.Invoke(currentInteractor);

        if (destroyOnPickup)
        {
            Destroy(gameObject);
        }
    }
    
    private void OnDestroy()
    {
        // Unsubscribing here keeps the Interaction from calling into a destroyed pickup.
        if( currentInteractor != null )
        {
            currentInteractor.Interacted -= HandleInteract;
        }
    }
}
