// The host's part: loads a scene through the stand-in's SceneManager (Scenes builds its objects) and runs
// frames from commands typed on standard input.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Game seconds per frame, used for every step, key tap and wait.
    /// </summary>
    public const float FrameTime = 0.02f;
    public static bool Quit;
    /// <summary>
    /// Keeps the wiring to one time, so a second Start neither appends the scene names again nor
    /// subscribes Build twice, which would build each object twice.
    /// </summary>
    static bool wired;

    public static void Main(string[] args)
    {
        // The menu loads when no scene is given; one command runs per line until input ends or
        // Quit is set.
        Start(args.Length > 0 ? args[0] : "MainMenu");
        string line;
        while (!Quit && (line = Console.ReadLine()) != null)
        {
            Do(line);
        }
    }

    public static void Start(string scene)
    {
        if (!wired)
        {
            wired = true;
            SceneManager.buildScenes.AddRange(Scenes.Names);
            SceneManager.sceneLoaded += Scenes.Build;
            Application.quitting += () => Quit = true;
        }
        // Cleared so a Start after a quit does not leave Main's loop stopped.
        Quit = false;
        SceneManager.LoadScene(scene);
        Settle();
    }

    /// <summary>Runs one command, then the frames that let its effects and scene loads take place.</summary>
    public static void Do(string command)
    {
        // At most two pieces, the command word and the rest; a blank line gives no words, so null
        // reaches the help text.
        string[] words = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string rest = words.Length > 1 ? words[1] : null;
        switch (words.FirstOrDefault())
        {
            case "press":
                foreach (string key in rest.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                {
                    // Names match case-insensitively, so press q space taps Q then Space; an
                    // unknown name makes Enum.Parse throw.
                    Engine.Tap(Enum.Parse<KeyCode>(key, true), FrameTime);
                }
                break;
            case "click":
                GameObject clicked = Named(rest);
                // Returning here skips Settle, so no frames run.
                if (clicked == null) return;
                Button button = clicked.GetComponent<Button>();
                // Buttons run their onClick listeners; other objects get OnMouseDown sent to their
                // scripts.
                if (button != null) button.onClick.Invoke();
                else clicked.SendMessage("OnMouseDown");
                break;
            case "move":
                // Split at the first space, so only the target's name may hold a space.
                string[] names = rest.Split(' ', 2);
                GameObject mover = Named(names[0]), target = Named(names[1]);
                if (mover == null || target == null) return;
                mover.transform.position = target.transform.position;
                break;
            case "wait":
                // Seconds become whole frames: wait 1.5 runs 1.5 / 0.02 = 75 steps before Settle.
                for (int i = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / FrameTime); i > 0; i--)
                {
                    Engine.Step(FrameTime);
                }
                break;
            case "show":
                // With no name this lists the parentless transforms FindObjectsOfType returns; a
                // missing name gives null, dropped on the next line, and show returns without
                // running frames.
                var shown = rest == null ? UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null) : new[] { Named(rest)?.transform };
                foreach (Transform t in shown.Where(t => t != null)) Show(t, 0);
                return;
            default:
                Console.WriteLine("Commands: press KEY..., click NAME, move NAME TARGET, wait SECONDS, show [NAME]");
                return;
        }
        Settle();
    }

    static GameObject Named(string name)
    {
        GameObject found = GameObject.Find(name ?? "");
        if (found == null) Console.WriteLine("No active object " + name);
        return found;
    }

    static void Settle()
    {
        // At least 3 frames, then more until Engine reports settled, capped at 50 frames, one
        // second of game time.
        int frames = 0;
        do
        {
            Engine.Step(FrameTime);
        } while ((++frames < 3 || !Engine.Settled) && frames < 50);
    }

    /// <summary>The screen as text: each active object with what it shows.</summary>
    static void Show(Transform t, int depth)
    {
        GameObject o = t.gameObject;
        string line = new string(' ', depth * 2) + o.name;
        foreach (Component c in o.GetComponents<Component>())
        {
            // TMP text is cut to maxVisibleCharacters, so a line being typed shows only its
            // revealed part: "Hello" with 2 visible prints "He".
            line += c switch
            {
                TMP_Text tmp when tmp.enabled => " \"" + tmp.text.Substring(0, Math.Min(tmp.maxVisibleCharacters, tmp.text.Length)) + "\"",
                Text text when text.enabled => " \"" + text.text + "\"",
                Image image when image.enabled && image.sprite != null => " [" + image.sprite.name + "]",
                RawImage raw when raw.enabled && raw.texture != null => " [" + raw.texture.name + "]",
                SpriteRenderer renderer when renderer.sprite != null => " [" + renderer.sprite.name + "] at " + t.position,
                Animator animator when animator.lastTrigger != null => " (" + animator.lastTrigger + ")",
                _ => "",
            };
        }
        Console.WriteLine(line);
        foreach (Transform child in t)
        {
            // Inactive children and their subtrees are left out.
            if (child.gameObject.activeSelf) Show(child, depth + 1);
        }
    }
}
