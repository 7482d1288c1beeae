using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>Makes a scene's objects in code, as the scene file would: objects, texts, buttons,
/// panels, blank sprites and silent clips.</summary>
public static class Build
{
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    public static GameObject Obj(string name, Transform parent, float x, float y)
    {
        GameObject go = Obj(name, parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    public static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    public static Button Button(string name, Transform parent, UnityAction onClick)
    {
        Button button = Add<Button>(name, parent);
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>A panel, hidden until a script shows it.</summary>
    public static GameObject Panel(string name, Transform parent, bool active = false)
    {
        return Obj(name, parent, active);
    }

    /// <summary>An animator whose clips call the named methods when they end: each entry is a
    /// parameter value ("pausePanelState=-1") or a state name, then the method.</summary>
    public static Animator Animator(GameObject go, params (string clip, string method)[] events)
    {
        Animator animator = go.AddComponent<Animator>();
        foreach (var (clip, method) in events)
        {
            int eq = clip.IndexOf('=');
            if (eq < 0) StandIn.AddAnimationEvent(animator, clip, method);
            else StandIn.AddAnimationEvent(animator, clip.Substring(0, eq), int.Parse(clip.Substring(eq + 1)), method);
        }
        return animator;
    }

    /// <summary>A blank placeholder picture.</summary>
    public static Sprite Sprite(string name)
    {
        return new Sprite { name = name };
    }

    /// <summary>A silent clip of the given length.</summary>
    public static AudioClip Clip(string name, float seconds = 1)
    {
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    public static Sprite[] Sprites(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++) sprites[i] = Sprite(name + " " + (i + 1));
        return sprites;
    }
}
