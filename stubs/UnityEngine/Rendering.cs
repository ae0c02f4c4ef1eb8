// Stand-in for the Unity engine (not the engine): what would be drawn is only kept, never drawn.
namespace UnityEngine
{
    /// <summary>A named image asset; there is no art behind it.</summary>
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
        public int fontSize;
    }

    public class Animator : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>The active camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        /// <summary>The screen and the world share one set of coordinates here.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 400;
        public static int height { get; private set; } = 640;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
