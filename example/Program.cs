// The start: does Unity's part (loads scenes, runs frames) and hands on the player's commands from stdin.
using System;
using UnityEngine.SceneManagement;
using UnityHost;

public static class Program
{
    public static void Main()
    {
        Host.BuildScene = Scenes.Build;
        SceneManager.LoadScene("Splash");
        Host.Frame();
        string line;
        while ((line = Console.ReadLine()) != null && Commands.Run(line)) { }
    }
}
