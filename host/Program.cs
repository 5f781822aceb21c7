// The start: plays Unity's part for the game's scripts. Usage: dotnet run --project host -- SAVEFILE,
// then one command a line on standard input (mouse, tap X Y, click PATH [N], call PATH Type.Method
// [ARG], wait SECONDS, show PATH) until its end. PlayerPrefs are kept in SAVEFILE and saved at the end.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>Starts the program from nothing: the save file, the scenes, StartScene and its first frame.</summary>
    public static void Boot(string saveFile)
    {
        Engine.Reset();
        PlayerPrefs.Open(saveFile);
        Scenes.Register();
        Engine.LoadFirstScene("Scenes/StartScene");
        Engine.Step();
    }

    public static void Main(string[] args)
    {
        Boot(args.Length > 0 ? args[0] : "save.txt");
        string line;
        while ((line = Console.ReadLine()) != null)
            if (line.Trim().Length > 0) Run(line);
        // Unity writes the PlayerPrefs to disk when the application quits.
        PlayerPrefs.Save();
    }

    /// <summary>Runs one command, then at least one frame.</summary>
    public static void Run(string line)
    {
        Console.WriteLine("> " + line);
        var w = line.Trim().Split(' ');
        try
        {
            switch (w[0])
            {
                case "mouse": Input.SetMouseButtonUp(); break;
                case "tap":
                    Input.SetTouch(new Vector2(Num(w[1]), Num(w[2])));
                    Engine.Step();
                    break;
                case "click":
                    bool numbered = w.Length > 2 && int.TryParse(w[^1], out _);
                    Click(string.Join(" ", w[1..(numbered ? ^1 : ^0)]), numbered ? int.Parse(w[^1]) : 1);
                    break;
                case "call":
                    int m = Array.FindIndex(w, 2, x => x.Contains('.'));
                    Call(string.Join(" ", w[1..m]), w[m], m + 1 < w.Length ? string.Join(" ", w[(m + 1)..]) : null);
                    break;
                case "wait": Engine.Run(Num(w[1])); break;
                case "show":
                    var g = Lookup(string.Join(" ", w.Skip(1)));
                    if (g == null) Console.WriteLine("no object at " + string.Join(" ", w.Skip(1))); else Show(g.transform, "");
                    break;
                default: Console.WriteLine("unknown command: " + w[0]); break;
            }
        }
        catch (Exception e) { Engine.Report(e); }
        Engine.Step();
    }

    static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>An active object at the path, or else one reached from a scene root through inactive ones.</summary>
    public static GameObject Lookup(string path)
    {
        var g = Engine.FindAll(path).FirstOrDefault();
        if (g != null) return g;
        var parts = path.Split(new[] { '/' }, 2);
        foreach (var root in Engine.Live().Where(r => r.transform.parent == null && r.name == parts[0]))
        {
            if (parts.Length == 1) return root;
            var t = root.transform.Find(parts[1]);
            if (t != null) return t.gameObject;
        }
        return null;
    }

    /// <summary>Clicks the Button of the n-th active object at the path, as a player's tap on it.</summary>
    public static void Click(string path, int n = 1)
    {
        var g = Engine.FindAll(path).Skip(n - 1).FirstOrDefault();
        var b = g == null ? null : g.GetComponent<Button>();
        if (b == null) Console.WriteLine("no button at " + path);
        else if (!b.enabled || !b.interactable) Console.WriteLine("button " + path + " is disabled");
        else b.onClick.Invoke();
    }

    /// <summary>What an inspector-wired button does: a public method of a component of the object at the path.</summary>
    public static void Call(string path, string typeMethod, string arg)
    {
        var g = Lookup(path) ?? throw new ArgumentException("no object at " + path);
        var tm = typeMethod.Split('.');
        object target = tm[0] == "GameObject" ? g : g.ComponentNamed(tm[0]);
        if (target == null) throw new ArgumentException("no " + tm[0] + " on " + path);
        var m = target.GetType().GetMethods().First(x => x.Name == tm[1] && x.GetParameters().Length == (arg == null ? 0 : 1));
        object[] args = arg == null ? new object[0] : new[] { Arg(m.GetParameters()[0].ParameterType, arg) };
        try { m.Invoke(target, args); }
        catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
    }

    static object ComponentNamed(this GameObject g, string type) => g.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == type);

    static object Arg(Type t, string s)
    {
        if (t == typeof(int)) return int.Parse(s);
        if (t == typeof(float)) return Num(s);
        if (t == typeof(bool)) return bool.Parse(s);
        if (t == typeof(string)) return s;
        var g = Lookup(s);
        return t == typeof(GameObject) ? g : (object)g.ComponentNamed(t.Name);
    }

    /// <summary>Prints the object and its children with their active state and their components' state.</summary>
    public static void Show(Transform t, string indent)
    {
        var g = t.gameObject;
        var rt = (RectTransform)t;
        Console.WriteLine(indent + g.name + (g.activeSelf ? "" : " [inactive]") + (g.tag != "Untagged" ? " #" + g.tag : "")
            + " pos=" + t.position + (rt.sizeDelta.x != 0 || rt.sizeDelta.y != 0 ? " size=" + rt.sizeDelta : ""));
        foreach (var c in g.GetComponents<Component>().Where(c => !(c is Transform)))
            Console.WriteLine(indent + "  - " + Describe(c));
        foreach (Transform ch in t) Show(ch, indent + "    ");
    }

    static string Describe(Component c)
    {
        string on(bool b) => b ? "on" : "off";
        switch (c)
        {
            case Text x: return "Text \"" + x.text + "\" alpha=" + x.color.a.ToString("0.##");
            case Image x: return "Image sprite=" + (x.sprite ? x.sprite.name : "none") + " alpha=" + x.color.a.ToString("0.##") + " fill=" + x.fillAmount.ToString("0.##") + " color=" + x.color;
            case CanvasGroup x: return "CanvasGroup alpha=" + x.alpha.ToString("0.##");
            case Button x: return "Button " + (x.enabled ? "enabled" : "disabled");
            case SpriteRenderer x: return "SpriteRenderer " + on(x.enabled);
            case cakeslice.Outline x: return "Outline " + on(x.enabled) + " color=" + x.color;
            case AudioSource x: return "AudioSource clip=" + (x.clip ? x.clip.name : "none") + " playing=" + x.isPlaying + " oneShot=" + (x.lastOneShot ? x.lastOneShot.name : "none");
            case BoxCollider2D x: return "BoxCollider2D size=" + x.size;
            case Behaviour x: return c.GetType().Name + (x.enabled ? "" : " (disabled)");
            default: return c.GetType().Name;
        }
    }
}
