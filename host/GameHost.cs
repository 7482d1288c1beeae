/*
 * Drives the game without the engine's own loop. Start clears StandIn and every script's static
 * fields, registers the layer names and all scenes, opens the start-up scene and runs one frame.
 * Execute then takes one typed command at a time, acts on the named object, and advances frames
 * through Wait, which stops once quit is requested. Show prints the active state as text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>Plays the engine's part: registers the scenes, makes the prefabs, loads the start-up
/// scene and runs the typed commands.</summary>
public static class GameHost
{
    /// <summary>
    /// True once StandIn.quitRequested is set, as the quit command does.
    /// </summary>
    public static bool Ended { get { return StandIn.quitRequested; } }

    /// <summary>Starts a new run: fresh engine and script state, the save folder, the scenes, then
    /// the start-up scene.</summary>
    public static void Start(string dataFolder)
    {
        StandIn.Reset();
        // Reset right after StandIn, so no value from an earlier run reaches the scenes registered
        // below.
        ResetScriptStatics();
        if (dataFolder != null) StandIn.SetDataFolder(dataFolder);
        // Names go in before any scene is built, so scene code that reads layer names finds them.
        Layers.Name();
        StartupScene.Register();
        MenuScenes.Register();
        StageScenes.Register();
        MarketScene.Register();
        StandIn.Open(StringsSource.sceneNameStartUp);
        // One frame lets the start-up scene's scripts run before the first command.
        StandIn.Frame();
    }

    /// <summary>
    /// Each writable static field of the scripts' assembly, with the value it held at the first
    /// reset.
    /// </summary>
    static System.Collections.Generic.Dictionary<FieldInfo, object> firstStatics;

    /// <summary>The scripts' static fields back to their first values, as a new process has them.</summary>
    static void ResetScriptStatics()
    {
        if (firstStatics == null)
        {
            firstStatics = new System.Collections.Generic.Dictionary<FieldInfo, object>();
            // Open generic types are skipped because their static fields cannot be read without
            // type arguments; const and readonly fields are left out and not restored.
            foreach (Type type in typeof(GeneralScript).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) firstStatics[f] = f.GetValue(null);
        }
        foreach (var pair in firstStatics) pair.Key.SetValue(null, pair.Value);
    }

    public static string Execute(string line)
    {
        // Words are split on spaces; rest keeps everything after the command word, so names with
        // spaces pass whole: "click Exit Yes" gives rest "Exit Yes".
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string rest = line.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "click":
                Button button = Find<Button>(rest);
                if (button == null) return "no button " + rest;
                // A button that cannot be clicked is reported, and its listeners do not run.
                if (!button.interactable) return rest + " cannot be clicked";
                Logged(button.onClick.Invoke);
                Wait(1);
                return "";
            case "press":
            case "release":
                IPointerDownHandler handler = Find<IPointerDownHandler>(rest);
                if (handler == null) return "no touch button " + rest;
                if (words[0] == "press") Logged(() => handler.OnPointerDown(new PointerEventData()));
                else Logged(() => ((IPointerUpHandler)handler).OnPointerUp(new PointerEventData()));
                Wait(1);
                return "";
            case "keys":
                StandIn.heldKeys.Clear();
                // Replaces the held set, so "keys" alone releases everything; names are matched
                // without regard to case.
                foreach (string key in words.Skip(1)) StandIn.heldKeys.Add(Enum.Parse<KeyCode>(key, true));
                return "";
            case "drag":
                // Every word between the command and the last one is the object's name, and the
                // last is the x shift: "drag Stages Gallery -544" moves that gallery one page
                // (544) left.
                string contentName = string.Join(" ", words[1..^1]);
                Transform content = GameObject.Find(contentName)?.transform;
                if (content == null) return "no content " + contentName;
                content.localPosition = content.localPosition + new Vector3(float.Parse(words[^1], CultureInfo.InvariantCulture), 0, 0);
                Wait(1);
                return "";
            case "wait":
                Wait(words.Length > 1 ? int.Parse(words[1]) : 1);
                return "";
            case "load":
                StandIn.Open(rest);
                Wait(1);
                return "";
            case "show":
                return Show();
            case "quit":
                StandIn.quitRequested = true;
                return "";
        }
        return "unknown command " + words[0];
    }

    /// <summary>Runs what an input calls; what it throws is logged, as the event system does.</summary>
    static void Logged(Action action)
    {
        // A throwing handler still lets the command return ""; the exception is kept in
        // StandIn.exceptions and written to standard error.
        try { action(); }
        catch (Exception e) { StandIn.exceptions.Add(e); Console.Error.WriteLine(e); }
    }

    public static void Wait(int frames)
    {
        // Stops early once Ended is true, so no frame runs after a quit.
        for (int i = 0; i < frames && !Ended; i++) StandIn.Frame();
    }

    /// <summary>The first active object of that name that holds a T.</summary>
    public static T Find<T>(string name)
    {
        return StandIn.FindActive<T>(name);
    }

    /// <summary>The screen as text: scene, coins, music, last link, then every active text,
    /// button, slider and image.</summary>
    public static string Show()
    {
        var s = new StringBuilder();
        s.AppendLine("scene: " + StandIn.ActiveSceneName);
        if (GeneralScript.resourcesManagementInstance) s.AppendLine("coins: " + GeneralScript.resourcesManagementInstance.GetCoinNumber());
        AudioSource music = MusicPlayerScript.instance ? MusicPlayerScript.instance.GetComponent<AudioSource>() : null;
        if (music) s.AppendLine("music: " + (music.isPlaying && music.clip ? music.clip.name : "none"));
        var sounds = StandIn.ActiveComponents().OfType<AudioSource>().Where(a => a.isPlaying && a != music).Select(a => a.clip.name).ToList();
        if (sounds.Count > 0) s.AppendLine("sounds: " + string.Join(", ", sounds));
        if (StandIn.lastOpenedUrl != null) s.AppendLine("link: " + StandIn.lastOpenedUrl);
        // One line per component in ActiveComponents order; a component matches only the first
        // case it fits, and a RectTransform not named "...Gallery" prints nothing.
        foreach (Component c in StandIn.ActiveComponents())
        {
            if (c is Text text) s.AppendLine("text " + c.name + ": " + text.text);
            else if (c is Button button) s.AppendLine("button " + c.name + (button.interactable ? "" : " (cannot be clicked)"));
            else if (c is Slider slider) s.AppendLine("slider " + c.name + ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
            else if (c is RectTransform gallery && c.name.EndsWith("Gallery")) s.AppendLine("gallery " + c.name + ": " + gallery.localPosition.x);
            else if (c is Image image) s.AppendLine("image " + c.name + ": " + (image.sprite ? image.sprite.name : "none"));
        }
        return s.ToString().TrimEnd();
    }
}
