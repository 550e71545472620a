/*
 * One run of the game as a person plays it: builds the first scene, runs the frames, and turns
 * typed commands into input. What the screen and speaker would show is printed by `look`.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public sealed class Session
{
    /// <summary>GameManager's isDebug as the inspector would tick it (--debug).</summary>
    public static bool DebugTick;

    readonly StringWriter output = new StringWriter();

    public Session(string scene = "MenuScenes", string prefs = null, int? seed = null, bool debug = false)
    {
        // Invariant culture keeps the decimal point the same on every machine, both in look's 0.00
        // formats and in wait's parsing.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        Engine.Out = output;
        PlayerPrefs.UseFile(prefs);
        // Without --seed the tick count seeds Random, so two runs can deal differently, while a
        // fixed seed repeats them.
        UnityEngine.Random.InitState(seed ?? Environment.TickCount);
        // This is set before LoadNow, since the Deck builder copies DebugTick into
        // GameManager.isDebug while it builds.
        DebugTick = debug;
        Scenes.Register();
        Engine.LoadNow(scene);
        // One frame runs at once, so what it prints is in the first TakeOutput that Main writes.
        Engine.Frame();
    }

    /// <summary>What was printed since the last call.</summary>
    public string TakeOutput()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    /// <summary>Runs one command and returns what it printed.</summary>
    public string Do(string line)
    {
        line = line.Trim();
        // The verb is the text before the first space, and the trimmed rest is the argument: "type
        // hello world" gives type and "hello world".
        int space = line.IndexOf(' ');
        string verb = space < 0 ? line : line.Substring(0, space);
        string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
        switch (verb)
        {
            case "look": Look(); break;
            case "press": Press(arg); break;
            case "tap": Tap(arg); break;
            // The label is handed to the engine, then one frame runs so the scene's GUI code can
            // act on it.
            case "gui": Engine.GuiClick = arg; Engine.Frame(); break;
            case "type": Type(arg); break;
            case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "quit": Engine.Quit(); break;
            default: Debug.Log("commands: look, press BUTTON, tap SPRITE, gui LABEL, type TEXT, wait SECONDS, quit"); break;
        }
        return TakeOutput();
    }

    public void Wait(float seconds)
    {
        // Frames run until the summed steps reach seconds: with a Step of 0.25, wait 1 runs four
        // frames and wait 0 runs none.
        for (float t = 0; t < seconds; t += Engine.Step) Engine.Frame();
    }

    /// <summary>
    /// It is recomputed on each read and copied to a list, so handlers that add or remove objects
    /// don't disturb the walk.
    /// </summary>
    static IEnumerable<GameObject> Shown => Engine.Objects.Where(g => g.activeInHierarchy && Visible(g)).ToList();

    /// <summary>Hidden behind a closed popup (Animator isShow false) or a disabled canvas.</summary>
    static bool Visible(GameObject g)
    {
        // The walk goes from the object up through its parents; one closed Animator or disabled
        // Canvas on any of them, the object itself included, hides it.
        for (Transform t = g.transform; t != null; t = t.parent)
        {
            Animator a = t.GetComponent<Animator>();
            Canvas c = t.GetComponent<Canvas>();
            if ((a != null && !a.GetBool("isShow")) || (c != null && !c.enabled)) return false;
        }
        return true;
    }

    void Look()
    {
        Debug.Log($"scene {Engine.SceneName} at {Time.time:0.00} s");
        foreach (GameObject g in Shown)
        {
            Animator popup = g.GetComponent<Animator>();
            if (popup != null) Debug.Log("popup " + g.name);
            Text text = g.GetComponent<Text>();
            if (text != null && text.enabled && text.text.Length > 0) Debug.Log($"text {g.name}: {text.text}");
            Image image = g.GetComponent<Image>();
            if (image != null && image.sprite != null) Debug.Log($"image {g.name}: {image.sprite.name}");
            Slider slider = g.GetComponent<Slider>();
            if (slider != null) Debug.Log($"slider {g.name}: {slider.value:0.0} of {slider.maxValue:0.0}");
            Button button = g.GetComponent<Button>();
            if (button != null) Debug.Log("button " + g.name);
            AudioSource audio = g.GetComponent<AudioSource>();
            if (audio != null && audio.isPlaying) Debug.Log($"sound {audio.clip.name}{(audio.loop ? " (loop)" : "")}");
        }
        // Sprites are listed by sortingOrder from lowest up, so the one drawn on top comes last.
        foreach (SpriteRenderer r in Shown.Select(g => g.GetComponent<SpriteRenderer>())
                     .Where(r => r != null && r.enabled && r.sprite != null).OrderBy(r => r.sortingOrder))
        {
            Vector3 p = r.transform.position;
            Debug.Log($"sprite {r.sprite.name} at ({p.x:0.00}, {p.y:0.00})");
        }
        foreach (string label in Engine.GuiLabels) Debug.Log("gui " + label);
    }

    void Press(string name)
    {
        Button button = Shown.Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null && b.name == name && b.enabled);
        if (button == null) { Debug.Log("no button " + name); return; }
        // An exception from a handler is logged and the frame still runs, so one bad click does
        // not end the session.
        try { button.onClick.Invoke(); }
        catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message); }
        Engine.Frame();
    }

    /// <summary>A mouse press and release on the visible part of a shown sprite.</summary>
    void Tap(string name)
    {
        // This matches the sprite's name or its object's name; when several match, the one with
        // the highest sortingOrder is tapped.
        SpriteRenderer target = Shown.Select(g => g.GetComponent<SpriteRenderer>())
            .Where(r => r != null && r.enabled && r.sprite != null && (r.sprite.name == name || r.name == name))
            .OrderByDescending(r => r.sortingOrder).FirstOrDefault();
        if (target == null || Camera.main == null) { Debug.Log("no sprite " + name); return; }
        Vector3 point = target.transform.position;
        BoxCollider2D box = target.GetComponent<BoxCollider2D>();
        if (box != null)
        {
            float width = Math.Abs(box.size.x * target.transform.localScale.x);
            // The scan samples the scaled box width from 45% left of centre to 45% right in 5%
            // steps, keeping the first point where the target is the top enabled sprite; if none
            // qualifies, the centre is used.
            for (float f = -0.45f; f <= 0.45f; f += 0.05f)
            {
                var p = new Vector3(point.x + f * width, point.y, 0);
                var hits = new Collider2D[64];
                int n = Physics2D.OverlapPointNonAlloc(p, hits);
                SpriteRenderer top = hits.Take(n).Select(h => h.GetComponent<SpriteRenderer>()).Where(r => r != null && r.enabled)
                    .OrderByDescending(r => r.sortingOrder).FirstOrDefault();
                if (top == target) { point = p; break; }
            }
        }
        Vector3 screen = Camera.main.WorldToScreenPoint(point);
        // Down and up are set in separate frames, so the scene sees the press on one frame and the
        // release on the next.
        Input.SetMouse(screen, true);
        Engine.Frame();
        Input.SetMouse(screen, false);
        Engine.Frame();
    }

    void Type(string text)
    {
        // This fills the first shown input field; no frame runs, so the text waits for the next
        // command that runs one.
        InputField field = Shown.Select(g => g.GetComponent<InputField>()).FirstOrDefault(f => f != null);
        if (field == null) Debug.Log("no input field");
        else field.text = text;
    }
}
