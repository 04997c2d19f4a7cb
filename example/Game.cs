using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// Plays the engine's part: registers the scene builders, loads scene 0 and carries out the typed
// commands, one a line. What Debug.Log prints and what `show` reads go to Output.
public class Game
{
    // Which handler a pointer event on an object reaches: "Type.Method" on the object itself, or
    // "Object:Type.Method" on another one. Each scene adds one line a clickable object.
    static readonly Dictionary<string, Dictionary<string, string>> wiring = new Dictionary<string, Dictionary<string, string>>();

    public readonly List<string> Output = new List<string>();
    readonly bool echo;
    GameObject pointed; // what the last pointer command was on; `aim` moves the pointer off it

    public Game(bool echo = false)
    {
        this.echo = echo;
        wiring.Clear();
        Host.Reset();
        Host.Log = Print;
        Scenes.Register();
        Host.Boot();
    }

    public static void Wire(string name, string click = null, string down = null, string up = null, string enter = null, string exit = null)
    {
        wiring[name] = new Dictionary<string, string> { ["click"] = click, ["down"] = down, ["up"] = up, ["enter"] = enter, ["exit"] = exit };
    }

    void Print(string line)
    {
        Output.Add(line);
        if (echo) Console.WriteLine(line);
    }

    public bool Quit { get { return Host.QuitRequested; } }

    // Carries out one command; returns false for an unknown or failed one (it says why).
    public bool Do(string line)
    {
        string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return true;
        string arg = w.Length > 1 ? w[1] : null;
        switch (w[0])
        {
            case "click": case "down": case "up": case "enter": case "exit":
                if (!Pointer(w[0], arg, w.Length >= 5 ? new Vector3(F(w[2]), F(w[3]), F(w[4])) : (Vector3?)null)) return false;
                Host.Frame();
                return true;
            case "key": Host.KeyDown(arg); Host.Frame(); Host.KeyUp(arg); Host.Frame(); return true;
            case "hold": Host.KeyDown(arg); Host.Frame(); return true;
            case "release": Host.KeyUp(arg); Host.Frame(); return true;
            case "mouse": Host.Mouse(arg == "down"); Host.Frame(); return true;
            case "aim":
                GameObject target = GameObject.Find(arg);
                if (target == null || Camera.main == null) { Print("? no " + arg + " or no camera"); return false; }
                // As in the engine, the object that the pointer leaves and its parents get pointer exit.
                for (Transform t = pointed == null ? null : pointed.transform; t != null; t = t.parent)
                    if (!target.transform.IsChildOf(t)) Send("exit", t.gameObject, new PointerEventData());
                pointed = target;
                Host.MousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
                Host.Frame();
                return true;
            case "wait": Host.Run(F(arg)); return true;
            case "show": Print(Show(arg)); return true;
            case "quit": Host.QuitRequested = true; return true;
        }
        Print("? unknown command: " + line);
        return false;
    }

    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    bool Pointer(string kind, string name, Vector3? at)
    {
        GameObject g = GameObject.Find(name ?? "");
        if (g == null) { Print("? no " + name); return false; }
        // A Button that is not interactable takes no click, as in the engine.
        if (kind == "click" && g.GetComponent<Button>() is Button b && !b.interactable) { Print("? " + name + " is not interactable"); return false; }
        pointed = kind == "exit" ? null : g;
        PointerEventData data = new PointerEventData();
        data.pointerCurrentRaycast.worldPosition = at ?? g.transform.position;
        bool reached = Send(kind, g, data);
        if (!reached) Print("? nothing on " + name + " answers " + kind);
        return reached;
    }

    // Hands a pointer event on g to its handlers and to its wired handler; false if none answers.
    bool Send(string kind, GameObject g, PointerEventData data)
    {
        string name = g.name;
        bool reached = false;
        if (kind == "enter") foreach (IPointerEnterHandler h in Handlers<IPointerEnterHandler>(g)) { h.OnPointerEnter(data); reached = true; }
        if (kind == "exit") foreach (IPointerExitHandler h in Handlers<IPointerExitHandler>(g)) { h.OnPointerExit(data); reached = true; }
        string key = wiring.ContainsKey(name) ? name : name.Replace("(Clone)", "");
        if (wiring.TryGetValue(key, out var events) && events[kind] != null)
        {
            string handler = events[kind];
            GameObject on = g;
            int colon = handler.IndexOf(':');
            if (colon > 0) { on = GameObject.Find(handler.Substring(0, colon)); handler = handler.Substring(colon + 1); }
            string[] tm = handler.Split('.');
            Component c = on.GetComponents<Component>().First(x => x.GetType().Name == tm[0]);
            // Of overloads (R1_PickUp.PickItUp), the one that takes the event data.
            MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(x => x.Name == tm[1]).OrderByDescending(x => x.GetParameters().Length).First();
            try { m.Invoke(c, m.GetParameters().Length == 1 ? new object[] { data } : new object[0]); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            reached = true;
        }
        return reached;
    }

    static IEnumerable<T> Handlers<T>(GameObject g) where T : class
    {
        return g.GetComponents<Component>().OfType<T>();
    }

    // What a player sees of an object.
    public static string Show(string name)
    {
        GameObject g = GameObject.Find(name ?? "") ?? Host.Objects.FirstOrDefault(o => o.name == name);
        if (g == null) return name + ": not there";
        List<string> parts = new List<string> { name + ": " + (g.activeInHierarchy ? "active" : "inactive") + " at " + g.transform.position };
        if (g.GetComponent<Text>() is Text t) parts.Add("text \"" + t.text + "\" " + t.color + (t.enabled ? "" : " hidden"));
        if (g.GetComponent<Image>() is Image i) parts.Add("image " + (i.sprite == null ? "-" : i.sprite.name) + " " + i.color + (i.enabled ? "" : " hidden"));
        if (g.GetComponent<SpriteRenderer>() is SpriteRenderer s) parts.Add("sprite " + (s.sprite == null ? "-" : s.sprite.name) + " " + s.color + (s.enabled ? "" : " hidden"));
        if (g.GetComponent<Button>() is Button b) parts.Add(b.interactable ? "interactable" : "not interactable");
        if (g.GetComponent<AudioSource>() is AudioSource a) parts.Add("sound " + (a.isPlaying ? "playing " : a.isPaused ? "paused " : "stopped ") + (a.clip == null ? "-" : a.clip.name) + (a.isPlaying ? " at " + a.time.ToString("0.0", CultureInfo.InvariantCulture) + " s" : "") + (a.volume < 1 ? " volume " + a.volume.ToString("0.00", CultureInfo.InvariantCulture) : ""));
        if (g.GetComponent<PlayMovie>() is PlayMovie p) parts.Add("movie " + p.movie.name + (p.movie.isPlaying ? " playing" : " stopped"));
        if (g.GetComponent<TextAppear>() is TextAppear ta && ta.mixer.GetFloat("MasterParam", out float db)) parts.Add("mixer " + db.ToString("0.0", CultureInfo.InvariantCulture) + " dB");
        if (g.GetComponent<Fading>() != null) parts.Add(GUI.drawn == null ? "draws nothing" : "draws " + GUI.drawn.name + " alpha " + GUI.color.a.ToString("0.00", CultureInfo.InvariantCulture));
        return string.Join("; ", parts);
    }
}
