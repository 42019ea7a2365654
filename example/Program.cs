// Starts the game as the engine would: loads the first scene, then plays commands from standard
// input, one a line, until the input ends or the game quits.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // Set before any scene starts, so PlayerPrefs use game.prefs in the current working
        // directory.
        PlayerPrefs.FilePath = Path.Combine(Directory.GetCurrentDirectory(), "game.prefs");
        Scenes.Register();
        // The first argument names the starting scene, one of those Scenes.Register adds; with no
        // argument, Logo starts.
        Host.Start(args.Length > 0 ? args[0] : "Logo");
        Console.WriteLine("Commands: down X Y, move X Y, up, wait S, click NAME, swipe N, key escape, show");
        // QuitRequested is tested before each read, so no line is read after the game asks to
        // quit; the end of input also ends the loop.
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null) Do(line);
        Host.Shutdown();
    }

    /// <summary>Plays one command.</summary>
    public static void Do(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // Parses with the invariant culture, so a point is the decimal mark on any machine; a
        // missing or bad argument throws, and nothing here catches it.
        float Number(int i) { return float.Parse(w[i], CultureInfo.InvariantCulture); }
        // Command coordinates are world units on the z=0 plane, turned into screen pixels by the
        // main camera.
        Vector3 Touch() { return Camera.main.WorldToScreenPoint(new Vector3(Number(1), Number(2), 0)); }
        switch (w[0])
        {
            // One frame follows the press so scripts see it; move runs no frame and leaves the new
            // position for the next down, up or wait.
            case "down": Input.Press(Touch()); Host.Frame(); break;
            case "move": Input.mousePosition = Touch(); break;
            case "up": Input.Release(); Host.Frame(); break;
            case "wait": Host.Run(Number(1)); break;
            case "click":
                // Only active objects are searched and the first match wins, so of the two
                // BackBttn buttons only one on an active panel can be clicked.
                Button button = Visible<Button>().FirstOrDefault(b => b.name == w[1]);
                if (button == null) Console.WriteLine(w[1] + " can't be seen");
                else button.onClick.Invoke();
                break;
            case "swipe":
                ScrollSnapRect scroll = Visible<ScrollSnapRect>().FirstOrDefault();
                if (scroll == null) Console.WriteLine("the shop can't be seen");
                else scroll.SetPage(int.Parse(w[1]));
                break;
            // The key is held down for one frame only; any other key falls through to the
            // unknown-command message.
            case "key" when w.Length > 1 && w[1] == "escape": Input.SetKey(KeyCode.Escape, true); Host.Frame(); Input.SetKey(KeyCode.Escape, false); break;
            case "show": Show(); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    static T[] Visible<T>()
    {
        return Host.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();
    }

    static void Show()
    {
        Console.WriteLine("screen: " + string.Join(", ", Scenes.Panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
        foreach (Text t in Visible<Text>().Where(t => t.text != ""))
            Console.WriteLine("  " + t.name + ": " + t.text);
        foreach (Image i in Visible<Image>().Where(i => i.sprite != null))
            Console.WriteLine("  " + i.name + ": [" + i.sprite.name + "]");
        foreach (Scrollbar s in Visible<Scrollbar>())
            Console.WriteLine("  " + s.name + ": value " + s.value + ", size " + s.size);
        Console.WriteLine("buttons: " + string.Join(", ", Visible<Button>().Select(b => b.name)));
        Console.WriteLine("playing: " + string.Join(", ", Visible<ParticleSystem>().Where(p => p.isPlaying).Select(p => p.name)));
        // Layer 8 is the GamePanel touch area and layer 11 marks monster balls; the world radius
        // is the collider radius times the x scale, e.g. 1.6 x 0.15 = 0.24 for a ball.
        if (Visible<BoxCollider2D>().Any(c => c.gameObject.layer == 8)) Console.WriteLine("field: " + string.Join(", ", Visible<CircleCollider2D>().Select(c =>
            (c.gameObject.layer == 11 ? "ball " : "circle ") + (Vector2)c.transform.position + " r=" + (c.radius * c.transform.localScale.x).ToString("F2", CultureInfo.InvariantCulture))));
    }
}
