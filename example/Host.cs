/*
 * Replays a text script against the built scene. Main builds the scene once and passes each line
 * of standard input to Do, which echoes the line and acts on its first word. The commands tap,
 * send, answer, swipe and key are followed by one Engine.Frame so the game can react to them. The
 * commands wait, show and prefs, and unknown commands, return without that frame. A failing line
 * prints an error and the run goes on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the scene, then does for each line of standard input what Unity or the
/// Android side would do. The game's own logs are printed as they come.
/// </summary>
public static class Host
{
    public static void Main()
    {
        Scene.Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Do(line);
        }
    }

    public static void Do(string line)
    {
        // With a count of 4, the last word keeps the rest of the line, spaces included: "send Shop
        // Buy 1 2" gives w[3] = "1 2".
        string[] w = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are neither echoed nor framed.
        if (w.Length == 0 || w[0].StartsWith("#"))
        {
            return;
        }
        Console.WriteLine("> " + line.Trim());
        try
        {
            switch (w[0])
            {
                case "tap":
                    Tap(Find(w[1]), w.Length > 2 ? w[2] : null, w.Length > 3 ? w[3] : null);
                    break;
                case "send":
                    Find(w[1]).SendMessage(w[2], w[3]);
                    break;
                case "answer":
                    AndroidJavaObject.SetAnswer(w[1], w[2], w[3]);
                    break;
                case "wait":
                    // Advance moves the clock itself, so no extra frame follows.
                    Engine.Advance(float.Parse(w[1], CultureInfo.InvariantCulture));
                    return;
                case "swipe":
                    Find(w[1]).GetComponent<ScrollRect>().horizontalNormalizedPosition = float.Parse(w[2], CultureInfo.InvariantCulture);
                    break;
                case "key":
                    Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
                    break;
                case "show":
                    Show(Find(w[1]).transform, "");
                    return;
                case "prefs":
                    foreach (KeyValuePair<string, string> p in PlayerPrefs.All)
                    {
                        Console.WriteLine(p.Key + " = " + p.Value);
                    }
                    return;
                default:
                    Console.WriteLine("unknown command: " + w[0]);
                    return;
            }
            Engine.Frame();
        }
        catch (Exception e)
        {
            // The inner exception is printed when there is one. A missing word (IndexOutOfRange)
            // also lands here, so one bad line does not end the script.
            Console.WriteLine("ERROR: " + (e.InnerException ?? e).ToString());
        }
    }

    static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            // GameObject.Find sees only active objects, so a hidden screen's objects fail here.
            throw new ArgumentException("no active object " + name);
        }
        return go;
    }

    /// <summary>
    /// A button: with no method, its onClick; else the method that the button calls through
    /// SendMessage, with the text turned into the method's parameter type, as the inspector would.
    /// </summary>
    static void Tap(GameObject go, string method, string arg)
    {
        if (method == null)
        {
            go.GetComponent<Button>().onClick.Invoke();
            return;
        }
        if (arg == null)
        {
            go.SendMessage(method);
            return;
        }
        foreach (Component c in go.GetComponents<Component>())
        {
            // The first component with a one-parameter method of that name decides the type: "tap
            // Shop Buy 3" with Buy(int) sends the int 3, and enums are parsed by member name. If
            // no component matches, the raw text is sent as a string.
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            if (m != null && m.GetParameters().Length == 1)
            {
                Type t = m.GetParameters()[0].ParameterType;
                go.SendMessage(method, t.IsEnum ? Enum.Parse(t, arg) : Convert.ChangeType(arg, t, CultureInfo.InvariantCulture));
                return;
            }
        }
        go.SendMessage(method, arg);
    }

    /// <summary>
    /// What the screen shows: each active object under it, with its text.
    /// </summary>
    static void Show(Transform t, string indent)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            Transform c = t.GetChild(i);
            // An inactive child and its whole subtree are skipped. A Text takes precedence over an
            // InputField on the same object.
            if (!c.gameObject.activeSelf)
            {
                continue;
            }
            Text text = c.GetComponent<Text>();
            InputField input = c.GetComponent<InputField>();
            Console.WriteLine(indent + c.name + (text != null ? ": " + text.text : input != null ? ": " + input.text : ""));
            Show(c, indent + "  ");
        }
    }
}
