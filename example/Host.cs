using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

// The engine's part: runs frames of 1/30 s and plays the player's commands, one a line.
public static class Host
{
    public const float FrameTime = 1f / 30f;

    static readonly Dictionary<string, KeyCode> Keys = new Dictionary<string, KeyCode>
    {
        { "escape", KeyCode.Escape }, { "left", KeyCode.LeftArrow }, { "right", KeyCode.RightArrow }, { "up", KeyCode.UpArrow },
    };

    public static void Run(TextReader input, TextWriter output)
    {
        Engine.Frame(FrameTime);
        string line;
        while (!Engine.HasQuit && (line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            output.WriteLine("> " + line);
            string result = Exec(line);
            if (result.Length > 0)
                output.WriteLine(result);
            output.Flush();
        }
    }

    // Runs one command and returns what it prints.
    public static string Exec(string line)
    {
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return "";
        string arg = words.Length > 1 ? words[1] : null;
        try
        {
            string command = words[0].ToLowerInvariant();
            switch (command)
            {
                case "click":
                    return Click(arg, words.Length > 2 ? int.Parse(words[2]) : 0);
                case "frames":
                    for (int n = int.Parse(arg); n > 0 && !Engine.HasQuit; n--)
                        Engine.Frame(FrameTime);
                    return "";
                case "wait":
                    Engine.Frame(float.Parse(arg, CultureInfo.InvariantCulture));
                    return "";
                case "key":
                    return Key(arg);
                case "screen":
                    Screen.width = int.Parse(arg);
                    Screen.height = int.Parse(words[2]);
                    return Frame("");
                case "show":
                    return Show(arg);
                case "pause":
                case "resume":
                    Engine.Pause(command == "pause");
                    return Frame("");
                case "relaunch":
                    Engine.Quit();
                    Engine.AdvanceClock(arg == null ? 0 : double.Parse(arg, CultureInfo.InvariantCulture));
                    Scene.Load();
                    return Frame("");
                case "offer":
                    ServerConnectivity.instance.Credit(int.Parse(arg));
                    return Frame("");
                case "quit":
                    Application.Quit();
                    return Frame("");
                default:
                    return "unknown command: " + command;
            }
        }
        catch (FormatException)
        {
            return "bad argument: " + line;
        }
        catch (IndexOutOfRangeException)
        {
            return "missing argument: " + line;
        }
        catch (ArgumentNullException)
        {
            return "missing argument: " + line;
        }
    }

    static string Frame(string result)
    {
        if (!Engine.HasQuit)
            Engine.Frame(FrameTime);
        return result;
    }

    // click NAME [N]: the N-th active object of that name in scene order (copies of a prefab answer to its name).
    static string Click(string name, int index)
    {
        if (name == null)
            return "missing argument: click NAME [N]";
        GameObject go = Find(name, index);
        string result = "";
        if (go == null)
            result = "no active " + name + (index > 0 ? " " + index : "");
        else
        {
            UIButton button = go.GetComponent<UIButton>();
            if (button != null && !button.isEnabled)
                result = name + " is disabled";
            else
                go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
        return Frame(result);
    }

    static string Key(string key)
    {
        key = (key ?? "").ToLowerInvariant();
        KeyCode code;
        if (key == "fire1")
            Engine.PressButton("Fire1");
        else if (Keys.TryGetValue(key, out code))
            Engine.Press(code);
        else
            return "unknown key: " + key + " (escape, left, right, up, fire1)";
        return Frame("");
    }

    // show [NAME]: every active label under NAME, or in the whole scene, as "path: text".
    static string Show(string name)
    {
        List<GameObject> tops = new List<GameObject>();
        if (name == null)
            tops.AddRange(Engine.Roots);
        else
        {
            GameObject go = Find(name, 0);
            if (go == null)
                return "no active " + name;
            tops.Add(go);
        }
        StringBuilder sb = new StringBuilder();
        foreach (GameObject top in tops)
            foreach (GameObject go in Walk(top))
            {
                UILabel label = go.GetComponent<UILabel>();
                if (label != null && label.enabled)
                {
                    if (sb.Length > 0) sb.Append('\n');
                    sb.Append(PathOf(go)).Append(": ").Append((label.text ?? "").Replace("\n", "\\n"));
                }
            }
        return sb.ToString();
    }

    // The index-th active object of that name in scene order (copies of a prefab answer to its name).
    public static GameObject Find(string name, int index = 0)
    {
        foreach (GameObject root in Engine.Roots)
            foreach (GameObject go in Walk(root))
                if ((go.name == name || go.name == name + "(Clone)") && index-- == 0)
                    return go;
        return null;
    }

    // The active objects of a tree, depth first in scene order.
    static IEnumerable<GameObject> Walk(GameObject go)
    {
        if (go == null || !go.activeInHierarchy)
            yield break;
        yield return go;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; i++)
            foreach (GameObject child in Walk(t.GetChild(i).gameObject))
                yield return child;
    }

    static string PathOf(GameObject go)
    {
        string path = go.name;
        for (Transform t = go.transform.parent; t != null; t = t.parent)
            path = t.gameObject.name + "/" + path;
        return path;
    }
}
