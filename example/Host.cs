// The host: plays Unity's part for the game's scripts. It registers the scene builders, loads
// scene 0 and turns each command line into what Unity would do (a click, a trigger, a tilt, time
// passing), then runs one frame.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public static void Start()
    {
        // Array position is the build index, so MainMenu is 0 and Level is 4; Engine.Start then
        // clears every object and loads index 0, which is why the builders must be set first.
        Engine.Scenes = new Action[] { Scenes.MainMenu, Scenes.ModeSelection, Scenes.LevelSelection, Scenes.Loading, Scenes.Level };
        Engine.Start();
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines) Run(line);
    }

    public static void Run(string line)
    {
        // Empty entries are dropped, so repeated spaces split cleanly, and an all-space line
        // yields no words and returns before any frame runs.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0) return;
        // A failing command, such as a missing object or a bad number, is printed with its line
        // and the frame still runs, so each non-blank line advances one frame.
        try { Command(word); }
        catch (Exception e) { Console.WriteLine(line + ": " + e.Message); }
        Engine.Frame();
    }

    static void Command(string[] word)
    {
        switch (word[0])
        {
            case "click":
                GameObject target = Find(word[1]);
                Slider slider = target.GetComponent<Slider>();
                // A lone name clicks the object's Button; a slider given "value" takes the fourth
                // word as its new value; anything else sends the third word as a message, with the
                // fourth as its argument when present.
                if (word.Length == 2) target.GetComponent<Button>().onClick.Invoke();
                else if (slider != null && word[2] == "value") slider.value = Number(word[3]);
                else target.SendMessage(word[2], word.Length > 3 ? word[3] : null);
                break;
            case "enter":
            case "exit":
                string method = word[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
                GameObject a = Find(word[1]), b = Find(word[2]);
                // Both objects get the call, each handed the other's Collider.
                a.SendMessage(method, b.GetComponent<Collider>());
                b.SendMessage(method, a.GetComponent<Collider>());
                break;
            case "tilt":
                Input.acceleration = new Vector3(Number(word[1]), 0, 0);
                break;
            case "wait":
                // Run adds one frame after this, so the loop stops at 1: "wait 1" gives round(1 /
                // 0.02) = 50, that is 49 frames here plus 1; the count ignores timeScale.
                for (int i = (int)Math.Round(Number(word[1]) / Engine.Step); i > 1; i--) Engine.Frame();
                break;
            case "show":
                Show(Find(word[1]).transform, "");
                break;
            default:
                throw new ArgumentException("unknown command");
        }
    }

    /// <summary>
    /// Invariant culture, so a dot is always the decimal mark.
    /// </summary>
    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) throw new ArgumentException("no active object " + name);
        return go;
    }

    static void Show(Transform t, string indent)
    {
        GameObject go = t.gameObject;
        string line = indent + go.name + (go.activeSelf ? " on" : " off");
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        Slider slider = go.GetComponent<Slider>();
        AudioSource source = go.GetComponent<AudioSource>();
        if (text != null) line += " text=\"" + text.text + "\"";
        if (image != null) line += " sprite=" + image.sprite + " fill=" + Format(image.fillAmount);
        if (slider != null) line += " value=" + Format(slider.value);
        if (source != null) line += " volume=" + Format(source.volume) + " pitch=" + Format(source.pitch) + " played=" + source.lastPlayed;
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
    }

    static string Format(float value) { return value.ToString("0.###", CultureInfo.InvariantCulture); }

    static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
    }
}
