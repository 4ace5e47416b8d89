/*
 * Shows a dialogue box while a Player-tagged collider is in range. Entering sets the first line
 * and shows the interact binding, then replays a bounce animation. Each Interacted event from the
 * Interaction on this object switches to the second line while the player is in range.
 */
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class Talking : MonoBehaviour
{
    [SerializeField] private CharacterName characterName;
    [SerializeField] private Image image;
    [SerializeField] private TextMeshProUGUI dialogueText;
    [SerializeField] private TextMeshProUGUI inputButtonText;
    [SerializeField] private AnimationClip _animationClip;
    /// <summary>
    /// It is subscribed in Start and unsubscribed in OnDestroy, so an Interaction must be on this
    /// object.
    /// </summary>
    private Interaction _interaction;
    private bool isPlayerInRange;
    private Animator animator;

    void Start()
    {
        _interaction = GetComponent<Interaction>();
        _interaction.Interacted += AdvanceDialogue;
        animator = image.GetComponent<Animator>();
    }

    private void OnDestroy()
    {
        _interaction.Interacted -= AdvanceDialogue;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            isPlayerInRange = true;
            dialogueText.text = "Well well well, look what the life dragged in.";
            // The guard skips the binding label when the action has no bindings, which
            // GetBindingDisplayString(0) needs.
            if (_interaction.interactAction.action.bindings.Count>0)
            {
                string bindingText = _interaction.interactAction.action.GetBindingDisplayString(0);
                inputButtonText.text = bindingText;   
            }
            // Re-entering resets the text to the first line.
            image.gameObject.SetActive(true);
            Bounce();
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            isPlayerInRange = false;
            image.gameObject.SetActive(false);
        }
    }

    private void Bounce()
    {
        // Layer -1 and normalized time 0 restart the clip from its start on each call.
        animator.Play(_animationClip.name, -1, 0);
    }

    void AdvanceDialogue()
    {
        // Presses out of range are ignored, and repeat presses just bounce again with the same
        // line.
        if (isPlayerInRange)
        {
            dialogueText.text = "What's your thing?";
            Bounce();
        }
    }
}
