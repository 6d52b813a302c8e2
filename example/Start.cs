// The start: the host's part of the Unity player and no more. It registers the scene and prefab
// stand-in, loads scene "select" and runs frames of 1/30 s while it reads the player's input, one
// command a line, from standard input or from the file named as its argument (see the README).
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Start
{
    public const float Frame = 1f / 30f;

    public static void Main(string[] args)
    {
        GameAssets.Register();
        // Unity keeps PlayerPrefs in the user's data, never beside the game.
        Host.UsePrefsFile(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "TowerDefence", "PlayerPrefs.txt"));
        // The game is made for Android phones, where the back key quits.
        Host.platform = RuntimePlatform.Android;
        Begin();
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        string line;
        while (!Host.quit && (line = input.ReadLine()) != null)
        {
            Run(line);
        }
        // The player writes PlayerPrefs when the game ends.
        PlayerPrefs.Save();
    }

    public static void Begin()
    {
        // The first frame builds the scene, the second starts it.
        SceneManager.LoadScene("select");
        Host.RunFrame(Frame);
        Host.RunFrame(Frame);
    }

    // One command; every command but wait and show is followed by one frame.
    public static void Run(string line)
    {
        MatchCollection m = Regex.Matches(line, "\"[^\"]*\"|\\S+");
        if (m.Count == 0 || m[0].Value.StartsWith("#")) return;
        string[] w = new string[m.Count];
        for (int i = 0; i < w.Length; i++) w[i] = m[i].Value.Trim('"');
        switch (w[0])
        {
            case "wait":
                for (int n = (int)Math.Round(Number(w[1]) / Frame); n > 0 && !Host.quit; n--) Host.RunFrame(Frame);
                return;
            case "show":
                Console.Write(w.Length > 1 ? Show(Host.FindAny(w[1]).transform) : Show());
                return;
            case "send":
                Host.FindAny(w[1]).SendMessage(w[2], w.Length > 3 ? Argument(w[3]) : null);
                break;
            case "click":
                Host.FindAny(w[1]).GetComponent<Button>().onClick.Invoke();
                break;
            case "move":
                Host.SetPointer(Number(w[1]), Number(w[2]));
                break;
            case "press":
                Host.SetPointer(Number(w[1]), Number(w[2]));
                Host.Press();
                break;
            case "touch":
                Host.Touch(Number(w[1]), Number(w[2]));
                break;
            case "release":
                Host.Release();
                break;
            case "key":
                Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        Host.RunFrame(Frame);
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static object Argument(string s)
    {
        int i;
        float f;
        if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
        if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
        return s;
    }

    // The screen as text: each active Text with its path, each live enemy and tower, the sound.
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject go in Host.Objects())
        {
            if (!go.activeInHierarchy) continue;
            Text text = go.GetComponent<Text>();
            if (text != null) sb.AppendLine(PathOf(go.transform) + ": " + text.text.Replace("\n", " / "));
            if (go.tag == "Enemy" || go.tag == "Tower") sb.AppendLine(go.tag.ToLower() + " " + go.name + " at " + go.transform.position);
            AudioSource audio = go.GetComponent<AudioSource>();
            if (audio != null && audio.isPlaying) sb.AppendLine(PathOf(go.transform) + " plays " + audio.clip.name + " at volume " + audio.volume.ToString("0.##", CultureInfo.InvariantCulture));
        }
        if (AudioListener.pause) sb.AppendLine("sound paused (AudioListener.pause)");
        return sb.ToString();
    }

    // The path of each active object at root and below.
    public static string Show(Transform root)
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject go in Host.Objects())
        {
            if (go.activeInHierarchy && Under(go.transform, root)) sb.AppendLine(PathOf(go.transform));
        }
        return sb.ToString();
    }

    static bool Under(Transform t, Transform root) { return t != null && (t == root || Under(t.parent, root)); }

    static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }
}
