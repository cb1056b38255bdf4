// The Unity editor's part: the command loop, playing a scene at about 30 frames a second.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
    static bool quit;

    public static void Main(string[] args)
    {
        Engine.Reset();
        Scenes.Register();
        Engine.SceneLoaded += name => Console.WriteLine("Scene loaded: " + name);
        Application.quitting += () => quit = true;
        Engine.LoadScene(args.Length > 0 ? args[0] : "preload");

        ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        bool inputEnded = false;
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Enqueue(line);
            }
            inputEnded = true;
        });
        reader.IsBackground = true;
        reader.Start();

        while (!quit)
        {
            bool ended = inputEnded;
            string next;
            if (lines.TryDequeue(out next))
            {
                Execute(next);
            }
            else if (ended)
            {
                break;
            }
            else
            {
                Engine.RunFrame();
            }
            Thread.Sleep((int)(Engine.FrameTime * 1000));
        }
        Console.WriteLine(quit ? "Application.Quit" : "End of input");
    }

    /// <summary>Applies one command's input and runs its frames, without waiting.</summary>
    public static void Execute(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return;
        }
        string rest = line.Trim().Substring(w[0].Length).Trim();
        float[] f = new float[w.Length];
        bool numbers = true;
        for (int i = 1; i < w.Length; i++)
        {
            numbers &= float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out f[i]);
        }
        int n;
        bool counted = w.Length > 2 && int.TryParse(w[w.Length - 1], out n);
        n = counted ? (int)f[w.Length - 1] : 1;
        string text = counted ? rest.Substring(0, rest.LastIndexOf(' ')).TrimEnd() : rest;
        KeyCode key;
        bool keyed = Enum.TryParse(w.Length > 1 ? w[1] : "", true, out key) && !char.IsDigit(w[1][0]);

        if (w[0] == "frames" && w.Length == 2 && int.TryParse(w[1], out n))
        {
            Frames(n);
        }
        else if ((w[0] == "click" || (w[0] == "press" && counted)) && w.Length > 1)
        {
            bool press = w[0] == "press";
            Engine.Control c = Find(text, press ? 1 : n, press);
            if (c != null)
            {
                Vector2 centre = new Vector2(c.Rect.x + c.Rect.width / 2, c.Rect.y + c.Rect.height / 2);
                Engine.QueueEvent(EventType.MouseDown, centre);
                Frames(press ? n : 0);
                Engine.QueueEvent(EventType.MouseUp, centre);
                Engine.RunFrame();
            }
        }
        else if (w[0] == "type" && w.Length > 1)
        {
            Engine.TypeText(rest);
            Engine.RunFrame();
        }
        else if ((w[0] == "key" && w.Length == 2 || w[0] == "hold" && w.Length == 3 && counted) && keyed)
        {
            Engine.SetKey(key, true);
            Frames(n);
            Engine.SetKey(key, false);
        }
        else if (w[0] == "touch" && w.Length == 6 && numbers && counted && n >= 2)
        {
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
        else if (w[0] == "screen" && w.Length == 1)
        {
            foreach (Engine.Control c in Engine.Drawn)
            {
                Rect r = c.Rect;
                Console.WriteLine("  {0} {1},{2},{3},{4} \"{5}\"", c.Kind, r.x, r.y, r.width, r.height, c.Text);
            }
        }
        else
        {
            Console.WriteLine("commands: frames N | click TEXT [K] | press TEXT N | type TEXT | key NAME | hold NAME N"
                + " | touch X Y DX DY N | wheel D | screen");
        }
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Engine.RunFrame();
        }
    }

    /// <summary>The k-th drawn button with exactly this text; press also takes a RepeatButton.</summary>
    static Engine.Control Find(string text, int k, bool repeat)
    {
        foreach (Engine.Control c in Engine.Drawn)
        {
            if (c.Text == text && (c.Kind == "Button" || repeat && c.Kind == "RepeatButton") && --k == 0)
            {
                return c;
            }
        }
        Console.WriteLine("no such control: " + text);
        return null;
    }
}
