// Starts the game for a test as the program does, through the example's scenes and commands. The game
// keeps static state, so the tests run one at a time and each starts from a fresh run's state.
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    static Game() => Scenes.Register();

    /// <summary>A fresh run with no saved progress but LevelOpen and LevelNo, loading the scene.</summary>
    public static void Start(string scene, int levelNo = 1, int levelOpen = 1)
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("LevelOpen", levelOpen);
        PlayerPrefs.SetInt("LevelNo", levelNo);
        (Time.timeScale, HurdleDetection.health, EnemyRobotScript.RoboDead, EnemyPlaneScript.enemyPlanesDestroyed) = (1, 100, 0, 0);
        (mainmenu.isBackToMainMenu, Application.hasQuit) = (false, false);
        Application.LoadLevel(scene);
        Engine.Frame();
    }

    /// <summary>The commands in turn; the screen after the last.</summary>
    public static string Play(params string[] commands) => commands.Select(Program.Command).ToList().Last();

    public static GameObject Find(string name) => GameObject.Find(name);

    public static T Find<T>() where T : Component => Object.FindObjectsOfType<T>().First();

    /// <summary>What the game prints to standard output during the commands.</summary>
    public static string Printed(params string[] commands)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Play(commands);
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        return output.ToString();
    }
}
