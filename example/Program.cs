// The start: does the engine's part on the stand-in. It registers the scenes, loads the first one
// and runs the frame loop from commands typed on standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Builds the slash-joined name chain from the root down, so the ready toggle of the first
    /// lobby slot reads "Lobby/Slot1/Panel/Ready"; both click and show use this form.
    /// </summary>
    static string path(GameObject go) =>
        go.transform.parent == null ? go.name : path(go.transform.parent.gameObject) + "/" + go.name;

    /// <summary>
    /// Invariant culture makes "0.5" parse the same on any locale; text that is not a number throws
    /// FormatException, which the loop reports as an unknown command.
    /// </summary>
    static float number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("Scenes/Story");
        Engine.Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so runs of spaces count as one separator.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Everything after the command word, joined by single spaces; key and click take their
            // name from here, so a name may itself hold spaces.
            var rest = string.Join(" ", words.Skip(1));
            try
            {
                switch (words.FirstOrDefault())
                {
                    case "key":
                        // A press counts as down only during the next frame, so key steps once at
                        // once; axis and mouse hold their values and need a later wait to be read.
                        Input.Press(rest);
                        Engine.Step();
                        break;
                    case "axis":
                        Input.SetAxis(words[1], number(words[2]));
                        break;
                    case "mouse":
                        Input.mousePosition = new Vector3(number(words[1]), number(words[2]), 0);
                        break;
                    case "click":
                        // Only active objects are searched, so a toggle under a hidden panel
                        // reports "no toggle at" until its panel is shown.
                        var toggle = Engine.active.FirstOrDefault(g => path(g) == rest)?.GetComponent<Toggle>();
                        if (toggle == null) Console.WriteLine("no toggle at " + rest);
                        else toggle.isOn = !toggle.isOn;
                        break;
                    case "wait":
                        Engine.Run(number(words[1]));
                        break;
                    case "show":
                        Console.WriteLine("scene " + Engine.sceneName);
                        foreach (var go in Engine.active)
                        {
                            var text = go.GetComponent<Text>();
                            Console.WriteLine($"  {path(go)} {go.transform.position}" + (text != null && text.enabled ? $" \"{text.text}\"" : ""));
                        }
                        break;
                    // An empty or all-space line gives no first word and is skipped.
                    case null:
                        break;
                    default:
                        throw new FormatException();
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("unknown command: " + line);
            }
        }
    }
}
