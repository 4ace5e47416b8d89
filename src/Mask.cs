/*
 * A mask item in the world. On Start it loads a sprite named after its MaskType. When its
 * InteractPickup reports a press, it hands the mask type to the interactor's MaskComponent and
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.InputSystem;

[RequireComponent(typeof(Collider2D))]
public class Mask : MonoBehaviour
{
    [SerializeField] private MaskType maskType;
    private InteractPickup _interactPickup;

    public MaskType MaskType => maskType;
    SpriteRenderer spriteRenderer;
    private Interaction _currentInteractor;

    private void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        LoadSprite();
    }
    
    private void OnEnable()
    {
        // An InteractPickup is required on this object; GetComponent would return null and the
        // next line would throw otherwise.
        _interactPickup = GetComponent<InteractPickup>();
        _interactPickup.handleInteractAction += HandleInteract;
    }

    private void OnDisable()
    {
        _interactPickup.handleInteractAction -= HandleInteract;
    }

    private void LoadSprite()
    {
        string maskName = maskType.ToString();
        // For example, a Cow mask loads the sprite at "Art Assets/Objects/Cow_Mask" from a
        // Resources folder.
        var sprite = Resources.Load<Sprite>("Art Assets/Objects/" + maskName + "_Mask");
        if (spriteRenderer != null && sprite != null)
        {
            spriteRenderer.sprite = sprite;
        }
        else
        {
            Debug.LogError("Sprite or SpriteRenderer not found!");
        }
    }
    
    private void HandleInteract(Interaction interaction)
    {
        CollectMask(interaction.gameObject);
    }

    private void CollectMask(GameObject picker)
    {
        // An interactor without a MaskComponent leaves the mask in place.
        if (picker.TryGetComponent(out MaskComponent maskComponent))
        {
            maskComponent.CollectMask(maskType);
            Destroy(gameObject);
        }
    }
}
