// Stand-in for Unity's device and service classes (Application, PlayerPrefs, Input, Screen, Debug,
// Camera, audio, animation, rendering settings, Android bridge): plain, doing only what the game's
// scripts need of them. Nothing is drawn or heard.
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum RuntimePlatform { Android }

    public static class Application
    {
        /// <summary>Set by Quit; the start ends the run when it sees it.</summary>
        public static bool hasQuit;

        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static int loadedLevel => SceneManager.current;
        public static string loadedLevelName => SceneManager.scenes[SceneManager.current].name;
        public static bool isLoadingLevel => SceneManager.pending >= 0;

        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
        public static void LoadLevel(int index) => SceneManager.LoadScene(index);
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        public static void Quit() => hasQuit = true;
    }

    /// <summary>Kept in a file in the program's own folder, so progress survives a restart.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static readonly Dictionary<string, int> values = File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => values.GetValueOrDefault(key);

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        static KeyCode pressed, released;

        /// <summary>True in the frame after the start presses the key.</summary>
        public static bool GetKeyUp(KeyCode key) => key != KeyCode.None && key == released;
        public static void PressKey(KeyCode key) => pressed = key;

        internal static void Next()
        {
            released = pressed;
            pressed = KeyCode.None;
        }
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Debug
    {
        static string last;

        /// <summary>Like the console's Collapse, a line identical to the one just logged is not printed again.</summary>
        public static void Log(object message)
        {
            if (message + "" != last) Console.WriteLine(message);
            last = message + "";
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Ray ScreenPointToRay(Vector3 position)
        {
            float k = MathF.Tan(fieldOfView / 2 * Mathf.Deg2Rad) / (Screen.height / 2f);
            var local = new Vector3((position.x - Screen.width / 2f) * k, (position.y - Screen.height / 2f) * k, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { }
        public void Stop() { }
    }

    public class Animator : Behaviour
    {
        public void Play(string stateName) { }
    }

    public class Material : Object { }

    public static class RenderSettings
    {
        public static Material skybox;
        public static Color ambientLight;
    }

    public static class Handheld
    {
        public static void Vibrate() { }
    }

    public class AndroidJavaObject { }

    public class AndroidJavaClass : AndroidJavaObject { }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
