// The start program: does the host's part for the game's scripts. It sets the data folder, builds the
// boot scene, runs the player loop and reads commands from standard input, one a line:
// tap NAME, key escape, wait SECONDS, show, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

string data = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("ESCAPE_DATA");
if (string.IsNullOrEmpty(data))
    data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".escape-machine-city");
Directory.CreateDirectory(data);
Player.dataPath = data;

BootScene.Build();
Player.Run(5);

string line;
while (!Player.quitRequested && (line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    string arg = words.Length > 1 ? words[1].Trim() : "";
    switch (words[0])
    {
        case "tap":
            Tap(arg);
            Player.Run(5);
            break;
        case "key":
            if (arg == "escape") Player.Key(KeyCode.Escape);
            else Console.WriteLine("unknown key: " + arg);
            Player.Run(5);
            break;
        case "wait":
            Player.Run(float.Parse(arg, CultureInfo.InvariantCulture));
            break;
        case "show":
            foreach (Transform root in Roots()) Show(root, 0);
            break;
        case "quit":
            return;
        default:
            Console.WriteLine("unknown command: " + line);
            break;
    }
}
if (Player.quitRequested) Console.WriteLine("The game quit.");

// The objects at the top of the hierarchy, in the order they were made.
static List<Transform> Roots()
{
    var roots = new List<Transform>();
    foreach (Transform t in Resources.FindObjectsOfTypeAll<Transform>())
        if (t.parent == null && t.gameObject.activeInHierarchy) roots.Add(t);
    return roots;
}

// Prints the active objects under t, one a line, indented by depth, with their text if they have one.
static void Show(Transform t, int depth)
{
    if (!t.gameObject.activeInHierarchy) return;
    Text text = t.GetComponent<Text>();
    Console.WriteLine(new string(' ', depth * 2) + t.name + (text != null ? " \"" + text.text + "\"" : ""));
    for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
}

// Collects the active objects named NAME, or whose path ends with NAME ("levelMenu/playButton").
static void Find(Transform t, string path, string name, List<GameObject> found)
{
    if (!t.gameObject.activeInHierarchy) return;
    path = path + "/" + t.name;
    if (path.EndsWith("/" + name)) found.Add(t.gameObject);
    for (int i = 0; i < t.childCount; i++) Find(t.GetChild(i), path, name, found);
}

// Clicks the object's button, or taps the object through the mouse. Of several objects with that name
// the last in the hierarchy is taken, as it is drawn on top of the others.
static void Tap(string name)
{
    var found = new List<GameObject>();
    foreach (Transform root in Roots()) Find(root, "", name, found);
    if (found.Count == 0)
    {
        Console.WriteLine("No active object is named " + name + ".");
        return;
    }
    GameObject target = found[found.Count - 1];
    Button button = target.GetComponent<Button>();
    if (button == null) Player.Tap(target);
    else if (!button.enabled) Console.WriteLine(name + " is disabled.");
    else
    {
        // As the event system does, an exception in a click handler is logged and the game goes on.
        try { button.onClick.Invoke(); }
        catch (Exception e) { Console.Error.WriteLine(e); }
    }
}
