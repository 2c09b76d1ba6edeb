// The host's commands, one a line: what a player's taps, the car's physics, the device and the store would do.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Run splits a typed line into words and passes the first word's command to a helper, which
/// reaches scene objects through Find and script members through reflection. Call and Set turn the
/// remaining words into typed values with Value, which itself looks objects up by name when a
/// parameter or field wants a GameObject or a component. Every failure inside a command is caught
/// in Run and printed, so one bad line never ends the run. show prints Describe for one object or,
/// without a name, Screen for all visible text.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Numbers are always read with a dot as the decimal point, whatever the machine's locale, so
    /// "wait 0.5" means half a second everywhere.
    /// </summary>
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    /// <summary>Runs one command line; false once the host should end.</summary>
    public static bool Run(string line)
    {
        // Runs of spaces count as one separator, so a blank line gives no words and, like a line
        // starting with #, does nothing and lets the run go on.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return true;
        try
        {
            switch (w[0])
            {
                case "scene": SceneManager.LoadScene(w[1]); Engine.Frame(); break;
                case "wait": Engine.Run(float.Parse(w[1], Invariant)); break;
                // Each word after the method name is one argument, so an argument given through
                // call can't hold a space.
                case "call": Call(Find(w[1]), w[2], w.Skip(3).ToArray()); break;
                case "click": Click(Find(w[1]).GetComponent<Button>()); break;
                // Any fourth word other than "exit" sends OnTriggerEnter; the last word is the
                // other collider's tag.
                case "trigger": Trigger(Find(w[1]), w[2] == "exit" ? "OnTriggerExit" : "OnTriggerEnter", w[3]); break;
                case "key": Engine.Key(Enum.Parse<KeyCode>(w[1])); break;
                // Numbers go in groups of four per finger, x y dx dy: "touch 100 200 5 0" is one
                // finger at (100, 200) that moved by (5, 0). A trailing group of fewer than four
                // makes the line fail with a message.
                case "touch": Engine.Touch(w.Skip(1).Chunk(4).Select(Touch).ToArray()); break;
                // The second word names a component type and a member, as in "Rigidbody.mass"; all
                // words after it form the value.
                case "set": Set(Find(w[1]), w[2].Split('.'), w.Skip(3).ToArray()); break;
                // Only "off" cuts the network; any other word restores it.
                case "net": Application.internetReachability = w[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; break;
                case "buy": Buy(w[1]); break;
                case "show": Console.Write(w.Length > 1 ? Describe(Find(w[1])) : Screen()); break;
                case "quit": return false;
                default: Console.WriteLine("Unknown command: " + w[0]); break;
            }
        }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        catch (Exception e) { Console.WriteLine("Cannot run '" + line + "': " + e.Message); }
        // Also ends the run after a script has called Application.Quit.
        return !Application.quitRequested;
    }

    /// <summary>The object of that name, an active one first, else the active object with that tag.</summary>
    public static GameObject Find(string name) =>
        Engine.Objects.Where(g => g.name == name).OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault()
        ?? GameObject.FindWithTag(name) ?? throw new ArgumentException("no object named " + name);

    // Only a completed purchase reaches these, and the store stand-in answers unpaid.
    static readonly string[] Paid = { "IAPBoughtCash", "IAPBoughtGold", "IAPBoughtNoAds", "ProcessPurchase" };

    // A public method of a script on the object, as a button, slider or event wired in the editor calls it.
    static void Call(GameObject g, string method, string[] args)
    {
        if (Paid.Contains(method)) { Console.WriteLine(method + " runs only after a completed purchase: use buy"); return; }
        foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>())
        {
            // Scripts are tried in the object's component order; the first with a public method of
            // that name and that many parameters wins.
            MethodInfo mi = m.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (mi == null) continue;
            mi.Invoke(m, mi.GetParameters().Select((p, i) => Value(p.ParameterType, args[i])).ToArray());
            return;
        }
        throw new ArgumentException(g.name + " has no method " + method + " with " + args.Length + " arguments");
    }

    static void Click(Button button)
    {
        // Matches a tap: a hidden or non-interactable button gives no onClick.
        if (button.gameObject.activeInHierarchy && button.interactable) button.onClick.Invoke();
        else Console.WriteLine(button.gameObject.name + " is not clickable");
    }

    // A collider tagged so (the active object with that tag, or a new one) enters or leaves the trigger.
    static void Trigger(GameObject g, string message, string tag)
    {
        if (!g.activeInHierarchy) { Console.WriteLine(g.name + " is not active"); return; }
        // If the tagged object has no Collider, a new object named "<tag> collider" with that tag
        // is made instead.
        Collider other = GameObject.FindWithTag(tag)?.GetComponent<Collider>()
            ?? new GameObject(tag + " collider", typeof(Collider)) { tag = tag }.GetComponent<Collider>();
        foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>()) Engine.Send(m, message, other);
    }

    /// <summary>
    /// Every touch is reported in the Moved phase.
    /// </summary>
    static Touch Touch(string[] n) => new Touch
    {
        position = new Vector2(float.Parse(n[0], Invariant), float.Parse(n[1], Invariant)),
        deltaPosition = new Vector2(float.Parse(n[2], Invariant), float.Parse(n[3], Invariant)),
        phase = TouchPhase.Moved
    };

    // What physics or a finger changes: a field or property of a component on the object, or of one below it.
    static void Set(GameObject g, string[] target, string[] value)
    {
        // The object's own components are searched before those of its direct children; the type
        // is matched by its short name without namespace.
        Component c = Enumerable.Repeat(g, 1).Concat(Engine.Objects.Where(o => o.transform.parent == g.transform))
                .SelectMany(o => o.GetComponents<Component>()).FirstOrDefault(x => x.GetType().Name == target[0])
            ?? throw new ArgumentException(g.name + " has no " + target[0]);
        // A public field is preferred; a public property of the same name is used only when no
        // such field exists.
        FieldInfo f = c.GetType().GetField(target[1]);
        if (f != null) f.SetValue(c, Value(f.FieldType, value));
        else
        {
            PropertyInfo p = c.GetType().GetProperty(target[1]) ?? throw new ArgumentException(target[0] + " has no " + target[1]);
            p.SetValue(c, Value(p.PropertyType, value));
        }
    }

    static void Buy(string product)
    {
        if (UnityPurchasing.store == null) Console.WriteLine("The store is not initialised yet");
        else UnityPurchasing.store.InitiatePurchase(product);
    }

    // Text as typed; numbers, true or false, an enum's name, a Vector3 or Color from its numbers, or an object.
    static object Value(Type t, params string[] v)
    {
        // The words are joined with single spaces, so text keeps its spaces, while Vector3 and
        // Color below read the words one by one.
        string s = string.Join(" ", v);
        if (t == typeof(string)) return s;
        if (t == typeof(bool)) return bool.Parse(s);
        if (t == typeof(int)) return int.Parse(s, Invariant);
        if (t == typeof(float)) return float.Parse(s, Invariant);
        if (t.IsEnum) return Enum.Parse(t, s);
        if (t == typeof(Vector3) || t == typeof(Color))
        {
            // "1 0 0" gives Vector3(1, 0, 0) or an opaque red; a fourth number such as 0.5 sets a
            // Color's alpha, and a Vector3 ignores it.
            float[] n = v.Select(x => float.Parse(x, Invariant)).ToArray();
            return t == typeof(Vector3) ? new Vector3(n[0], n[1], n[2]) : (object)new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f);
        }
        // Any other type is an object name: a GameObject parameter gets the object itself, any
        // other type the component of that type on it.
        GameObject g = Find(s);
        return t == typeof(GameObject) ? g : (object)g.GetComponent(t);
    }

    /// <summary>Every text of an active object, with the object's name, then the screen and the time scale.</summary>
    public static string Screen()
    {
        var sb = new StringBuilder();
        // Only enabled, non-empty Text on active objects is listed, in Engine.Objects order.
        foreach (GameObject g in Engine.Objects.Where(g => g.activeInHierarchy))
            foreach (Text t in g.GetComponents<Text>())
                if (t.enabled && t.text != "") sb.AppendLine(g.name + ": " + t.text);
        sb.AppendLine($"Screen: {UnityEngine.Screen.width}x{UnityEngine.Screen.height}, full screen {UnityEngine.Screen.fullScreen}, time scale {Time.timeScale.ToString(Invariant)}");
        return sb.ToString();
    }

    /// <summary>One object's state, component by component.</summary>
    public static string Describe(GameObject g)
    {
        var sb = new StringBuilder();
        sb.AppendLine($"{g.name}: {(g.activeInHierarchy ? "active" : "inactive")}, tag {g.tag}, position {g.transform.position}, rotation {g.transform.eulerAngles}");
        foreach (Component c in g.GetComponents<Component>())
        {
            // Arms are tried in order, so the general MonoBehaviour arm only takes scripts not
            // matched above it, and prints their plain public instance fields, a Material by its
            // colour.
            string state = c switch
            {
                Text t => $"\"{t.text}\" {t.color}",
                Image i => $"{i.color}, fill {i.fillAmount}, sprite {(i.sprite ? i.sprite.name + (i.sprite.texture ? " " + i.sprite.texture.width + "x" + i.sprite.texture.height : "") : "none")}",
                Button b => "interactable " + b.interactable,
                Slider s => "value " + s.value.ToString(Invariant),
                Toggle t => "on " + t.isOn,
                Canvas cv => "enabled " + cv.enabled,
                AudioSource a => $"playing {a.isPlaying}, loop {a.loop}, enabled {a.enabled}",
                Animator an => string.Join(", ", an.Bools),
                Camera cam => $"aspect {cam.aspect.ToString(Invariant)}, far clip {cam.farClipPlane.ToString(Invariant)}",
                Rigidbody r => "sleeping " + r.IsSleeping(),
                WheelCollider w => "grounded " + w.isGrounded,
                MonoBehaviour m => string.Join(", ", m.GetType().GetFields().Where(f => !f.IsStatic && Plain(f.FieldType))
                    .Select(f => f.Name + " " + (f.GetValue(m) is Material mat ? mat.color : f.GetValue(m)))),
                _ => null
            };
            // Components with no arm, or a script with no plain fields, give null or empty text
            // and are left out.
            if (!string.IsNullOrEmpty(state)) sb.AppendLine("  " + c.GetType().Name + ": " + state);
        }
        return sb.ToString();
    }

    /// <summary>
    /// Only fields whose values print readably are listed; references to other objects are skipped.
    /// </summary>
    static bool Plain(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Color) || t == typeof(Vector3) || t == typeof(Material);
}
