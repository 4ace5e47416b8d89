/*
 * Builds a playable scene entirely in code and drives it one frame per text command. The
 * constructor clears the shared scene, creates each object inactive with an optional Collider2D,
 * attaches components and fills their fields by reflection, and only then activates the objects.
 * Run turns a command into an input press or a started or ended contact. It then always sets the
 * move value and steps one frame, so Start, stay messages and Update follow whatever the command
 * set off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds in code the scene that the editor would hold, and runs one frame per typed line as the
/// host does.
/// </summary>
public class ExampleScene
{
    /// <summary>
    /// Seconds per frame passed to SceneManager.Step; tests scale expected distances by it.
    /// </summary>
    public const float FrameTime = 0.1f;

    /// <summary>
    /// Four bindings in w, a, s, d order, but the direction itself comes from Run through
    /// Keyboard.Hold, not from these paths.
    /// </summary>
    public readonly InputAction move = new InputAction("<Keyboard>/w", "<Keyboard>/a", "<Keyboard>/s", "<Keyboard>/d");
    public readonly InputAction interact = new InputAction("<Keyboard>/e");
    public readonly InputAction exit = new InputAction("<Keyboard>/escape");
    /// <summary>
    /// Every object made by Build, in creation order; the constructor activates from it and the
    /// host lists destroyed entries from it.
    /// </summary>
    public readonly List<GameObject> built = new List<GameObject>();
    public readonly GameObject player;
    public readonly GameObject door;
    public readonly GameObject bubble;
    public readonly TextMeshProUGUI prompt;
    public readonly TextMeshProUGUI dialogueText;
    public readonly TextMeshProUGUI keyLabel;

    /// <summary>
    /// Serialized fields are set while each object is inactive, so OnEnable sees them, as after a
    /// scene load.
    /// </summary>
    public ExampleScene()
    {
        // Drops objects and contacts left by an earlier scene, so each new instance starts from an
        // empty scene.
        SceneManager.NewScene();
        // One reference shared by the player, each mask and bob, so a single press of e performs
        // the same action for all of them.
        InputActionReference interactReference = InputActionReference.Create(interact);

        // false gives a solid collider, so the player's contact with the solid door is a collision
        // that gets a stay message every frame.
        player = Build("Player", false);
        player.tag = "Player";
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        AudioPlaying audioPlaying = player.AddComponent<AudioPlaying>();
        audioPlaying.soundEffectClip = new AudioClip { name = "maskChange" };
        PlayerMovement playerMovement = player.AddComponent<PlayerMovement>();
        Set(playerMovement, "moveAction", InputActionReference.Create(move));
        Set(playerMovement, "exitAction", InputActionReference.Create(exit));
        Set(player.AddComponent<MaskComponent>(), "_audioPlaying", audioPlaying);
        player.AddComponent<Interaction>().interactAction = interactReference;

        // No collider: the prompt is only shown and hidden, and it stays inactive after
        // construction.
        prompt = Build("Prompt", null).AddComponent<TextMeshProUGUI>();
        // One trigger mask per MaskType except None, named like ChickenMask, all writing to the
        // one shared prompt.
        foreach (MaskType maskType in Enum.GetValues<MaskType>().Where(maskType => maskType != MaskType.None))
        {
            GameObject mask = Build(maskType + "Mask", true);
            mask.AddComponent<SpriteRenderer>();
            InteractPickup interactPickup = mask.AddComponent<InteractPickup>();
            Set(interactPickup, "promptText", prompt);
            interactPickup.interactAction = interactReference;
            Set(mask.AddComponent<Mask>(), "maskType", maskType);
        }

        door = Build("Door", false);
        door.AddComponent<DoorMaskGate>();
        Build("Seed", true).AddComponent<Seed>();
        Build("Collectible", true).AddComponent<Collectible>();
        Build("Pickup", true).AddComponent<Pickup>();

        GameObject bob = Build("bob", true);
        bob.AddComponent<Interaction>().interactAction = interactReference;
        Talking talking = bob.AddComponent<Talking>();
        // The bubble stays inactive after construction, and DialogueText and KeyLabel are parented
        // to it; activeInHierarchy checks the parent, so they are left out of frame steps until it
        // is shown.
        bubble = Build("Bubble", null);
        bubble.AddComponent<Animator>();
        dialogueText = Build("DialogueText", null).AddComponent<TextMeshProUGUI>();
        keyLabel = Build("KeyLabel", null).AddComponent<TextMeshProUGUI>();
        dialogueText.transform.parent = bubble.transform;
        keyLabel.transform.parent = bubble.transform;
        Set(talking, "characterName", CharacterName.bob);
        Set(talking, "image", bubble.AddComponent<Image>());
        Set(talking, "dialogueText", dialogueText);
        Set(talking, "inputButtonText", keyLabel);
        Set(talking, "_animationClip", new AnimationClip { name = "bounce" });

        // Activates in build order once all fields are set; the prompt and bubble remain hidden
        // until game code shows them.
        foreach (GameObject gameObject in built.Where(gameObject => gameObject != prompt.gameObject && gameObject != bubble))
        {
            gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Sets a serialized field, private ones included, as a scene load does.
    /// </summary>
    public static void Set(Component component, string field, object value) =>
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);

    /// <summary>
    /// Searches only objects not yet destroyed, so it returns null once Destroy has removed one.
    /// </summary>
    public static GameObject Find(string name) => SceneManager.Objects.FirstOrDefault(gameObject => gameObject.name == name);

    /// <summary>
    /// One frame for a typed line: w, a, s, d hold that direction; e and esc press interact and
    /// exit; enter NAME and leave NAME start and stop the player's contact with NAME.
    /// </summary>
    public void Run(string line)
    {
        // Splits at the first space only: "enter bob" gives ["enter", "bob"], a name may keep its
        // spaces, and a bare "enter" gives one word.
        string[] words = line.Trim().Split(' ', 2);
        // Null when there is no name, no such object, or no Collider2D on it, e.g. "enter Prompt";
        // enter and leave then fall to the default case.
        Collider2D other = words.Length == 2 ? Find(words[1])?.GetComponent<Collider2D>() : null;
        Vector2 direction = new Vector2(0, 0);
        switch (words[0])
        {
            case "":
                break;
            case "w":
                direction = new Vector2(0, 1);
                break;
            case "a":
                direction = new Vector2(-1, 0);
                break;
            case "s":
                direction = new Vector2(0, -1);
                break;
            case "d":
                direction = new Vector2(1, 0);
                break;
            case "e":
                // Performed fires at once, before this frame's Step, and only while the action is
                // enabled.
                Keyboard.Press(interact);
                break;
            case "esc":
                Keyboard.Press(exit);
                break;
            case "enter" when other != null:
                // The player's collider is always first, so leave must name the same object for
                // EndContact to find the contact.
                Physics2D.BeginContact(player.GetComponent<Collider2D>(), other);
                break;
            case "leave" when other != null:
                Physics2D.EndContact(player.GetComponent<Collider2D>(), other);
                break;
            default:
                Console.WriteLine("unknown command or name: " + line);
                break;
        }

        // Runs after every command, so any line other than w, a, s or d holds a zero vector and
        // the player stops.
        Keyboard.Hold(move, direction);
        SceneManager.Step(FrameTime);
    }

    private GameObject Build(string name, bool? trigger)
    {
        GameObject gameObject = new GameObject(name);
        // Deactivated before any component is added, so AddComponent sends no OnEnable until the
        // constructor activates the object.
        gameObject.SetActive(false);
        if (trigger.HasValue)
        {
            // true makes a trigger and false a solid collider.
            gameObject.AddComponent<Collider2D>().isTrigger = trigger.Value;
        }

        built.Add(gameObject);
        return gameObject;
    }
}
