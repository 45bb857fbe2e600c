using System;
using UnityEngine;

/// <summary>
/// The start: registers the game's scenes, opens the loading screen and plays typed commands.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Scenes.Register();
        Engine.Boot("Loading");
        Engine.Run(Console.In);
    }
}
