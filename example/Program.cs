// The Unity editor's part: the command loop, playing a scene at about 30 frames a second.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Set only from Application.quitting; the loop tests it before each pass, so a quit raised
    /// inside a command ends the loop once that command returns.
    /// </summary>
    static bool quit;

    public static void Main(string[] args)
    {
        Engine.Reset();
        // Registers the builders that LoadScene's names refer to, so it comes before the first
        // load.
        Scenes.Register();
        Engine.SceneLoaded += name => Console.WriteLine("Scene loaded: " + name);
        Application.quitting += () => quit = true;
        // The first argument picks the starting scene, e.g. "room1_local"; with no argument the
        // game starts at "preload".
        Engine.LoadScene(args.Length > 0 ? args[0] : "preload");

        ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        bool inputEnded = false;
        // Console lines are read on their own thread, so waiting for input never stops frames from
        // running; the queue hands the lines to the main loop.
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Enqueue(line);
            }
            // Set only after every line has been queued, so once it is true the queue holds all
            // the input there will be.
            inputEnded = true;
        });
        // A background thread does not keep the process alive, so leaving the loop ends the
        // program even while ReadLine is still waiting.
        reader.IsBackground = true;
        reader.Start();

        while (!quit)
        {
            // The flag is read before the dequeue: if it were read after a failed dequeue, a last
            // line queued in between could be lost by the break.
            bool ended = inputEnded;
            string next;
            if (lines.TryDequeue(out next))
            {
                // At most one command runs per pass, and no idle frame runs in that pass.
                Execute(next);
            }
            else if (ended)
            {
                break;
            }
            else
            {
                // With no pending command the scene still advances one frame, so it keeps playing
                // between commands.
                Engine.RunFrame();
            }
            // One frame's time of sleep follows each pass; the frames a command runs itself are
            // not waited for.
            Thread.Sleep((int)(Engine.FrameTime * 1000));
        }
        Console.WriteLine(quit ? "Application.Quit" : "End of input");
    }

    /// <summary>Applies one command's input and runs its frames, without waiting.</summary>
    public static void Execute(string line)
    {
        // Empty entries are dropped, so "click   Ok" gives ["click", "Ok"].
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return;
        }
        // rest is everything after the command word with its inner spacing kept; it is the text to
        // type or to look for.
        string rest = line.Trim().Substring(w[0].Length).Trim();
        float[] f = new float[w.Length];
        bool numbers = true;
        // f[0] stays 0; &= parses every word, so numbers is true only if all words after the
        // command are floats, and it is true for a bare command.
        for (int i = 1; i < w.Length; i++)
        {
            numbers &= float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out f[i]);
        }
        int n;
        // A last number is a count, unless the whole text is drawn as it is ("Item 2").
        bool counted = w.Length > 2 && int.TryParse(w[w.Length - 1], out n) && !Engine.Drawn.Exists(c => c.Text == rest);
        // For "click Start 2" with nothing drawn as "Start 2", n is 2 and text is "Start"; without
        // a count n is 1 and text is all of rest.
        n = counted ? (int)f[w.Length - 1] : 1;
        string text = counted ? rest.Substring(0, rest.LastIndexOf(' ')).TrimEnd() : rest;
        KeyCode key;
        // The digit test matters because Enum.TryParse also accepts numbers, so "key 5" would
        // parse; with no second word the parse of "" fails first, so w[1] is never read.
        bool keyed = Enum.TryParse(w.Length > 1 ? w[1] : "", true, out key) && !char.IsDigit(w[1][0]);

        // frames needs its own parse of n, because a count is only taken from three or more words.
        if (w[0] == "frames" && w.Length == 2 && int.TryParse(w[1], out n))
        {
            Frames(n);
        }
        else if ((w[0] == "click" || (w[0] == "press" && counted)) && w.Length > 1)
        {
            bool press = w[0] == "press";
            // click takes the n-th control with this text, and press always the first, using n as
            // the number of frames to hold it.
            Engine.Control c = Find(text, press ? 1 : n, press);
            if (c != null)
            {
                // A Rect at 20,20 sized 300×40 is clicked at (170, 40).
                Vector2 centre = new Vector2(c.Rect.x + c.Rect.width / 2, c.Rect.y + c.Rect.height / 2);
                Engine.QueueEvent(EventType.MouseDown, centre);
                // For click, down and up are both queued before the single frame that follows;
                // press runs n frames between them.
                Frames(press ? n : 0);
                Engine.QueueEvent(EventType.MouseUp, centre);
                Engine.RunFrame();
            }
        }
        else if (w[0] == "type" && w.Length > 1)
        {
            // All of rest is typed, spaces included, and one frame then runs.
            Engine.TypeText(rest);
            Engine.RunFrame();
        }
        else if ((w[0] == "key" && w.Length == 2 || w[0] == "hold" && w.Length == 3 && counted) && keyed)
        {
            Engine.SetKey(key, true);
            Frames(n);
            // No frame runs after the release, so it shows in whichever frame runs next.
            Engine.SetKey(key, false);
        }
        else if (w[0] == "touch" && w.Length == 6 && numbers && counted && n >= 2)
        {
            // "touch 100 200 10 0 3" gives Began at (100,200), Moved at (110,200), Ended at
            // (120,200), one frame each.
            Touch touch = new Touch();
            touch.position = new Vector2(f[1], f[2]);
            for (int i = 0; i < n; i++)
            {
                touch.deltaPosition = i == 0 ? Vector2.zero : new Vector2(f[3], f[4]);
                touch.position += touch.deltaPosition;
                touch.phase = i == 0 ? TouchPhase.Began : i == n - 1 ? TouchPhase.Ended : TouchPhase.Moved;
                Engine.SetTouches(touch);
                Engine.RunFrame();
            }
        }
        else if (w[0] == "wheel" && w.Length == 2 && numbers)
        {
            Engine.SetAxis("Mouse ScrollWheel", f[1]);
            Engine.RunFrame();
        }
        else if (w[0] == "drag" && w.Length == 4 && numbers)
        {
            Vector2 from = new Vector2(f[1], f[2]), to = new Vector2(f[1], f[2] + f[3]);
            Engine.QueueEvent(EventType.MouseDown, from);
            Engine.RunFrame();
            Engine.QueueEvent(EventType.MouseDrag, to, new Vector2(0, f[3]));
            Engine.RunFrame();
            Engine.QueueEvent(EventType.MouseUp, to);
            Engine.RunFrame();
        }
        else if (w[0] == "screen" && w.Length == 1)
        {
            foreach (Engine.Control c in Engine.Drawn)
            {
                Rect r = c.Rect;
                Console.WriteLine("  {0} {1},{2},{3},{4} \"{5}\"", c.Kind, r.x, r.y, r.width, r.height, c.Text);
            }
        }
        else if (w[0] == "scene" && w.Length == 1)
        {
            foreach (GameObject go in Engine.Objects)
            {
                if (go.transform.parent == null)
                {
                    Show(go, "  ");
                }
            }
        }
        else
        {
            Console.WriteLine("commands: frames N | click TEXT [K] | press TEXT N | type TEXT | key NAME | hold NAME N"
                + " | touch X Y DX DY N | wheel D | drag X Y DY | screen | scene");
        }
    }

    /// <summary>
    /// Runs n frames back to back with no sleep; zero or a negative n runs none, which click relies
    /// on.
    /// </summary>
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Engine.RunFrame();
        }
    }

    /// <summary>
    /// An active object (the editor's Hierarchy): its name, position, euler angles and what its
    /// Animator, TextMesh, AudioSource and Renderer show, then its children, indented.
    /// </summary>
    static void Show(GameObject go, string indent)
    {
        // An inactive object is left out together with its whole subtree.
        if (!go.activeSelf)
        {
            return;
        }
        string line = indent + go.name + " " + go.transform.position + " " + go.transform.eulerAngles;
        Animator animator = go.GetComponent<Animator>();
        if (animator != null)
        {
            // AnimationIndex is the integer that AnimatorMy sets.
            line += " AnimationIndex " + animator.GetInteger("AnimationIndex");
        }
        TextMesh textMesh = go.GetComponent<TextMesh>();
        if (textMesh != null)
        {
            line += " text \"" + textMesh.text + "\"";
        }
        AudioSource audio = go.GetComponent<AudioSource>();
        if (audio != null)
        {
            line += " clip " + (audio.clip != null ? audio.clip.name : "none") + (audio.isPlaying ? " playing" : " stopped");
        }
        Renderer renderer = go.GetComponent<Renderer>();
        if (renderer != null)
        {
            Texture texture = renderer.material.GetTexture("_MainTex");
            line += " _MainTex " + (texture != null ? texture.name : "none");
        }
        Console.WriteLine(line);
        // Children are found by scanning every object, so they print in Engine.Objects order.
        foreach (GameObject child in Engine.Objects)
        {
            if (child.transform.parent == go.transform)
            {
                Show(child, indent + "  ");
            }
        }
    }

    /// <summary>
    /// The k-th drawn button with exactly this text, or box (MyGUI's buttons are drawn as boxes);
    /// press also takes a RepeatButton.
    /// </summary>
    static Engine.Control Find(string text, int k, bool repeat)
    {
        foreach (Engine.Control c in Engine.Drawn)
        {
            // k drops only on a match, so k = 2 skips the first match; a k of 0 or less never
            // reaches zero and nothing is found.
            if (c.Text == text && (c.Kind == "Button" || c.Kind == "Box" || repeat && c.Kind == "RepeatButton") && --k == 0)
            {
                return c;
            }
        }
        Console.WriteLine("no such control: " + text);
        return null;
    }
}
