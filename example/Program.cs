// The start of the game here: it does the engine host's part for the first scene. It loads the StartMenu
// scene, builds its objects from the game's real StartMenuController, runs frames (Start makes the GameManager),
// then sends each command-line argument as a message to the scene (a button's handler, e.g. OnPlayButtonClick)
// and runs a frame after each. The game's log goes to the console; at the end the loaded level is printed.
using System;
using System.Linq;
using EscapeEngine;
using EscapeEngine.UILogic;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Application.LoadLevel(GameConstants.SceneStartMenu);
        Host.Frame();

        GameObject startMenu = new GameObject("StartMenu");
        startMenu.AddComponent<StartMenuController>();
        Host.Frame();

        foreach (string message in args)
        {
            Console.WriteLine("> " + message);
            startMenu.SendMessage(message);
            Host.Frame();
        }

        Console.WriteLine("Loaded level: " + Application.loadedLevelName);
        Console.WriteLine("Actual pack: " + PackConfigManager.Instance.ActualPackIndex);
        Console.WriteLine("Back targets: " + string.Join(", ", GameManager.Instance.lastTransition.Select(t => t.Key + "=" + t.Value)));
    }
}
