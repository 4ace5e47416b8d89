/*
 * Checks the game end to end by typing the host's commands into a fresh ExampleScene and
 * inspecting objects, animator states, colliders and captured console output. xUnit makes a new
 * instance per test, so each test builds its own scene and runs one empty frame first. Parallel
 * runs are disabled because the scene, contacts, console writer and quit event are static and
 * shared.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the game does, each run through the example's own scene as its host runs it.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Bob's first line, which must match the bubble's text exactly.
    /// </summary>
    private const string Greeting = "Well well well, look what the life dragged in.";

    private readonly StringWriter output = new StringWriter();
    /// <summary>
    /// Field initializers run before the constructor body, so the scene is built before
    /// Console.SetOut takes effect.
    /// </summary>
    private ExampleScene scene = new ExampleScene();

    public GameTests()
    {
        Console.SetOut(output);
        // The first frame runs Start, e.g. masks loading their art, before any test command.
        Run("");
    }

    private MaskComponent Masks => scene.player.GetComponent<MaskComponent>();
    private string PlayerState => scene.player.GetComponent<Animator>().currentState;
    private bool DoorOpen => scene.door.GetComponent<Collider2D>().isTrigger;

    private void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            scene.Run(line);
        }
    }

    private static bool Gone(string name) => ExampleScene.Find(name) == null;

    [Fact]
    public void WalkingMovesThePlayerAndStoppingFacesTheLastDirection()
    {
        Run("d");
        // One frame holding d should move x by 5 × 0.1 = 0.5, compared to 5 decimal places.
        Assert.Equal(5f * ExampleScene.FrameTime, scene.player.transform.position.x, 5);
        // State names join the worn mask with the motion, here None followed by runRight.
        Assert.Equal("NonerunRight", PlayerState);

        Run("");
        Assert.Equal("NoneidleRight", PlayerState);
    }

    [Fact]
    public void ExitQuits()
    {
        bool quit = false;
        Application.quitting += () => quit = true;

        Run("esc");

        Assert.True(quit);
    }

    [Fact]
    public void InteractingInsideAMaskCollectsAndWearsIt()
    {
        Run("enter ChickenMask");
        Assert.True(scene.prompt.gameObject.activeSelf);
        // E is the display string of the <Keyboard>/e binding.
        Assert.Equal("E", scene.prompt.text);

        Run("e");

        Assert.Equal(MaskType.Chicken, Masks.CurrentMaskType);
        Assert.Equal(new[] { MaskType.Chicken }, Masks.masksFound);
        Assert.Equal("ChickenidleBack", PlayerState);
        // Exactly one output line, so the clip plays once per pickup.
        Assert.Single(output.ToString().Split('\n'), line => line.Contains("sound: maskChange"));
        Assert.Contains("Mask set to: Chicken", output.ToString());
        Assert.True(Gone("ChickenMask"));
    }

    [Fact]
    public void LeavingAMaskHidesThePromptAndInteractCollectsNothing()
    {
        // Each line is its own frame, so the e press comes after the contact has ended.
        Run("enter ChickenMask", "leave ChickenMask", "e");

        Assert.False(scene.prompt.gameObject.activeSelf);
        Assert.Null(scene.prompt.text);
        Assert.Empty(Masks.masksFound);
        Assert.False(Gone("ChickenMask"));
    }

    [Fact]
    public void ASecondMaskReplacesTheWornOne()
    {
        Run("enter ChickenMask", "e", "enter CowMask", "e");

        Assert.Equal(MaskType.Cow, Masks.CurrentMaskType);
        Assert.Equal(new[] { MaskType.Chicken, MaskType.Cow }, Masks.masksFound);
    }

    [Fact]
    public void EachMaskGetsItsArtAtStart()
    {
        // Needs a matching file under Resources beside the test build output, since Resources.Load
        // names the sprite after that file.
        Assert.Equal("Chicken_Mask", ExampleScene.Find("ChickenMask").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void AMaskWithoutArtLogsAndGetsNoSprite()
    {
        // This second scene has not run Start yet, so the maskType set here is what its masks'
        // Start sees.
        scene = new ExampleScene();
        ExampleScene.Set(ExampleScene.Find("CowMask").GetComponent<Mask>(), "maskType", MaskType.None);

        Run("");

        Assert.Null(ExampleScene.Find("CowMask").GetComponent<SpriteRenderer>().sprite);
        Assert.Contains("Sprite or SpriteRenderer not found!", output.ToString());
    }

    [Fact]
    public void TheDoorLetsTheChickenThroughAndLeavingRestoresContact()
    {
        Collider2D door = scene.door.GetComponent<Collider2D>();
        Collider2D player = scene.player.GetComponent<Collider2D>();
        Run("enter ChickenMask", "e", "enter Door");
        Assert.True(DoorOpen);
        Assert.False(player.isTrigger);

        Physics2D.IgnoreCollision(door, player);
        // The contact began while the door was still solid, so leaving sends OnCollisionExit2D,
        // where the ignore is expected to be undone.
        Run("leave Door");

        Assert.False(Physics2D.GetIgnoreCollision(door, player));
    }

    [Fact]
    public void TheDoorStaysSolidForAnotherMaskAndOpensOnALaterFrameOfStaying()
    {
        // Wearing the cow leaves the door solid, and the collision contact stays open.
        Run("enter CowMask", "e", "enter Door");
        Assert.False(DoorOpen);

        // The e frame's Step delivers a stay message to the open contact after the chicken is
        // worn, which is what should open the door.
        Run("enter ChickenMask", "e");

        Assert.True(DoorOpen);
    }

    [Fact]
    public void TheSeedIsTakenAsAChicken()
    {
        Run("enter ChickenMask", "e", "enter Seed");

        Assert.True(Gone("Seed"));
    }

    [Fact]
    public void TheSeedStaysWithoutTheChickenMask()
    {
        Run("enter CowMask", "e", "enter Seed");

        Assert.False(Gone("Seed"));
    }

    [Fact]
    public void ThePlayerTouchingCollectsTheCollectibleAndThePickup()
    {
        Run("enter Collectible", "enter Pickup");

        Assert.True(Gone("Collectible"));
        Assert.True(Gone("Pickup"));
    }

    [Fact]
    public void AnotherColliderLeavesTheCollectible()
    {
        // A new GameObject joins the scene active, with a solid collider and the default tag,
        // unlike the player.
        Collider2D rock = new GameObject("Rock").AddComponent<Collider2D>();

        // Contact with a trigger sends OnTriggerEnter2D at once, without a frame step.
        Physics2D.BeginContact(rock, ExampleScene.Find("Collectible").GetComponent<Collider2D>());

        Assert.False(Gone("Collectible"));
    }

    [Fact]
    public void TalkingShowsTheBubbleAdvancesAndHides()
    {
        Run("enter bob");
        Assert.True(scene.bubble.activeSelf);
        Assert.Equal(Greeting, scene.dialogueText.text);
        Assert.Equal("E", scene.keyLabel.text);
        // The bubble's animator state is the name of the clip set in the scene.
        Assert.Equal("bounce", scene.bubble.GetComponent<Animator>().currentState);

        Run("e");
        Assert.Equal("What's your thing?", scene.dialogueText.text);

        Run("leave bob");
        Assert.False(scene.bubble.activeSelf);
    }

    [Fact]
    public void InteractOutOfRangeLeavesTheBubbleText()
    {
        // The e press comes after contact with bob ended, so the text must not advance.
        Run("enter bob", "leave bob", "e");

        Assert.Equal(Greeting, scene.dialogueText.text);
    }
}
