/*
 * Turns presses of one input action into a plain Interacted event. The action is enabled and
 * hooked while the component is enabled, then unhooked and disabled when it is disabled.
 */
using System;
using UnityEngine;
using UnityEngine.InputSystem;

public class Interaction : MonoBehaviour
{
    [SerializeField] public InputActionReference interactAction;

    public event Action Interacted;

    private void OnEnable()
    {
        if (interactAction == null)
        {
            return;
        }

        // Enabling the shared action here also enables it for any other holder of the same
        // reference.
        interactAction.action.Enable();
        interactAction.action.performed += HandleInteract;
    }

    private void OnDisable()
    {
        if (interactAction == null)
        {
            return;
        }

        interactAction.action.performed -= HandleInteract;
        interactAction.action.Disable();
    }

    private void HandleInteract(InputAction.CallbackContext context)
    {
        // Listeners get no input context, just a signal that the action was performed.
        Interacted?.Invoke();
    }
}
