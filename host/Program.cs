// The start: does the engine's host part. It builds the scenes, runs frames, feeds input and
// contacts from typed commands, and prints the screen as text.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Seconds per frame. Every command advances the world in whole frames of this length, so "wait
    /// 1" runs 50 frames.
    /// </summary>
    public const float Step = 0.02f;

    public static void Main()
    {
        Console.WriteLine(Start());
        string line;
        // The loop stops at the end of input or once a script has called Application.Quit. The
        // flag is checked before each read, so the reply to the quitting command is still printed.
        while (!World.QuitCalled && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Run(line));
        }
    }

    // A fresh world with the first scene, Stats, built and started.
    public static string Start()
    {
        World.Clear();
        Scenes.Register();
        // LoadLevel only records the name. Frames builds the scene at the end of its first frame,
        // then runs one more so the new scene's Start and Update calls happen before the first
        // screen is printed.
        Application.LoadLevel("Stats");
        Frames(Step);
        return Screen();
    }

    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.FirstOrDefault();
        // Both verbs run the frames, but only hold keeps Mouse0 down while they run. The number is
        // read with the invariant culture, so 0.5 parses in any locale.
        if (words.Length == 2 && (command == "wait" || command == "hold") && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            World.Hold(KeyCode.Mouse0, command == "hold");
            Frames(seconds);
            World.Hold(KeyCode.Mouse0, false);
        }
        else if (words.Length == 2 && command == "click")
        {
            Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == words[1]);
            if (button == null) return "No button named " + words[1];
            // A button that is off is still found, but its listeners do not run; one frame passes
            // either way.
            if (button.interactable) button.onClick.Invoke();
            Frames(Step);
        }
        else if (words.Length == 3 && command == "touch")
        {
            // Checks both names and reports the first one that has no active match.
            string missing = words.Skip(1).FirstOrDefault(name => GameObject.Find(name) == null);
            if (missing != null) return "No active object named " + missing;
            World.Touch(GameObject.Find(words[1]), GameObject.Find(words[2]));
            Frames(Step);
        }
        else if (line.Trim() == "escape")
        {
            World.Hold(KeyCode.Escape, true);
            Frames(Step);
            World.Hold(KeyCode.Escape, false);
        }
        else
        {
            return "Unknown command: " + line.Trim() + " (wait S, hold S, click NAME, touch A B, escape)";
        }
        return Screen();
    }

    // Runs the frames of that many seconds, and one more after a level load so the new scene starts.
    static void Frames(float seconds)
    {
        bool loaded = false;
        // Runs Math.Round(seconds / Step) frames, which is none for 0 or less, plus the extra
        // frame after a load.
        for (int i = 0; (i < Math.Round(seconds / Step) || loaded) && !World.QuitCalled; i++)
        {
            // Trace for one step: frame 0 loads, so loaded turns true and keeps the loop going
            // past the count; frame 1 returns false and the loop ends. A load on the extra frame
            // itself turns loaded false, so it earns no further frame.
            loaded = World.Frame(Step) && !loaded;
        }
    }

    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("== " + Application.loadedLevelName + " ==\n");
        foreach (Text text in Object.FindObjectsOfType<Text>())
        {
            screen.AppendLine(text.name + ": " + text.text);
        }
        foreach (Button button in Object.FindObjectsOfType<Button>())
        {
            screen.AppendLine(button.name + (button.interactable ? " [on]" : " [off]"));
        }
        // Only sprites under the main camera are listed; with no main camera the list is empty.
        foreach (SpriteRenderer sprite in Camera.main?.GetComponentsInChildren<SpriteRenderer>() ?? new SpriteRenderer[0])
        {
            screen.AppendLine(FormattableString.Invariant($"{sprite.name} alpha {sprite.color.a:0.##}"));
        }
        GameObject player = GameObject.Find("Player");
        if (player != null)
        {
            Animator animator = player.GetComponent<Animator>();
            // Lists the named Animator bools that are true; a bool never set counts as false.
            string[] poses = new[] { "flapping", "falling", "walking", "poisoned", "electrified" }.Where(animator.GetBool).ToArray();
            screen.AppendLine(FormattableString.Invariant($"Player height {player.transform.position.y:0.00} {string.Join(" ", poses)}"));
        }
        return screen.ToString().TrimEnd();
    }
}
