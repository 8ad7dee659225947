// The host's side of the Unity engine stand-in (not Unity API): the player loop that runs the game's
// scripts frame by frame, the input a test or the start program gives it, scene builders, and what
// the engine's services were asked to do (addresses opened, quit).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Player
    {
        internal class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float due;
            internal float repeat;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string sceneToLoad;
        internal static List<Action> nextFrame = new List<Action>();

        internal static bool mouseDown, mouseHeld, mouseUp;
        internal static KeyCode keyDown = KeyCode.None;
        internal static Vector3 mousePosition;
        static GameObject mouseTarget;

        /// <summary>The folder Application.persistentDataPath gives.</summary>
        public static string dataPath = System.IO.Path.GetTempPath();
        /// <summary>What Application.systemLanguage gives.</summary>
        public static SystemLanguage language = SystemLanguage.English;
        /// <summary>The addresses Application.OpenURL was asked to open, in order.</summary>
        public static List<string> openedUrls = new List<string>();
        /// <summary>The ad placements shown and the analytics events sent, in order.</summary>
        public static List<string> adsShown = new List<string>(), analyticsEvents = new List<string>();
        /// <summary>True once Application.Quit was called.</summary>
        public static bool quitRequested;
        /// <summary>Exceptions thrown by the game's scripts inside the loop (logged, as Unity does).</summary>
        public static List<Exception> errors = new List<Exception>();

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Frame()
        {
            Time.frameTime += Time.deltaTime;
            foreach (Action a in Take(nextFrame)) a();

            foreach (Behaviour b in Live<Behaviour>())
                if (b.awoken && !b.started && b.isEnabled && b.go.activeInHierarchy)
                {
                    b.started = true;
                    Send(b, "Start");
                }

            if (mouseDown)
            {
                mouseTarget = ColliderUnderPointer();
                if (mouseTarget != null) SendToObject(mouseTarget, "OnMouseDown", true);
            }
            else if (mouseHeld && mouseTarget != null) SendToObject(mouseTarget, "OnMouseDrag", true);
            if (mouseUp && mouseTarget != null) { SendToObject(mouseTarget, "OnMouseUp", true); mouseTarget = null; }

            Run("Update");

            foreach (Invocation inv in invokes.ToArray())
            {
                if (Time.time < inv.due - 1e-4f || !invokes.Contains(inv)) continue;
                if (Object.IsNull(inv.owner)) { invokes.Remove(inv); continue; }
                if (inv.repeat > 0) inv.due += inv.repeat; else invokes.Remove(inv);
                Messaging.Call(inv.owner, inv.method, null);
            }

            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && !Object.IsNull(co.owner) && co.Ready()) co.Step();
            coroutines.RemoveAll(c => c.done || Object.IsNull(c.owner));

            Run("LateUpdate");

            Camera.current = Camera.main;
            foreach (Renderer r in Live<Renderer>())
                if (r.enabled && r.go.activeInHierarchy) SendToObject(r.go, "OnWillRenderObject");
            Camera.current = null;

            Run("OnGUI");

            DestroyQueued();
            if (sceneToLoad != null) LoadQueuedScene();

            mouseDown = false;
            mouseUp = false;
            keyDown = KeyCode.None;
        }

        /// <summary>Runs frames for the given seconds of game time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Time.deltaTime - 1e-3);
            for (int i = 0; i < frames && !quitRequested; i++) Frame();
        }

        /// <summary>Presses the mouse at a screen point and runs the press frame.</summary>
        public static void Press(Vector3 screenPoint)
        {
            mousePosition = screenPoint;
            mouseDown = true;
            mouseHeld = true;
            Frame();
        }

        /// <summary>Moves the held (or free) pointer to a screen point and runs a frame.</summary>
        public static void Move(Vector3 screenPoint)
        {
            mousePosition = screenPoint;
            Frame();
        }

        /// <summary>Releases the mouse and runs the release frame.</summary>
        public static void Release()
        {
            mouseHeld = false;
            mouseUp = true;
            Frame();
        }

        /// <summary>A press and release at the object's screen point.</summary>
        public static void Tap(GameObject target)
        {
            Press(ScreenPoint(target));
            Release();
        }

        /// <summary>The screen point of the object's tap area (its box collider's centre, else its position).</summary>
        public static Vector3 ScreenPoint(GameObject target)
        {
            Vector3 world = target.transform.position;
            BoxCollider2D box = target.GetComponent<BoxCollider2D>();
            if (box != null) world = target.transform.TransformPoint(box.offset);
            return Camera.main.WorldToScreenPoint(world);
        }

        /// <summary>Holds a key down for one frame.</summary>
        public static void Key(KeyCode key)
        {
            keyDown = key;
            Frame();
        }

        /// <summary>
        /// Gives each unassigned public field of the component whose type is GameObject or an engine
        /// component a blank child object carrying that component, named after the field.
        /// </summary>
        public static void Fill(Component component)
        {
            foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type t = f.FieldType;
                bool engine = t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(Component).Assembly && !t.IsAbstract);
                if (!engine || !Object.IsNull(f.GetValue(component) as Object)) continue;
                var child = new GameObject(f.Name);
                child.transform.SetParent(component.transform);
                child.transform.localPosition = Vector3.zero;
                if (t == typeof(GameObject)) f.SetValue(component, child);
                else if (t == typeof(Transform)) f.SetValue(component, child.transform);
                else f.SetValue(component, child.AddComponent(t));
            }
        }

        /// <summary>Registers what SceneManager.LoadScene(name) builds.</summary>
        public static void Scene(string name, Action builder)
        {
            scenes[name] = builder;
        }

        /// <summary>Destroys every object and resets time, input, scenes and the services' records.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            objects.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            coroutines.Clear();
            scenes.Clear();
            nextFrame.Clear();
            sceneToLoad = null;
            SceneManager.Clear();
            mouseDown = mouseHeld = mouseUp = false;
            keyDown = KeyCode.None;
            mousePosition = Vector3.zero;
            mouseTarget = null;
            Time.frameTime = 0;
            openedUrls.Clear();
            errors.Clear();
            quitRequested = false;
            language = SystemLanguage.English;
            Camera.current = null;
            UnityEngine.EventSystems.EventSystem.current = null;
            UnityEngine.Advertisements.Advertisement.Reset();
            Store.Billing.Reset();
            adsShown.Clear();
            analyticsEvents.Clear();
        }

        internal static void Error(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            errors.Add(e);
            Console.Error.WriteLine(e);
        }

        static List<T> Take<T>(List<T> list)
        {
            var copy = new List<T>(list);
            list.Clear();
            return copy;
        }

        internal static IEnumerable<T> Live<T>() where T : Component
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed)
                    foreach (Component c in go.components.ToArray())
                        if (c is T t && !c.destroyed) yield return t;
        }

        static void Run(string message)
        {
            foreach (Behaviour b in Live<Behaviour>())
                if (b.started && b.isEnabled && !b.destroyed && b.go.activeInHierarchy) Send(b, message);
        }

        internal static void Send(Behaviour b, string message)
        {
            MethodInfo m = Messaging.Find(b.GetType(), message, 0);
            if (m == null) return;
            try
            {
                object r = m.Invoke(b, null);
                if (r is IEnumerator e && b is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (Exception e) { Error(e); }
        }

        // Mouse messages reach disabled scripts too, as in Unity.
        static void SendToObject(GameObject go, string message, bool disabledToo = false)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && (b.isEnabled || disabledToo) && !b.destroyed) Send(b, message);
        }

        internal static void StopCoroutines(GameObject go)
        {
            foreach (Coroutine co in coroutines)
                if (!Object.IsNull(co.owner) && co.owner.go == go) co.done = true;
        }

        // The nearest active, enabled box collider under the pointer.
        static GameObject ColliderUnderPointer()
        {
            Camera cam = Camera.main;
            if (cam == null) return null;
            Vector3 world = cam.ScreenToWorldPoint(mousePosition);
            GameObject best = null;
            float bestZ = float.MaxValue;
            foreach (Component c in Live<Component>())
            {
                if (!c.go.activeInHierarchy) continue;
                bool hit = c is BoxCollider2D b2 ? b2.enabled && b2.Holds(world) : c is BoxCollider b3 && b3.enabled && b3.Holds(world);
                if (hit && c.transform.position.z < bestZ) { bestZ = c.transform.position.z; best = c.go; }
            }
            return best;
        }

        static void DestroyQueued()
        {
            while (destroyQueue.Count > 0)
                foreach (Object o in Take(destroyQueue)) DestroyNow(o);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) go.Deactivated();
                DestroyTree(go);
                go.transform.parentTransform?.children.Remove(go.transform);
            }
            else if (o is Component c)
            {
                if (c is Behaviour b && b.awoken && b.isEnabled && c.go.activeInHierarchy) Send(b, "OnDisable");
                if (c is Behaviour ob && ob.awoken) Send(ob, "OnDestroy");
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components)
                if (c is Behaviour b && b.awoken) Send(b, "OnDestroy");
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        static void LoadQueuedScene()
        {
            string name = sceneToLoad;
            sceneToLoad = null;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parentTransform == null && !go.keepOnLoad) DestroyNow(go);
            if (scenes.TryGetValue(name, out Action build)) build();
            else Console.WriteLine("No scene is registered as " + name + ": an empty scene is loaded.");
            SceneManager.Loaded(name);
        }
    }

    /// <summary>Calls scripts' methods by name, as Unity's messages and Invoke do.</summary>
    internal static class Messaging
    {
        static Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        // The most derived method of that name, public or not, with no parameter (args 0) or
        // preferably one parameter (args 1).
        internal static MethodInfo Find(Type type, string name, int args)
        {
            if (cache.TryGetValue((type, name, args), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                var ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToList();
                found = ms.FirstOrDefault(m => m.GetParameters().Length == args) ?? ms.FirstOrDefault();
            }
            cache[(type, name, args)] = found;
            return found;
        }

        internal static bool Call(MonoBehaviour target, string method, object arg)
        {
            MethodInfo m = Find(target.GetType(), method, arg == null ? 0 : 1);
            if (m == null) return false;
            object[] ps = m.GetParameters().Length == 0 ? null : new[] { arg };
            try
            {
                object r = m.Invoke(target, ps);
                if (r is IEnumerator e) target.StartCoroutine(e);
            }
            catch (Exception e) { Player.Error(e); }
            return true;
        }

        /// <summary>Calls the named method on each script of an active object that has it; no receiver is ignored.</summary>
        internal static void Send(GameObject target, string method, object arg)
        {
            if (Object.IsNull(target) || !target.activeInHierarchy) return;
            foreach (Component c in target.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed) Call(b, method, arg);
        }
    }
}
