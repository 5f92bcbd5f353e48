// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform and
// RectTransform. Written from how the game's scripts use them; activation changes run the
// MonoBehaviour lifecycle (see MonoBehaviour.cs and Engine.cs).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string _name = "";

        public virtual string name { get { return _name; } set { _name = value; } }

        internal virtual bool Dead { get { return destroyed; } }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.Dead;
            bool bn = (object)b == null || b.Dead;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object ? this == (Object)other : base.Equals(other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        // Clones the GameObject of a GameObject or Component (its components and their fields,
        // shallowly) and returns the clone's matching GameObject or Component.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.activeSelf = false;
            copy.notifiedActive = false;
            copy.transform.localPosition = position;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component n = copy.AddComponent(c.GetType());
                for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(n, f.GetValue(c));
                if (c is Behaviour) ((Behaviour)n).enabledValue = ((Behaviour)c).enabledValue;
            }
            copy.SetActive(source.activeSelf);
            if (original is GameObject) return (T)(object)copy;
            return (T)(object)copy.components[source.components.IndexOf((Component)(object)original)];
        }

        public static void DontDestroyOnLoad(Object o)
        {
            // There is only one scene here, so nothing is ever unloaded.
        }

        // Destroys at once (Unity waits for the end of the frame), running OnDisable and OnDestroy.
        public static void Destroy(Object o)
        {
            if (o == null) return;
            if (o is GameObject)
            {
                GameObject go = (GameObject)o;
                go.dying = true;
                go.Refresh();
                go.DestroyTree();
            }
            else if (o is Component)
            {
                ((Component)o).gameObject.RemoveComponent((Component)o);
            }
            else
            {
                o.destroyed = true;
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool notifiedActive = true;
        internal bool dying;
        private readonly Transform _transform;

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            // Every GameObject here gets a RectTransform, where Unity gives a plain Transform to
            // objects that are not UI.
            _transform = new RectTransform();
            _transform.go = this;
            components.Add(_transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get { return _transform; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get; internal set; }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || dying || !activeSelf) return false;
                return (object)_transform.parent == null || _transform.parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Refresh();
        }

        // Runs Awake/OnEnable or OnDisable when activeInHierarchy changed, then on the children.
        internal void Refresh()
        {
            bool now = activeInHierarchy;
            if (now == notifiedActive) return;
            notifiedActive = now;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                if (now)
                {
                    if (!notifiedActive) break;
                    mb.Activate();
                }
                else
                {
                    mb.Deactivate();
                }
            }
            foreach (Transform child in _transform.children.ToArray())
                child.gameObject.Refresh();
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
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Engine.behaviours.Add(mb);
                if (notifiedActive) mb.Activate();
            }
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) mb.Deactivate();
            if (mb != null && mb.awoken) Engine.Call(mb, "OnDestroy");
            if (mb != null) Engine.Forget(mb);
            components.Remove(c);
            c.destroyed = true;
        }

        internal void DestroyTree()
        {
            foreach (Transform child in _transform.children.ToArray())
                child.gameObject.DestroyTree();
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null) continue;
                if (mb.awoken) Engine.Call(mb, "OnDestroy");
                Engine.Forget(mb);
            }
            destroyed = true;
            if ((object)_transform.parent != null) _transform.parent.children.Remove(_transform);
            Engine.objects.Remove(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T) return (T)(object)c;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T) found.Add((T)(object)c);
            return found.ToArray();
        }

        // Active objects only: a plain name is looked for everywhere, "A/B/C" is a path from any object named A.
        public static GameObject Find(string nameOrPath)
        {
            string[] parts = nameOrPath.TrimStart('/').Split('/');
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.name != parts[0] || !go.activeInHierarchy) continue;
                if (parts.Length == 1) return go;
                Transform t = go.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        public void SendMessage(string method)
        {
            Send(method, false, null);
        }

        public void SendMessage(string method, object arg)
        {
            Send(method, true, arg);
        }

        // As Unity does: every component's method of that name, of any visibility, instance or
        // static, with zero or one parameter.
        private void Send(string method, bool hasArg, object arg)
        {
            bool found = false;
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = Engine.FindMethod(c.GetType(), method, mi => mi.GetParameters().Length == (hasArg ? 1 : 0))
                    ?? Engine.FindMethod(c.GetType(), method, mi => mi.GetParameters().Length <= 1);
                if (m == null) continue;
                found = true;
                Engine.Run(m.IsStatic ? null : c, m, m.GetParameters().Length == 0 ? null : new object[] { arg });
            }
            if (!found) Debug.LogError("SendMessage " + method + " has no receiver!");
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }

        public Transform transform { get { return go.transform; } }

        public override string name { get { return go.name; } set { go.name = value; } }

        internal override bool Dead { get { return destroyed || go.destroyed; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        // World position as the sum of the local positions up the parent chain.
        public Vector3 position
        {
            get { return (object)_parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = (object)_parent == null ? value : value - _parent.position; }
        }

        // Setting it keeps the world position, as in Unity, and may change activeInHierarchy.
        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (ReferenceEquals(value, _parent)) return;
                Vector3 world = position;
                if ((object)_parent != null) _parent.children.Remove(this);
                _parent = value;
                if ((object)value != null) value.children.Add(this);
                position = world;
                gameObject.Refresh();
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        // A direct child by name, or an "a/b" path; inactive children too.
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.children)
                    if (child.name == part) { next = child; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
    }
}
