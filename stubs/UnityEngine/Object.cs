// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour), written for this project from the game's calls: no renderer, no native side.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return ""; }
        internal virtual void SetName(string value) { }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        // A destroyed object compares equal to null and tests false, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn)
            {
                return an && bn;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject root = original is Component c ? c.gameObject : (GameObject)(Object)original;
            GameObject copy = Cloner.Clone(root, null);
            return Cloner.Pick(original, root, copy);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject root = original is Component c ? c.gameObject : (GameObject)(Object)original;
            GameObject copy = Cloner.Clone(root, t =>
            {
                t.position = position;
                t.rotation = rotation;
            });
            return Cloner.Pick(original, root, copy);
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
            {
                Engine.destroyQueue.Add(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            go.transform.root.gameObject.keep = true;
        }
    }

    public class GameObject : Object
    {
        string objectName;
        internal List<Component> components = new List<Component>();
        internal Transform tf;
        internal bool activeSelf_ = true;
        internal bool keep;
        internal bool prefab;
        public string tag = "Untagged";

        public GameObject(string name, params Type[] types)
        {
            objectName = name;
            tf = new Transform();
            tf.go = this;
            components.Add(tf);
            Engine.objects.Add(this);
            foreach (Type t in types)
            {
                AddComponent(t);
            }
        }

        internal override string GetName() { return objectName; }
        internal override void SetName(string value) { objectName = value; }

        public Transform transform { get { return tf; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelf_; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelf_ || prefab)
                {
                    return false;
                }
                return tf.parent == null || tf.parent.gameObject.activeInHierarchy;
            }
        }

        [Obsolete("use activeSelf")]
        public bool active { get { return activeInHierarchy; } }

        public void SetActive(bool value)
        {
            if (activeSelf_ == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            activeSelf_ = value;
            bool now = activeInHierarchy;
            if (!was && now)
            {
                Engine.Activated(this);
            }
            else if (was && !now)
            {
                Engine.Deactivated(this);
            }
        }

        public bool CompareTag(string t) { return tag == t; }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    return t;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed).OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(tf is RectTransform))
                {
                    Engine.MakeRect(this);
                }
                return tf;
            }
            if (Attribute.IsDefined(type, typeof(RequireRectAttribute)) && !(tf is RectTransform))
            {
                Engine.MakeRect(this);
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.Added(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            Engine.ordered.Add(c);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
            {
                // Only an exact name match is tried, unlike Unity's Find, which also accepts a
                // slash-separated path into the hierarchy.
                if (go.objectName == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    internal class RequireRectAttribute : Attribute
    {
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.tf; } }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        /// <summary>
        /// No SetName override exists here, so assigning a component's name does nothing, whereas
        /// in Unity it renames the GameObject.
        /// </summary>
        internal override string GetName() { return go == null ? "" : go.name; }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public bool CompareTag(string t) { return go.tag == t; }
    }

    public class Behaviour : Component
    {
        internal bool enabled_ = true;

        /// <summary>
        /// No setter exists here, unlike Unity, where enabled can be assigned to switch a behaviour
        /// on or off.
        /// </summary>
        public bool enabled { get { return enabled_; } }

        public bool isActiveAndEnabled { get { return enabled_ && go != null && go.activeInHierarchy; } }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal IEnumerator routine;
        internal object waiting;
        internal float resumeAt;
        internal int frame;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Begin(routine, null);
        }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName);
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
            if (args != null && value == null && m.GetParameters()[0].HasDefaultValue)
            {
                args[0] = m.GetParameters()[0].DefaultValue;
            }
            return Begin((IEnumerator)m.Invoke(this, args), methodName);
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            Coroutine co = new Coroutine();
            co.owner = this;
            co.methodName = methodName;
            co.routine = routine;
            coroutines.Add(co);
            // Runs at once up to its first yield, as in the engine.
            Engine.Advance(co);
            return co;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.methodName == methodName)
                {
                    co.done = true;
                }
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in coroutines)
            {
                co.done = true;
            }
        }
    }

    // Copies a hierarchy for Instantiate: every component's serialized fields, with references
    // into the copied hierarchy pointing at the copies.
    internal static class Cloner
    {
        public static GameObject Clone(GameObject root, Action<Transform> place)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            Engine.deferAwake++;
            GameObject copy;
            try
            {
                copy = CopyTree(root, null, map);
                copy.name = root.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component src)
                    {
                        CopyFields(src, (Component)pair.Value, map);
                    }
                }
                (place ?? (t =>
                {
                    t.position = root.tf.position;
                    t.rotation = root.tf.rotation;
                }))(copy.tf);
            }
            finally
            {
                Engine.deferAwake--;
            }
            Engine.AwakePending();
            return copy;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, src.tf is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = src.tag;
            go.activeSelf_ = src.activeSelf_;
            map[src] = go;
            map[src.tf] = go.tf;
            if (parent != null)
            {
                go.tf.AttachTo(parent);
            }
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in src.tf.children)
            {
                CopyTree(child.gameObject, go.tf, map);
            }
            foreach (Component c in go.components)
            {
                if (!(c is Transform))
                {
                    Engine.Added(c);
                }
            }
            return go;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields of game types are skipped even when marked with
                    // SerializeField, which Unity copies on Instantiate; readonly fields are
                    // skipped as well.
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || (!engine && !f.IsPublic))
                    {
                        continue;
                    }
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
                }
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v is Object o)
            {
                return map.TryGetValue(o, out Object m) ? m : o;
            }
            if (v is Array a)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    n.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                }
                return n;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list)
                {
                    n.Add(CopyValue(e, map, depth));
                }
                return n;
            }
            // Nesting stops after four levels, below the depth of ten that Unity's serializer
            // allows, and only classes with SerializableAttribute are cloned. Serializable structs
            // are returned as they stand.
            if (v != null && depth < 4 && v.GetType().IsClass && Attribute.IsDefined(v.GetType(), typeof(SerializableAttribute)) && !(v is string))
            {
                object n = Activator.CreateInstance(v.GetType(), true);
                // Only the public fields of a nested object are copied, so its private
                // SerializeField fields keep their defaults, unlike in Unity.
                foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1));
                }
                return n;
            }
            return v;
        }

        public static T Pick<T>(T original, GameObject root, GameObject copy) where T : Object
        {
            if (original is GameObject)
            {
                return (T)(Object)copy;
            }
            int i = root.components.IndexOf((Component)(Object)original);
            return (T)(Object)copy.components[i];
        }
    }
}
