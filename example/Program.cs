/*
 * Runs the example interactively by building one ExampleScene and stepping a first empty frame, so
 * every active component starts before any input. It then steps one frame per console line and
 * prints a one-line status after each. The loop ends when Application.quitting has fired or input
 * runs out. The flag is checked before the next read, so the frame that quit still prints its
 * status.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The example host: builds the scene, runs one frame at start and one per typed line, and prints
/// a status line after each frame, until exit is pressed or input ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Keeps status numbers with a dot, e.g. 0.5 rather than 0,5.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        bool quit = false;
        Application.quitting += () => quit = true;
        ExampleScene scene = new ExampleScene();
        scene.Run("");
        PrintStatus(scene);
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            scene.Run(line);
            PrintStatus(scene);
        }
    }

    private static void PrintStatus(ExampleScene scene)
    {
        MaskComponent maskComponent = scene.player.GetComponent<MaskComponent>();
        Vector3 position = scene.player.transform.position;
        // The 0.## format drops trailing zeros: 0.5 prints as 0.5 and 1.234 as 1.23.
        List<string> parts = new List<string>
        {
            $"player ({position.x:0.##}, {position.y:0.##}) {scene.player.GetComponent<Animator>().currentState}, " +
            $"wearing {maskComponent.CurrentMaskType}, found [{string.Join(", ", maskComponent.masksFound)}]"
        };
        if (scene.prompt.gameObject.activeSelf)
        {
            parts.Add($"prompt \"{scene.prompt.text}\"");
        }

        if (scene.bubble.activeSelf)
        {
            parts.Add($"bubble \"{scene.dialogueText.text}\" [{scene.keyLabel.text}] {scene.bubble.GetComponent<Animator>().currentState}");
        }

        // Built objects no longer in the scene were destroyed, e.g. a mask after it was picked up.
        List<string> gone = scene.built.Where(gameObject => !SceneManager.Objects.Contains(gameObject)).Select(gameObject => gameObject.name).ToList();
        if (gone.Count > 0)
        {
            parts.Add("gone: " + string.Join(", ", gone));
        }

        parts.Add("door " + (scene.door.GetComponent<Collider2D>().isTrigger ? "open" : "solid"));
        Console.WriteLine(string.Join(" | ", parts));
    }
}
