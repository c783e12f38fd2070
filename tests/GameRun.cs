// Starts the game through the example's own start and drives it with the example's commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Velnotia.CrossPromo;
using Object = UnityEngine.Object;

public abstract class GameRun
{
    protected readonly string saves = Directory.CreateTempSubdirectory().FullName;

    /// <summary>Saves written before the run starts, as an earlier run would have left them.</summary>
    protected void Saved(string key, object value)
    {
        Host.Reset();
        Application.persistentDataPath = saves;
        if (value is int i) PlayerPrefs.SetInt(key, i); else PlayerPrefs.SetString(key, (string)value);
    }

    protected void Start(string promoUrl = null)
    {
        LevelManager.levelnum = 0;
        CrossPromoController.AdShown = false;
        Example.Start(saves, promoUrl);
    }

    /// <summary>From the menu into level n of "GamePlay 1", started.</summary>
    protected void Level(int n)
    {
        Start();
        Do("click LevelManager.LoadLevel " + n, "wait 2.1");
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Example.Run(command);
    }

    /// <summary>What the game prints meanwhile.</summary>
    protected static string Output(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>An object of the scene by name, active or not.</summary>
    protected static GameObject Find(string name) =>
        Object.FindObjectsOfType<Transform>().SelectMany(t => Tree(t.root)).FirstOrDefault(t => t.name == name)?.gameObject;

    static System.Collections.Generic.IEnumerable<Transform> Tree(Transform t) =>
        new[] { t }.Concat(Enumerable.Range(0, t.childCount).SelectMany(i => Tree(t.GetChild(i))));

    protected static int Panel => GuiManager.instance.currentPanel;
    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
}
