using UnityEngine;
using UnityEngine.UI;

// The engine stand-in is one process-wide player, so tests take turns.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the start's own commands, with PlayerPrefs kept in memory.
static class Play
{
    static bool registered;

    // A fresh player with these saved values, on the stage map.
    public static void Map(params (string key, int value)[] prefs)
    {
        Host.Reset();
        Host.language = SystemLanguage.English;
        if (!registered) GameAssets.Register();
        registered = true;
        foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
        Start.Begin();
    }

    // The battle of a stage and difficulty, opened from the map and started.
    public static void Battle(int stage, int difficulty, params (string key, int value)[] prefs)
    {
        Map(prefs);
        Run("send System PushSelectScene " + stage, "send System PushSelectDifficulty " + difficulty, "wait 0.1");
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines) Start.Run(line);
    }

    public static void Wait(float seconds) { Start.Run("wait " + seconds); }

    // The screen point over the stage's ground at x, z.
    public static string At(float x, float z)
    {
        Vector3 cam = GameAssets.CameraPosition;
        float pixels = 360f / GameAssets.CameraSize;
        return (640f + (x - cam.x) * pixels) + " " + (360f + (z - cam.z) * pixels);
    }

    // Drags turret n's button from the panel and drops it over x, z.
    public static void Drag(int n, float x, float z)
    {
        Run("send \"Main Camera\" DragState true", "send \"Main Camera\" SummonDragStart " + n, "send \"Main Camera\" SummonNum " + n, "move " + At(x, z), "wait 0.3",
            "send \"Main Camera\" SummonDragEnd", "send \"Main Camera\" DragState false");
    }

    public const string Confirm = "click WorldCanvas/OperationUI/DecisionUI(Clone)/selectUI1";

    // Beside road 0, within an enemy's attack reach, and a little further off.
    public static readonly float Beside = GameAssets.PathX(0) + 2.5f, OutOfReach = GameAssets.PathX(0) + 4.5f;

    public static GameObject Find(string path) { return Host.FindAny(path); }
    public static bool Shown(string path) { return Find(path) != null && Find(path).activeInHierarchy; }
    public static string Text(string path) { return Find(path).GetComponent<Text>().text; }
    public static GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }

    public static int Count(string name)
    {
        int n = 0;
        foreach (GameObject go in Host.Objects()) if (go.name == name) n++;
        return n;
    }
}
