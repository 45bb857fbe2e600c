using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game with the example's scenes, as the start command does, in a data folder of its own,
/// and keeps what the engine prints.
/// </summary>
static class Play
{
    public static StringWriter Log;

    public static void Start(string scene = "GameMenu", string folder = null)
    {
        Application.persistentDataPath = folder ?? Directory.CreateTempSubdirectory().FullName;
        GV.Instance.CanoSpeed = 3.5f;
        GV.Instance.CurPlayerScore = 0;
        Engine.Out = Log = new StringWriter();
        Scenes.Register();
        Engine.Boot(scene);
        Engine.Frame();
    }

    /// <summary>From the menu into a run.</summary>
    public static void Run()
    {
        Start();
        Engine.Click("Male");
        Engine.Frame();
    }

    public static GameObject Find(string name) => GameObject.Find(name);

    public static string Text(string name) => Find(name).GetComponent<Text>().text;

    public static string Image(string name)
    {
        Image image = Find(name).GetComponent<Image>();
        return (image.overrideSprite ?? image.sprite).name;
    }

    public static string Sprite(string name) => Find(name).GetComponent<SpriteRenderer>().sprite.name;

    /// <summary>Runs frames until the spawner has put an object of that name on screen.</summary>
    public static GameObject WaitFor(string name)
    {
        for (int frame = 0; frame < 30000 && Find(name) == null; frame++) Engine.Frame();
        return Find(name);
    }

    public static void PickCoin()
    {
        WaitFor("Coin(Clone)");
        Engine.Touch("Player", "Coin(Clone)");
    }

    public static int Spawned => Engine.Screen().Split('\n').Count(line => line.Contains("(Clone)"));
}
