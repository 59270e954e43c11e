// The example host: registers the game's scenes, loads "movie", runs frames (30 a second) and turns
// typed commands into taps and swipes; what the game does is printed as it happens.
using System;
using System.Globalization;
using UnityEngine;

public class Host
{
    readonly Action<string> output;

    public Host(int width, int height, string dataDir, string helpUrl, Action<string> output)
    {
        this.output = output;
        Engine.Reset();
        Engine.Output = output;
        Screen.width = width;
        Screen.height = height;
        Application.persistentDataPath = dataDir;
        Scenes.Register(helpUrl);
        Application.LoadLevel("movie");
        Engine.Frame();
    }

    public void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Engine.FrameTime); i++)
            Engine.Frame();
    }

    // Pressed for one frame, released the next; screen pixels from the bottom left.
    public void Tap(float x, float y)
    {
        Engine.SetInput(true, false, new Vector3(x, y, 0));
        Engine.Frame();
        Engine.SetInput(false, true, new Vector3(x, y, 0));
        Engine.Frame();
    }

    // A touch moved by dx in steps of 30 pixels a frame, then released.
    public void Swipe(float x, float y, float dx)
    {
        Vector3 at = new Vector3(x, y, 0);
        Engine.SetInput(true, false, at, new Touch { phase = TouchPhase.Began });
        Engine.Frame();
        while (dx != 0)
        {
            float step = Math.Sign(dx) * Math.Min(30, Math.Abs(dx));
            dx -= step;
            at.x += step;
            Engine.SetInput(false, false, at, new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(step, 0) });
            Engine.Frame();
        }
        Engine.SetInput(false, true, at, new Touch { phase = TouchPhase.Ended });
        Engine.Frame();
    }

    public void Show()
    {
        foreach (GameObject go in Engine.Live())
        {
            exSprite s = (exSprite)go.GetComponent(typeof(exSprite));
            string sprite = "-";
            if (s != null && s.atlas != null && s.index >= 0)
                sprite = s.atlas.elementNames[s.index];
            float alpha = go.renderer != null ? go.renderer.material.color.a : 1;
            output(string.Format(CultureInfo.InvariantCulture, "obj {0} {1:0.#} {2:0.#} sprite={3} alpha={4:0.##}",
                go.name, go.transform.position.x, go.transform.position.y, sprite, alpha));
        }
    }

    // One command a line: wait S, tap X Y, swipe X Y DX, show, quit. False after quit.
    public bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            if (words.Length == 0)
                return true;
            if (words[0] == "quit")
                return false;
            if (words[0] == "wait")
                Wait(Number(words[1]));
            else if (words[0] == "tap")
                Tap(Number(words[1]), Number(words[2]));
            else if (words[0] == "swipe")
                Swipe(Number(words[1]), Number(words[2]), Number(words[3]));
            else if (words[0] == "show")
                Show();
            else
                output("unknown command: " + line);
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            output("usage: wait S | tap X Y | swipe X Y DX | show | quit");
        }
        return true;
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}
