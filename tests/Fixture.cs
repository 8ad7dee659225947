// Shared fixture helpers: the boot scene from host/, a clean slate for the project's statics, and
// level scenes built in code (the LevelN component, its closeups, named tap objects) entered through
// Game.GotoLevel as the player enters them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

[assembly: FreshBoot]

/// <summary>Before each test: the next Fixture.Enter boots afresh unless the test boots itself.</summary>
[AttributeUsage(AttributeTargets.Assembly)]
public class FreshBootAttribute : Xunit.Sdk.BeforeAfterTestAttribute
{
    public override void Before(MethodInfo methodUnderTest)
    {
        Fixture.booted = false;
    }
}

public static class Fixture
{
    static Dictionary<FieldInfo, object> initialStatics;
    internal static bool booted;

    public static string DataPath { get { return Player.dataPath; } }

    /// <summary>A fresh start: engine reset, the project's statics as at load, a new data folder, the boot scene run to the start screen.</summary>
    public static Main Boot(bool keepData = false)
    {
        Player.Reset();
        ResetStatics();
        if (!keepData)
        {
            Player.dataPath = Path.Combine(Path.GetTempPath(), "escape-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Player.dataPath);
        }
        Main main = BootScene.Build();
        Player.Run(2);
        booted = true;
        return main;
    }

    /// <summary>A fresh start whose save holds that record, so level select stands at the next level, as when the player picks it there.</summary>
    public static Main BootAt(int record)
    {
        Boot();
        Model.lastCompleteLevel = record;
        SaveLoad.Save();
        return Boot(true);
    }

    static void ResetStatics()
    {
        var fields = typeof(Main).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && !f.IsInitOnly);
        if (initialStatics == null)
        {
            initialStatics = new Dictionary<FieldInfo, object>();
            foreach (FieldInfo f in fields)
            {
                RuntimeHelpers.RunClassConstructor(f.DeclaringType.TypeHandle);
                object v = f.GetValue(null);
                if (v == null || v is string || f.FieldType.IsPrimitive || f.FieldType.IsEnum) initialStatics[f] = v;
            }
        }
        foreach (FieldInfo f in fields)
        {
            if (initialStatics.TryGetValue(f, out object v)) f.SetValue(null, v);
            else if (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) || typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
        }
    }

    /// <summary>Registers the level's scene, enters it through Game.GotoLevel and ends its story.</summary>
    public static T Enter<T>(int number, Action<LevelScene<T>> build, bool endStory = true) where T : Level
    {
        if (!booted) Boot();
        Player.Scene("Level" + number, () => build(new LevelScene<T>()));
        Game.instance.GotoLevel(number);
        Player.Run(2);
        if (endStory) EndStory();
        return (T)Level.instance;
    }

    /// <summary>Taps the story box until the level's story has ended.</summary>
    public static void EndStory()
    {
        FieldInfo isStory = typeof(Tutorial).GetField("isStory", BindingFlags.Instance | BindingFlags.NonPublic);
        for (int i = 0; i < 12 && (bool)isStory.GetValue(Tutorial.instance); i++)
        {
            Click(Tutorial.instance.infoBox);
            Player.Run(0.5f);
        }
    }

    /// <summary>The active object of that name; the last one when several share it.</summary>
    public static GameObject Find(string name)
    {
        return Resources.FindObjectsOfTypeAll<GameObject>().LastOrDefault(g => g.name == name && g.activeInHierarchy)
            ?? throw new InvalidOperationException("no active object " + name);
    }

    /// <summary>Taps the active object of that name through the mouse, then lets a second pass.</summary>
    public static void Tap(string name, float wait = 1f)
    {
        Tap(Find(name), wait);
    }

    /// <summary>Taps the object through the mouse, then lets a second pass.</summary>
    public static void Tap(GameObject go, float wait = 1f)
    {
        Player.Tap(go);
        Player.Run(wait);
    }

    public static void Tap(Component c, float wait = 1f)
    {
        Tap(c.gameObject, wait);
    }

    /// <summary>Selects the inventory item of that type and taps the active object of that name with it.</summary>
    public static void Use(string item, string target)
    {
        Select(item);
        Tap(target);
    }

    public static void Click(GameObject buttonObject, float wait = 0.5f)
    {
        buttonObject.GetComponent<Button>().onClick.Invoke();
        Player.Run(wait);
    }

    public static void Click(Component button, float wait = 0.5f)
    {
        Click(button.gameObject, wait);
    }

    /// <summary>The level UI's back button.</summary>
    public static void Back()
    {
        Click(LevelUI.instance.backButton, 1f);
    }

    /// <summary>Taps the inventory item of that type (select, or deselect when selected).</summary>
    public static void Select(string type)
    {
        Click(Item(type), 1f);
    }

    public static InventoryItem Item(string type)
    {
        return Resources.FindObjectsOfTypeAll<InventoryItem>().FirstOrDefault(i => i.type == type && i.gameObject.activeInHierarchy);
    }

    /// <summary>Presses on the object, moves the pointer by a world offset in steps, holds it there for hold seconds, and releases.</summary>
    public static void Drag(GameObject go, Vector3 worldOffset, int steps = 10, float hold = 0f)
    {
        Vector3 start = Player.ScreenPoint(go);
        Vector3 end = Camera.main.WorldToScreenPoint(Camera.main.ScreenToWorldPoint(start) - worldOffset * -1f);
        Player.Press(start);
        for (int i = 1; i <= steps; i++) Player.Move(Vector3.Lerp(start, end, i / (float)steps));
        Player.Run(hold);
        Player.Release();
        Player.Run(1);
    }

    /// <summary>Presses on a dial off its centre, circles the pointer round the centre by the given degrees (negative: clockwise), holds it there for hold seconds, and releases.</summary>
    public static void Turn(GameObject dial, float degrees, float hold = 0f)
    {
        Vector3 c = Camera.main.WorldToScreenPoint(dial.transform.position);
        float r = 0.4f * Screen.height / (2 * Camera.main.orthographicSize);
        int steps = (int)Math.Ceiling(Math.Abs(degrees) / 10f);
        for (int i = 0; i <= steps; i++)
        {
            double a = degrees * i / steps * Math.PI / 180;
            var p = new Vector3(c.x + (float)Math.Cos(a) * r, c.y + (float)Math.Sin(a) * r, 0);
            if (i == 0) Player.Press(p); else Player.Move(p);
        }
        Player.Run(hold);
        Player.Release();
        Player.Run(1);
    }

    /// <summary>A child of parent at the origin (no position of its own).</summary>
    public static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>n blank children of parent named name1..nameN, for the arrays of objects a closeup only shows and hides.</summary>
    public static GameObject[] Blanks(Component parent, string name, int n)
    {
        return Enumerable.Range(1, n).Select(i => Child(parent.gameObject, name + i)).ToArray();
    }

    /// <summary>The closeup's TapAreas child.</summary>
    public static GameObject Areas(Component closeup)
    {
        return closeup.transform.FindChild("TapAreas").gameObject;
    }

    /// <summary>The saved record of finished levels, read back from the save file.</summary>
    public static int SavedRecord()
    {
        SaveLoad.data = null;
        SaveLoad.Load();
        return SaveLoad.data.lastCompleteLevel;
    }
}

/// <summary>A level scene built in code: the level object, its main view and closeups, each a child of the level.</summary>
public class LevelScene<T> where T : Level
{
    public T level;
    public GameObject main;
    int slot;

    public LevelScene()
    {
        level = BootScene.BareLevel<T>();
        main = level.mainLevel;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = Fixture.Child(parent, name);
        go.transform.localPosition = Vector3.zero;
        return go;
    }

    /// <summary>Closeup number id (1-based) with its script, parent id and a TapAreas child; its unset engine fields get blank objects.</summary>
    public C Closeup<C>(int id, int parentId = 0, Action<C> setup = null) where C : Closeup
    {
        GameObject go = Child(level.gameObject, "closeup" + id);
        go.SetActive(false);
        Child(go, "TapAreas");
        C c = go.AddComponent<C>();
        c.id = id;
        c.parentId = parentId;
        Player.Fill(c);
        setup?.Invoke(c);
        var list = level.closeups.ToList();
        while (list.Count < id) list.Add(null);
        list[id - 1] = go;
        level.closeups = list.ToArray();
        go.SetActive(true);
        return c;
    }

    /// <summary>A tap object in its own spot on screen: a child with a box collider, named as the code checks.</summary>
    public GameObject Tap(Component parent, string name, Vector2? size = null)
    {
        return Tap(parent.gameObject, name, size);
    }

    public GameObject Tap(GameObject parent, string name, Vector2? size = null)
    {
        GameObject go = parent.transform.FindChild(name)?.gameObject ?? Child(parent, name);
        Place(go);
        go.AddComponent<BoxCollider2D>().size = size ?? new Vector2(1, 1);
        return go;
    }

    /// <summary>Gives an object its own spot on screen, away from every other placed object.</summary>
    public void Place(GameObject go)
    {
        int n = slot++;
        go.transform.position = new Vector3(-14f + (n % 15) * 2f, 8f - (n / 15) * 2f, 0);
    }

    /// <summary>A tap object in the closeup's TapAreas, named as its Tapped switch checks.</summary>
    public GameObject Area(Component closeup, string name)
    {
        return Tap(Fixture.Areas(closeup), name);
    }

    /// <summary>A main-view button that opens closeup id.</summary>
    public GameObject CloseupButton(int id)
    {
        return Tap(main, "closeupBtn" + id);
    }

    /// <summary>A script on a new placed child of parent (e.g. an Interactable, a Rotator); its unset engine fields get blank objects.</summary>
    public C Part<C>(Component parent, string name, Action<C> setup = null) where C : Component
    {
        GameObject go = Child(parent.gameObject, name);
        Place(go);
        go.SetActive(false);
        C c = go.AddComponent<C>();
        if (c is BaseComponent b && parent is Closeup owner) b.main = owner;
        setup?.Invoke(c);
        go.SetActive(true);
        return c;
    }

    /// <summary>A slider at its start: it runs the travel from there along its axis and snaps to either end.</summary>
    public Slider Slide(Component closeup, string name, Slider.SliderType type, float travel, bool on)
    {
        return Part<Slider>(closeup, name, sl =>
        {
            Vector3 p = sl.transform.position;
            float a = type == Slider.SliderType.Horizontal ? p.x : p.y;
            sl.direction = type;
            sl.xMin = sl.yMin = Math.Min(a, a + travel);
            sl.xMax = sl.yMax = Math.Max(a, a + travel);
            sl.snap = true;
            sl.snapPositions = new[] { a, a + travel };
            sl.isEnabled = on;
        });
    }

    /// <summary>Puts a script on the closeup's own field object (a blank one Player.Fill gave), placed on screen.</summary>
    public C On<C>(Closeup closeup, GameObject go, Action<C> setup) where C : BaseComponent
    {
        Place(go);
        C part = go.AddComponent<C>();
        part.main = closeup;
        setup(part);
        return part;
    }

    /// <summary>The closeup's own field object made an item to pick up, with the inventory type it gives.</summary>
    public Interactable Pick(Closeup closeup, GameObject go, string itemId)
    {
        return On<Interactable>(closeup, go, i => { i.interactableType = Interactable.InteractableType.Pickable; i.id = itemId; });
    }

    /// <summary>An item to pick up, with the inventory type it gives.</summary>
    public Interactable Pickable(Component parent, string name, string itemId)
    {
        return Part<Interactable>(parent, name, i => { i.interactableType = Interactable.InteractableType.Pickable; i.id = itemId; });
    }
}
