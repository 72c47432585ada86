// The start: does Unity's part through the stand-in in stubs/. It loads the game's scenes, runs the
// frames and takes a player's input from standard input, one command a line, printing after each
// what a player would read off the screen.
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Application.LoadLevel("Main_Menu");
        Engine.Frame();
        Console.Write(Screen());
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null) Console.Write(Command(line));
    }

    /// <summary>tap NAME, key KEY, wait SECONDS or place NAME X Y Z [YAW]; returns the screen after it.</summary>
    public static string Command(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float N(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        int frames = 1;
        try
        {
            switch (w[0])
            {
                case "tap":
                    // A button is on screen when it is active and interactable; a fire button is pressed and released.
                    Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == w[1] && b.enabled && b.interactable);
                    if (button == null) return w[1] + " isn't on screen\n";
                    Engine.Call(button.onClick);
                    break;
                case "key":
                    Input.PressKey(Enum.Parse<KeyCode>(w[1]));
                    break;
                case "wait":
                    frames = (int)MathF.Round(N(1) / Engine.step);
                    break;
                case "place":
                    // As one drags an object in the editor during play.
                    GameObject o = GameObject.Find(w[1]);
                    if (o == null) return w[1] + " isn't in the scene\n";
                    o.transform.position = new Vector3(N(2), N(3), N(4));
                    if (w.Length > 5) o.transform.rotation = Quaternion.Euler(0, N(5), 0);
                    break;
                default:
                    throw new FormatException();
            }
        }
        catch (Exception e) when (e is FormatException or IndexOutOfRangeException or ArgumentException)
        {
            return "commands: tap NAME, key Escape, wait SECONDS, place NAME X Y Z [YAW]\n";
        }
        // A scene that a frame asks for shows after the frame that loads it.
        for (int i = 0; i < frames || Application.isLoadingLevel; i++) Engine.Frame();
        return Screen();
    }

    /// <summary>The scene, the visible texts, the buttons on screen and the fill of visible bars.</summary>
    public static string Screen()
    {
        var s = new StringBuilder("[" + Application.loadedLevelName + "]\n");
        foreach (Text t in Object.FindObjectsOfType<Text>().Where(t => t.enabled && t.text != "")) s.Append("  " + t.gameObject.name + ": " + t.text + "\n");
        var buttons = Object.FindObjectsOfType<Button>().Where(b => b.enabled && b.interactable).Select(b => b.gameObject.name);
        s.Append("  buttons: " + string.Join(", ", buttons) + "\n");
        var bars = Object.FindObjectsOfType<Image>().Where(i => i.enabled && i.gameObject.name.EndsWith("Bar"));
        if (bars.Any()) s.Append("  bars: " + string.Join(", ", bars.Select(i => i.gameObject.name + " " + i.fillAmount.ToString("0.##", CultureInfo.InvariantCulture))) + "\n");
        return s.ToString();
    }
}
