// Stand-in for the Unity engine (not the engine): Object and GameObject, with a destroyed object
// equal to null as in the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool isNull(Object o)
        {
            if ((object)o == null || o.destroyed) return true;
            Component c = o as Component;
            return (object)c != null && c.gameObject.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = isNull(a), bn = isNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            // Unlike Unity, Equals ignores destruction: for a destroyed object, Equals(null) is
            // false here while == null is true.
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>An active copy of a GameObject: its components copied, each on the copy.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                // Child objects are not copied and the copy is always active, unlike Unity, which
                // copies the hierarchy and the original's active state.
                if (!(c is Transform)) copy.attach(c.Clone());
            }
            Host.awake(copy);
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            // Destruction happens at once here; Unity waits until after the current Update loop.
            obj.destroyed = true;
            GameObject go = obj as GameObject;
            if ((object)go != null)
            {
                Host.scene.Remove(go);
                foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
            }
            else
            {
                Component c = (Component)obj;
                c.gameObject.components.Remove(c);
            }
        }

        /// <summary>The components of this type on active objects, in scene order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Host.scene)
            {
                if (!go.activeSelf) continue;
                foreach (Component c in go.components)
                {
                    T t = c as T;
                    if (t != null) found.Add(t);
                }
            }
            return found.ToArray();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null) go = ((Component)target).gameObject;
            go.keep = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool keep;
        bool active = true;

        /// <summary>Joins the scene that is loaded now.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            attach(transform);
            Host.scene.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public void SetActive(bool value)
        {
            // Children are not deactivated with their parent here, unlike Unity's
            // activeInHierarchy.
            active = value;
            if (value) Host.awake(this);
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                T t = c as T;
                if (t != null) return t;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            attach(c);
            if (active) Host.awake(this);
            return c;
        }

        /// <summary>The first active object with the tag, or null.</summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Host.scene)
            {
                // An undefined tag gives null here, where Unity throws.
                if (go.active && go.tag == tag) return go;
            }
            return null;
        }

        internal void attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }
    }
}
