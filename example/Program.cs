// The start: it loads the scenes and stands in for the keyboard and mouse with typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Set by the Application.quitting handler that Main registers, so a Quit called from any
    /// script ends the loop before the next command is read.
    /// </summary>
    static bool quit;

    public static void Main()
    {
        Application.quitting += () => quit = true;
        Scenes.Register();
        SceneManager.LoadScene(0);
        // One Step runs before the first HUD, so every running script has had its Start and one
        // Update by the time the texts are printed.
        Engine.Step();
        PrintHud();
        string line;
        // Ends at end of input, when ReadLine gives null, or once quit is set; a quit is seen only
        // after the command that caused it has finished.
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Do(line);
        }
    }

    // Runs one typed command, then prints the HUD.
    public static void Do(string line)
    {
        // Runs of spaces count as one, and a blank line does nothing, not even printing the HUD.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        string rest = string.Join(" ", words.Skip(1));
        // Each word after the command is read with the invariant culture, so 0.5 works in any
        // locale; a word that does not parse becomes NaN, which the check below rejects, e.g. look
        // 5 abc gives [5, NaN].
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
        // The whole rest must match a KeyCode name exactly, case included: key Space works, key
        // space does not.
        bool key = Enum.GetNames(typeof(KeyCode)).Contains(rest);
        if (!key && (words[0] == "key" || words[0] == "hold" || words[0] == "release"))
        {
            Console.WriteLine($"No key named '{rest}'");
            return;
        }
        KeyCode code = key ? Enum.Parse<KeyCode>(rest) : KeyCode.None;
        // How many numbers the command needs: look and move 2, click, scroll and wait 1; other
        // commands are not checked here. click takes only 0 or 1, so click 2 is refused.
        int count = words[0] == "look" || words[0] == "move" ? 2 : words[0] == "click" || words[0] == "scroll" || words[0] == "wait" ? 1 : 0;
        if (count > 0 && (numbers.Length != count || numbers.Any(float.IsNaN) || words[0] == "click" && numbers[0] != 0f && numbers[0] != 1f))
        {
            Console.WriteLine($"'{rest}' is not what {words[0]} takes: see the instructions");
            return;
        }
        switch (words[0])
        {
            case "press":
                Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == rest);
                if (button == null)
                {
                    Console.WriteLine($"No button named '{rest}' here");
                    return;
                }
                button.onClick.Invoke();
                Engine.Step();
                break;
            case "key":
                Tap(down => Input.SetKey(code, down));
                break;
            case "hold":
            case "release":
                // The key stays as set across later commands, so hold LeftShift followed by move 0
                // 1 keeps sprinting until release LeftShift.
                Input.SetKey(code, words[0] == "hold");
                Engine.Step();
                break;
            case "click":
                Tap(down => Input.SetMouseButton((int)numbers[0], down));
                break;
            case "scroll":
                Tap(down => Input.SetAxis("Mouse ScrollWheel", down ? numbers[0] : 0f));
                break;
            case "look":
                Tap(down =>
                {
                    Input.SetAxis("Mouse X", down ? numbers[0] : 0f);
                    Input.SetAxis("Mouse Y", down ? numbers[1] : 0f);
                });
                break;
            case "move":
                // Unlike look, these axes are not reset: the walk goes on through later commands
                // until move 0 0.
                Input.SetAxis("Horizontal", numbers[0]);
                Input.SetAxis("Vertical", numbers[1]);
                Engine.Step();
                break;
            case "wait":
                Engine.Run(numbers[0]);
                break;
            case "show":
                foreach (Renderer shown in Object.FindObjectsOfType<Renderer>().Where(r => r.enabled))
                {
                    Transform t = shown.transform;
                    Console.WriteLine($"{shown.name} at {t.position} turned {t.rotation.eulerAngles}: {shown.sharedMaterial?.name} {shown.sharedMaterial?.color}");
                }
                foreach (Image image in Object.FindObjectsOfType<Image>())
                {
                    Console.WriteLine($"{image.name}: {image.color}");
                }
                break;
            default:
                Console.WriteLine($"Unknown command '{words[0]}': see the instructions");
                return;
        }
        PrintHud();
    }

    // Held for one frame, then let go; the game runs on for a tenth of a second, as between two keystrokes.
    static void Tap(Action<bool> set)
    {
        set(true);
        // Input keeps the previous frame's keys until the end of Step, so GetKeyDown sees this
        // press during this one frame only.
        Engine.Step();
        set(false);
        Engine.Run(0.1f);
    }

    static void PrintHud()
    {
        foreach (Text text in Object.FindObjectsOfType<Text>())
        {
            // Line breaks are folded into " | " so each text prints on a single line.
            Console.WriteLine($"{text.name}: {text.text.Replace("\n", " | ")}");
        }
    }
}
