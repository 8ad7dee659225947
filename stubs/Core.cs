// A plain stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform). It is not Unity: it holds the state that the game's scripts
// read and write, and the player loop in Player.cs runs their messages frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal string objectName = "";
        internal bool destroyed;

        public string name
        {
            get { Component c = this as Component; return c != null && c.go != null ? c.go.objectName : objectName; }
            set { Component c = this as Component; if (c != null && c.go != null) c.go.objectName = value; else objectName = value; }
        }

        public static void Destroy(Object obj)
        {
            if (obj != null) Player.destroyQueue.Add(obj);
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.Root().gameObject.keepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyHierarchy(source, null, map);
            foreach (var pair in map)
                if (pair.Value is Component) RemapFields(pair.Value, map);
            copy.objectName = source.objectName + "(Clone)";
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            if (copy.activeInHierarchy) copy.Activated();
            return (T)map[original];
        }

        static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.objectName, false);
            copy.tag = source.tag;
            copy.active = source.active;
            map[source] = copy;
            foreach (Component c in source.components)
            {
                // Each component is cloned field for field, private fields included, and
                // RemapFields redirects only fields and arrays that point into the copied
                // hierarchy, so lists and other references stay shared with the original. Unity
                // copies only serialized fields and gives the clone its own copies of them.
                Component cc = (Component)c.MemberwiseClone();
                cc.go = copy;
                if (cc is Behaviour b) { b.awoken = false; b.started = false; }
                if (cc is Transform t) { t.children = new List<Transform>(); t.parentTransform = parent; parent?.children.Add(t); copy.transformRef = t; }
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
                CopyHierarchy(child.gameObject, copy.transform, map);
            return copy;
        }

        static void RemapFields(Object target, Dictionary<Object, Object> map)
        {
            for (Type t = target.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                if (t.Assembly == typeof(Object).Assembly && !(target is UnityEngine.UI.Button)) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(target);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(target, mapped);
                    else if (v is Array a && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        Array na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++)
                            if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) na.SetValue(me, i);
                        f.SetValue(target, na);
                    }
                    else if (v is UnityEventBase ev) f.SetValue(target, ev.CopyFor(map));
                }
            }
        }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal Transform transformRef;
        internal bool active = true;
        internal bool keepOnLoad;
        string tagValue = "Untagged";

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool withTransform)
        {
            objectName = name;
            Player.objects.Add(this);
            if (withTransform)
            {
                transformRef = new Transform();
                transformRef.go = this;
                components.Add(transformRef);
            }
        }

        public Transform transform { get { return transformRef; } }

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any string is accepted as a tag in this stub; Unity throws when the tag is not defined.
        /// </summary>
        public string tag { get { return tagValue; } set { tagValue = value; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transformRef.parentTransform == null || transformRef.parentTransform.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            if (!value && was) Deactivated();
            active = value;
            if (!was && activeInHierarchy) Activated();
        }

        // Awake (once) and OnEnable for this object and the active ones below it.
        internal void Activated()
        {
            foreach (Component c in components.ToArray())
                if (c is Behaviour b) b.Wake();
            foreach (Transform child in transformRef.children.ToArray())
                if (child.gameObject.active) child.gameObject.Activated();
        }

        internal void Deactivated()
        {
            foreach (Transform child in transformRef.children.ToArray())
                if (child.gameObject.active) child.gameObject.Deactivated();
            foreach (Component c in components.ToArray())
                if (c is Behaviour b && b.awoken && b.isEnabled) Player.Send(b, "OnDisable");
            Player.StopCoroutines(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is BoxCollider2D box) box.FitSprite();
            if (activeInHierarchy && c is Behaviour b) b.Wake();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transformRef.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }

        public Transform transform { get { return go.transform; } }

        public string tag { get { return go.tag; } set { go.tag = value; } }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;
        internal bool awoken;
        internal bool started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awoken && go.activeInHierarchy) Player.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Player.Send(this, "Awake");
            }
            if (isEnabled && !destroyed && go.activeInHierarchy) Player.Send(this, "OnEnable");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Player.invokes.Add(new Player.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = -1 });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Player.invokes.Add(new Player.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            Player.coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in Player.coroutines)
                if (co.owner == (object)this) co.done = true;
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal float resumeAt;
        internal Coroutine waitFor;

        // Runs the routine up to its next yield, and notes what it waits for.
        internal void Step()
        {
            if (done) return;
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Player.Error(e); more = false; }
            if (!more) { done = true; return; }
            object y = routine.Current;
            waitFor = y as Coroutine;
            // Any other yielded value, an AsyncOperation included, sets no wait, so Ready is true
            // at once; Unity waits for an AsyncOperation to finish.
            resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        internal bool Ready()
        {
            return (waitFor == null || waitFor.done) && Time.time >= resumeAt - 1e-4f;
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.Identity;
        Vector3 localScl = Vector3.one;

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// On a root object this throws here, since it needs a parent; Unity reorders the scene's
        /// root objects instead.
        /// </summary>
        public void SetSiblingIndex(int index)
        {
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(index, this);
        }

        public Transform FindChild(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.go.objectName == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        internal Transform Root()
        {
            return parentTransform == null ? this : parentTransform.Root();
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public void SetParent(Transform p)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scl = LossyScale();
            bool was = go.activeInHierarchy;
            if (was && p != null && !p.go.activeInHierarchy) go.Deactivated();
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            position = pos;
            rotation = rot;
            Vector3 ps = p == null ? Vector3.one : p.LossyScale();
            localScl = new Vector3(Div(scl.x, ps.x), Div(scl.y, ps.y), Div(scl.z, ps.z));
            if (!was && go.activeInHierarchy) go.Activated();
        }

        static float Div(float a, float b)
        {
            return b == 0 ? a : a / b;
        }

        internal Vector3 LossyScale()
        {
            return parentTransform == null ? localScl : Vector3.Scale(parentTransform.LossyScale(), localScl);
        }

        internal Vector3 TransformPoint(Vector3 p)
        {
            return Vector3.Add(position, Quaternion.Rotate(rotation, Vector3.Scale(LossyScale(), p)));
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Rotate(Quaternion.Inverse(rotation), p - position);
            Vector3 s = LossyScale();
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }

        public Vector3 localScale { get { return localScl; } set { localScl = value; } }

        public Vector3 localEulerAngles
        {
            get { return localRot.eulerAngles; }
            set { localRot = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : Quaternion.Mul(parentTransform.rotation, localRot); }
            set { localRot = parentTransform == null ? value : Quaternion.Mul(Quaternion.Inverse(parentTransform.rotation), value); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public void Rotate(Vector3 eulers)
        {
            localRot = Quaternion.Mul(localRot, Quaternion.Euler(eulers));
        }

        public void Translate(Vector3 translation)
        {
            position = Vector3.Add(position, Quaternion.Rotate(rotation, translation));
        }
    }
}
