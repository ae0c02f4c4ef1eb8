// Stand-in for the Unity engine (not the engine): components, behaviours and the transform.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>The engine's own components are copied whole.</summary>
        internal virtual Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>A script's copy is a new instance with the public (serialized) fields copied.</summary>
        internal override Component Clone()
        {
            MonoBehaviour copy = (MonoBehaviour)Activator.CreateInstance(GetType(), true);
            foreach (FieldInfo f in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                // Only public fields are copied, by reference. Unlike Unity's Instantiate, private
                // SerializeField fields are not copied, and arrays and lists stay shared with the
                // original.
                f.SetValue(copy, f.GetValue(this));
            }
            return copy;
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Position ignores the parent: unlike Unity, moving a parent does not move its children.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.Euler(0, 0, 0);
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        /// <summary>The child with this name, or null.</summary>
        public Transform FindChild(string name)
        {
            foreach (Transform child in children)
            {
                if (child.gameObject.name == name) return child;
            }
            return null;
        }
    }
}
