// The start: does the Unity player's part. It opens build index 0, runs the frames at a fixed step
// and takes the player's input as typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    public const float Step = 1f / 60;

    public Host()
    {
        Engine.Reset();
        GameAssets.AddPrefabs();
        Engine.BuildScene = GameAssets.BuildScene;
        Engine.LoadScene(0);
    }

    public static void Main()
    {
        var host = new Host();
        string line;
        while (!Engine.quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Console.Write(host.Run(line));
        Application.Quit();
    }

    /// <summary>Runs one typed command; returns what it prints.</summary>
    public string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words.FirstOrDefault())
        {
            case null: return "";
            case "hold" when words.Length == 3: Frames(Number(2), Key(words[1])); return "";
            case "press" when words.Length == 2: Frames(Step, Key(words[1])); Frames(Step); return "";
            case "wait" when words.Length == 2: Frames(Number(1)); return "";
            case "click" when words.Length == 2: return Click(words[1]);
            case "scene" when words.Length == 2: Engine.LoadScene(int.Parse(words[1])); return "";
            case "show": return Show();
            default: return "commands: hold mouse|KEY SECONDS, press KEY, wait SECONDS, click PATH, scene N, show, quit\n";
        }
    }

    static string Key(string name) =>
        name == "mouse" || !Enum.TryParse(name, true, out KeyCode key) ? name : key.ToString();

    /// <summary>Runs frames for that long, with the mouse button or key held.</summary>
    public void Frames(float seconds, params string[] held)
    {
        for (int i = (int)Math.Round(seconds / Step); i > 0 && !Engine.quitting; i--) Engine.Frame(Step, held);
    }

    /// <summary>The object at a path from an active root, such as Canvas/LevelFail/Survive, active or not.</summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/', 2);
        var root = Engine.Roots.FirstOrDefault(r => r.activeInHierarchy && r.name == parts[0]);
        return root && parts.Length == 2 ? root.transform.Find(parts[1])?.gameObject : root;
    }

    /// <summary>Clicks the Button at a path such as Canvas/LevelFail/Survive/Coins.</summary>
    public string Click(string path)
    {
        var target = Find(path);
        var button = target && target.activeInHierarchy ? target.GetComponent<Button>() : null;
        if (!button) return "no button at " + path + "\n";
        if (!button.interactable) return path + " is not interactable\n";
        button.onClick.Invoke();
        return "";
    }

    /// <summary>The screen as text: the active objects, the GUI text drawn and UISetting.escapeType.</summary>
    public string Show()
    {
        var text = new StringBuilder();
        void Write(Transform t, int depth)
        {
            if (!t.gameObject.activeSelf) return;
            text.Append(new string(' ', 2 * depth)).Append(t.gameObject.name).Append(' ').Append(t.position)
                .Append(" rot ").Append(t.localEulerAngles);
            if (t.GetComponent<Text>() is Text label) text.Append(" \"").Append(label.text).Append('"');
            if (t.GetComponent<Image>()?.sprite is Sprite sprite) text.Append(" [").Append(sprite.name).Append(']');
            if (t.GetComponent<Slider>() is Slider slider) text.Append(" value ").Append(slider.value.ToString("F2", CultureInfo.InvariantCulture));
            if (t.GetComponent<Button>() is Button button && !button.interactable) text.Append(" (not interactable)");
            text.AppendLine();
            for (int i = 0; i < t.childCount; i++) Write(t.GetChild(i), depth + 1);
        }
        foreach (var root in Engine.Roots.ToList()) Write(root.transform, 0);
        foreach (string drawn in Engine.GuiText) text.AppendLine("gui: " + drawn);
        return text.AppendLine("escapeType: " + UISetting.escapeType).ToString();
    }
}
