/*
 * Reads its commands from standard input and answers on standard output. Main keeps only saved
 * choices it can check, loads the scene, and then hands each input line to Execute. Execute reads
 * the first word: "wait" runs the engine, "show" prints the scene, and any other word names an
 * object. For an object, Call searches the whole scene through All and Tree, matching either the
 * plain name or the full path built by Path. Call then uses the first component that declares the
 * method, and Parse turns the one argument into each parameter's type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game as the engine would: sets the menu's saved choices from key=value arguments, loads
/// the scene, then runs one command a line from standard input: "wait SECONDS", "show", or
/// "OBJECT METHOD [ARG]", a call as a button, an animation event or another script would make it.
/// </summary>
public static class Program
{
    /// <summary>
    /// These are the only keys accepted as arguments. Each one is stored with PlayerPrefs.SetInt,
    /// so each must be a whole number.
    /// </summary>
    static readonly string[] Choices = { "mode", "air", "advanced", "VehicleIndex", "CurrentLevel", "CurrentLevel_tankMode", "CurrentLevel_Air", "CurrentLevel_Advanced" };

    public static void Main(string[] args)
    {
        // With the invariant culture, "wait 1.5" and the printed numbers use a dot as the decimal
        // point on every machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        foreach (var arg in args)
        {
            // "mode=3" splits into two parts and is stored. "mode", "mode=3=4" and "mode=x" fail
            // the check below and are refused.
            var pair = arg.Split('=');
            if (pair.Length == 2 && Choices.Contains(pair[0]) && int.TryParse(pair[1], out int value)) PlayerPrefs.SetInt(pair[0], value);
            else Console.WriteLine("refused " + arg + ": the menu saves only " + string.Join(", ", Choices) + ", each as a whole number");
        }
        // The choices are stored before Load, which wakes the scene's active scripts. Any script
        // that reads PlayerPrefs when it wakes therefore sees them.
        Scene.Load();
        // Commands are read until the input ends, when ReadLine returns null.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine("> " + line);
            // Only input errors are caught here, so the loop goes on after them. Any other
            // exception ends the program.
            try { Execute(line); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) { Console.WriteLine("cannot read that: " + e.Message); }
        }
    }

    public static void Execute(string line)
    {
        // The limit of three parts keeps the rest of the line as one argument. For example, "gm
        // Method a b" gives "gm", "Method" and "a b".
        var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // "wait 1" runs 50 frames of 0.02 seconds. "wait" with no number fails at words[1] and is
        // reported by Main.
        if (words[0] == "wait") Engine.Run(float.Parse(words[1]));
        else if (words[0] == "show") Show();
        else Call(words[0], words[1], words.Length > 2 ? words[2] : "");
    }

    static void Call(string objectName, string methodName, string arg)
    {
        // DeclaredOnly limits the search to methods written on the component's own class, so
        // methods it inherits are not found.
        const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        // The first match in scene order wins. A full path such as
        // "Levelinfopanel/Levelinfopaneltext" picks out one object among several with the same
        // name.
        var go = All().FirstOrDefault(g => g.name == objectName || Path(g) == objectName);
        // When several components of the object declare the method, the first one in component
        // order receives the call.
        var target = go?.GetComponents<Component>().FirstOrDefault(c => c.GetType().GetMethod(methodName, any) != null);
        if (go == null) Console.WriteLine("no object " + objectName);
        else if (target == null) Console.WriteLine(objectName + " has no method " + methodName);
        else
        {
            var method = target.GetType().GetMethod(methodName, any);
            // Every parameter gets the same argument, and a method with no parameters ignores it.
            // An exception thrown inside the method is printed, while a parse failure goes on to
            // Main.
            try { method.Invoke(target, method.GetParameters().Select(p => Parse(p.ParameterType, arg)).ToArray()); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
        }
    }

    static object Parse(Type type, string arg)
    {
        // Strings are passed as given. Other types go through Convert.ChangeType, so an int
        // parameter with "x" or "" throws FormatException.
        if (type == typeof(string)) return arg;
        if (type != typeof(Vector3)) return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        // A vector is written as three numbers with commas, for example "1,0,2". Fewer than three
        // numbers fail at v[2] with IndexOutOfRangeException.
        var v = arg.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        return new Vector3(v[0], v[1], v[2]);
    }

    static void Show()
    {
        // Objects that are inactive, or whose parent is inactive, are left out of the listing.
        foreach (var go in All().Where(g => g.activeInHierarchy))
        {
            var text = go.GetComponent<Text>();
            var image = go.GetComponent<Image>();
            Console.WriteLine(Path(go) + " " + go.transform.position
                + (text != null ? " text \"" + text.text + "\"" : "")
                + (image != null ? " fill " + image.fillAmount.ToString(CultureInfo.InvariantCulture) + (image.sprite ? " sprite " + image.sprite.name : "") : ""));
        }
        // This line needs a loaded scene, because GameManager.instance is read without a null
        // check.
        var gm = GameManager.instance;
        Console.WriteLine("activePlayer " + gm.activePlayer.name + ", playerHealth " + gm.playerHealth + ", gameOver " + gm.gameOver);
    }

    static IEnumerable<GameObject> All() => Engine.Roots.SelectMany(Tree);

    /// <summary>
    /// Tree visits the objects depth first, each object before its children, so a parent is always
    /// listed before its children.
    /// </summary>
    static IEnumerable<GameObject> Tree(GameObject go) =>
        new[] { go }.Concat(Enumerable.Range(0, go.transform.childCount).SelectMany(i => Tree(go.transform.GetChild(i).gameObject)));

    static string Path(GameObject go) => go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
}
