using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the game as the example does: the menu's saved choices, the scene, its first frame.
/// </summary>
static class Game
{
    public static GameManager Start(params (string key, int value)[] choices)
    {
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in choices) PlayerPrefs.SetInt(key, value);
        Scene.Load();
        Engine.Run(Engine.Frame);
        return GameManager.instance;
    }

    public static GameObject Field(string name) => (GameObject)typeof(GameManager).GetField(name).GetValue(GameManager.instance);

    public static GameObject[] Clones() => Engine.Roots.Where(g => g.name.EndsWith("(Clone)")).ToArray();

    /// <summary>Enemies were made, each a clone of a prefab in the named GameManager array.</summary>
    public static void AssertClonesOf(string pool)
    {
        var prefabs = ((IEnumerable)typeof(GameManager).GetField(pool).GetValue(GameManager.instance)).Cast<UnityEngine.Object>().Select(p => p.name + "(Clone)");
        Assert.NotEmpty(Clones());
        Assert.All(Clones(), enemy => Assert.Contains(enemy.name, prefabs));
    }

    /// <summary>What the engine's devices print while the action runs.</summary>
    public static string Output(Action action)
    {
        var console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try { action(); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }
}
