// The host: does Unity's part for the game. It builds the scenes, runs the frame loop and takes
// one command a line from standard input: click NAME, tap X Y, wait S, show, quit.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    static void Main()
    {
        Start();
        // The loop reads until standard input ends or Engine.Quit turns true, and it checks the
        // flag before each read, so it stops without waiting for another line.
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null) Run(line, Console.Out);
    }

    /// <summary>Opens Home and runs its first frame.</summary>
    public static void Start()
    {
        // Register fills the layer names and pairs the names "Home", "SelectLevel" and "GamePlay"
        // with their builders before Load asks for "Home".
        Scenes.Register();
        Engine.Load("Home");
        Engine.Frame();
    }

    public static void Run(string line, TextWriter output)
    {
        // Words are split on spaces with empty entries dropped, so extra spaces do no harm, and a
        // blank line gives no words and is ignored.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0])
        {
            case "click":
                // Of the objects with that name, the first whose Button is enabled and
                // interactable is clicked, and a disabled or non-interactable button is reported
                // the same as a missing one.
                Button b = Engine.Objects.Where(g => g.name == w[1]).Select(g => g.GetComponent<Button>()).FirstOrDefault(x => x != null && x.enabled && x.interactable);
                if (b == null) { output.WriteLine("no button " + w[1]); return; }
                b.onClick.Invoke();
                Engine.Frame();
                break;
            case "tap":
                // The press is held for one frame and released before a second frame, so the game
                // sees the touch and its release in different frames.
                Engine.Press(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture));
                Engine.Frame();
                Engine.Release();
                Engine.Frame();
                break;
            case "wait":
                // One frame stands for 0.02 seconds, so "wait 1" runs 50 frames and "wait 0.01"
                // gives 0.5, which Math.Round takes to the even 0, so no frame runs.
                for (int i = (int)Math.Round(double.Parse(w[1], CultureInfo.InvariantCulture) / 0.02); i > 0 && !Engine.Quit; i--) Engine.Frame();
                break;
            case "show":
                Show(output);
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                output.WriteLine("commands: click NAME, tap X Y, wait S, show, quit");
                break;
        }
    }

    static void Show(TextWriter output)
    {
        output.WriteLine("scene: " + Engine.Scene);
        foreach (GameObject g in Engine.Objects.ToList())
        {
            if (g.GetComponent<Text>() is Text t && t.enabled) output.WriteLine(g.name + ": " + t.text);
            if (g.GetComponent<TextMesh>() is TextMesh m) output.WriteLine(g.name + ": " + m.text);
            Image image = g.GetComponent<Image>();
            // A sprite name is added in brackets only when the Image holds a sprite, as in "button
            // BtnPlay [BtnPlay]".
            string sprite = image != null && image.sprite ? " [" + image.sprite.name + "]" : "";
            if (g.GetComponent<Button>() is Button b) output.WriteLine("button " + g.name + sprite + (b.interactable ? "" : " (not interactable)"));
            else if (image != null) output.WriteLine("image " + g.name + sprite);
            // The position prints as a Vector2, so z is dropped.
            if (g.tag == "Ball") output.WriteLine("ball " + g.name + " at " + (Vector2)g.transform.position);
        }
    }
}
