// A stand-in for the Unity engine: time, input, application, screen, debug, GUI and the inspector
// attributes. Nothing is drawn; what would be shown is kept where the host can read it.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float time;
        public static float unscaledDeltaTime;
        public static float realtimeSinceStartup;
    }

    public enum KeyCode { None = 0, R = 114, X = 120, Z = 122, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }

    public static class Input
    {
        public static bool GetKey(KeyCode key) { return StandIn.heldKeys.Contains(key); }
    }

    public enum RuntimePlatform { WindowsEditor = 7, WindowsPlayer = 2, LinuxPlayer = 13, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        internal static string dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".hill-driving");
        /// <summary>
        /// Unity builds this path from the company and product names. This stub uses a fixed folder
        /// under the user profile and creates it each time the path is read.
        /// </summary>
        public static string persistentDataPath { get { Directory.CreateDirectory(dataFolder); return dataFolder; } }
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        /// <summary>
        /// This is always LinuxPlayer here, whereas Unity reports the platform the game runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isWebPlayer { get { return false; } }
        /// <summary>
        /// Nothing opens and nothing exits; the URL and the quit request are only recorded for the
        /// host.
        /// </summary>
        public static void OpenURL(string url) { StandIn.lastOpenedUrl = url; }
        public static void Quit() { StandIn.quitRequested = true; }
    }

    public struct Resolution { public int width, height; }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed here, whereas Unity reports the real window or display size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class UnityException : Exception { }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState { public Color textColor; }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        public static Color contentColor;
        public static void Label(Rect position, string text, GUIStyle style) { StandIn.lastLabel = text; }
    }

    /// <summary>Editor drawing: nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }

    /// <summary>A picture: here a blank placeholder with a name.</summary>
    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    public class Mesh : Object { }
    public class MeshFilter : Component { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name { get; internal set; } }

    public static class SceneManager
    {
        /// <summary>The scene is built at the end of the frame; the objects not kept end then.</summary>
        public static void LoadScene(string sceneName) { StandIn.LoadScene(sceneName); }
        public static Scene GetActiveScene() { return new Scene { name = StandIn.activeScene }; }
    }
}

namespace UnityEngine.U2D
{
    internal class SpriteShape { }
}
