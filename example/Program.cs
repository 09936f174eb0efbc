using System;
using TMPro;
using UnityEngine;

/// <summary>
/// The start: does the host's part for the scenes of this commit. Loads the scene named by the
/// argument, runs five seconds of frames and prints where it ended and the texts on screen.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Host.Load(args.Length > 0 ? args[0] : "InitLoading");
        Host.Run(5);
        Console.WriteLine("Scene: " + Application.loadedLevelName);
        foreach (TextMeshProUGUI text in Host.FindAll<TextMeshProUGUI>())
            if (text.gameObject.activeInHierarchy && !string.IsNullOrEmpty(text.text))
                Console.WriteLine(text.name + ": " + text.text);
        foreach (string text in GUI.Texts)
            Console.WriteLine(text);
    }
}
