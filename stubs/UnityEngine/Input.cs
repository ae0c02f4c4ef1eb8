// Stand-in for the Unity engine (not the engine): the mouse as the host sends it, and 2D hit tests.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum EventType
    {
        MouseDown = 0,
        MouseUp = 1,
        MouseDrag = 3,
        mouseDown = MouseDown,
        mouseUp = MouseUp,
        mouseDrag = MouseDrag,
    }

    public class Event
    {
        public static Event current;
        public EventType type;
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
    }

    public static class Physics2D
    {
        /// <summary>The box colliders of active objects, scaled by their transform, under the point.</summary>
        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            List<Collider2D> hits = new List<Collider2D>();
            foreach (GameObject go in Host.scene)
            {
                if (!go.activeSelf) continue;
                Transform t = go.transform;
                foreach (Component c in go.components)
                {
                    BoxCollider2D box = c as BoxCollider2D;
                    if (box == null) continue;
                    float cx = t.position.x + box.offset.x * t.localScale.x;
                    float cy = t.position.y + box.offset.y * t.localScale.y;
                    // The box is tested unrotated, using only the object's own scale, unlike
                    // Unity, where rotation and parent scale also shape the collider.
                    if (Mathf.Abs(point.x - cx) <= Mathf.Abs(box.size.x * t.localScale.x) / 2
                        && Mathf.Abs(point.y - cy) <= Mathf.Abs(box.size.y * t.localScale.y) / 2) hits.Add(box);
                }
            }
            return hits.ToArray();
        }
    }
}
