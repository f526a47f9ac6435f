// The host's part: registers a builder for each scene, makes the SingleTon object, and turns typed
// commands into input, frames and UI calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The static entry points behind Program: startup, stepping frames, and the typed command language
/// with its reflection-based call and show.
/// </summary>
public static class Host
{
    /// <summary>
    /// show and prefs write here, while errors go to Console.Error; this can be swapped to capture
    /// output.
    /// </summary>
    public static TextWriter Out = Console.Out;

    /// <summary>
    /// Resets the engine and registers the scenes. The SingleTon is created before the scene loads
    /// so the options can set chapter, stage and puzzle. Each option reads the next argument, and
    /// any other argument names the scene, with the last one winning. For example, "--chapter 2
    /// Ingame" loads Ingame with chapter 2. A missing or non-numeric option value is not caught
    /// here.
    /// </summary>
    public static void Start(string[] args)
    {
        EngineHost.Reset();
        Scenes.Register();
        new GameObject("SingleTon").AddComponent<SingleTon>();
        string scene = "Main Scene";
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--chapter": SingleTon.GetInstance().CurrentChapter = int.Parse(args[++i]); break;
                case "--stage": SingleTon.GetInstance().CurrentStage = int.Parse(args[++i]); break;
                case "--puzzle": SingleTon.GetInstance().CurrentPuzzle = int.Parse(args[++i]); break;
                default: scene = args[i]; break;
            }
        }
        EngineHost.LoadScene(scene);
    }

    /// <summary>
    /// Each step is one engine frame; n of 0 or less steps nothing.
    /// </summary>
    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            EngineHost.Step();
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same on any system locale.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    public static void Exec(string line)
    {
        // Text from the first '#' onward is dropped, then the rest splits on any whitespace with
        // empty pieces removed. A blank or comment-only line does nothing.
        int hash = line.IndexOf('#');
        string[] w = (hash >= 0 ? line.Substring(0, hash) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return;
        }
        try
        {
            switch (w[0])
            {
                case "click":
                    // A click takes two frames: one pressed at the point, then one released at the
                    // same point.
                    EngineHost.SetPointer(F(w[1]), F(w[2]), true);
                    Frames(1);
                    EngineHost.SetPointer(F(w[1]), F(w[2]), false);
                    Frames(1);
                    break;
                case "down":
                case "move":
                case "up":
                    // down and move hold the pointer pressed, while up releases it; each takes one
                    // frame.
                    EngineHost.SetPointer(F(w[1]), F(w[2]), w[0] != "up");
                    Frames(1);
                    break;
                case "key":
                    EngineHost.PressKey(Enum.Parse<KeyCode>(w[1]));
                    Frames(1);
                    break;
                case "wait":
                    // Seconds are turned into frames at 60 per second, so "wait 0.5" runs 30
                    // frames.
                    Frames((int)Math.Round(F(w[1]) * 60));
                    break;
                case "call":
                    Call(w[1], w[2], w.Skip(3).ToArray());
                    break;
                case "show":
                    // A multi-word name is joined back with single spaces.
                    Show(w.Length > 1 ? string.Join(" ", w.Skip(1)) : null);
                    break;
                case "prefs":
                    foreach (KeyValuePair<string, object> p in EngineHost.Prefs)
                    {
                        Out.WriteLine(p.Key + " = " + p.Value);
                    }
                    break;
                default:
                    Console.Error.WriteLine("unknown command: " + w[0]);
                    break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            // Missing words raise IndexOutOfRangeException, bad numbers raise FormatException, and
            // bad enum names raise ArgumentException; these three are reported and other
            // exceptions pass on.
            Console.Error.WriteLine("bad command: " + line);
        }
    }

    public static GameObject Find(string name)
    {
        // An exact name match is tried first, then the name with underscores read as spaces, so
        // "Main_Camera" finds "Main Camera". The first match wins.
        return EngineHost.Objects.FirstOrDefault(g => g.name == name) ?? EngineHost.Objects.FirstOrDefault(g => g.name == name.Replace('_', ' '));
    }

    // A UI event that the scene wires: the public method of that name on a component of the object.
    public static void Call(string obj, string method, params string[] args)
    {
        // Uses the first public method of that name on the first component that has one. It must
        // accept at least the given argument count, have defaults for the rest, and take only
        // objects, components, Vector3 or convertible types in the given positions.
        GameObject go = Find(obj);
        if (go == null)
        {
            Console.Error.WriteLine("no active object: " + obj);
            return;
        }
        foreach (Component c in go.GetComponents<Component>())
        {
            MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length >= args.Length
                && x.GetParameters().Skip(args.Length).All(p => p.HasDefaultValue)
                && x.GetParameters().Take(args.Length).All(p => p.ParameterType == typeof(GameObject) || typeof(Component).IsAssignableFrom(p.ParameterType) || p.ParameterType == typeof(Vector3) || typeof(IConvertible).IsAssignableFrom(p.ParameterType)));
            if (m == null)
            {
                continue;
            }
            ParameterInfo[] ps = m.GetParameters();
            // Given words are converted and the remaining parameters take their defaults. For
            // example, Foo(int a, bool b = true) called with "3" gets [3, true].
            object[] values = ps.Select((p, i) => i < args.Length ? Arg(p.ParameterType, args[i]) : p.DefaultValue).ToArray();
            try
            {
                // An exception thrown inside the method is unwrapped and printed. The search still
                // stops here, so later components are not tried.
                m.Invoke(c, values);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
            return;
        }
        Console.Error.WriteLine("no method " + method + " on " + obj);
    }

    /// <summary>
    /// Converts one word to a parameter value. A GameObject or component is found by name, and a
    /// missing one gives null. An enum is parsed by member name. A Vector3 is read as "x,y" or
    /// "x,y,z", so "1,2" becomes (1, 2, 0). Anything else goes through Convert with the invariant
    /// culture.
    /// </summary>
    static object Arg(Type t, string s)
    {
        if (t == typeof(GameObject))
        {
            return Find(s);
        }
        if (typeof(Component).IsAssignableFrom(t))
        {
            return Find(s)?.GetComponent(t);
        }
        if (t.IsEnum)
        {
            return Enum.Parse(t, s);
        }
        if (t == typeof(Vector3))
        {
            float[] v = s.Split(',').Select(F).ToArray();
            return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0);
        }
        return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// With no name, prints the scene and every enabled Text's content. With a name, prints every
    /// object of exactly that name (no underscore fallback) with its position, scale and z rotation
    /// to one decimal. It then lists each component's public fields and readable, non-indexed
    /// properties, leaving out those declared on UnityEngine.Object and any getter that throws.
    /// </summary>
    static void Show(string name)
    {
        if (name == null)
        {
            Out.WriteLine(EngineHost.ActiveScene);
            foreach (GameObject g in EngineHost.Objects)
            {
                UnityEngine.UI.Text t = g.GetComponent<UnityEngine.UI.Text>();
                if (t != null && t.enabled)
                {
                    Out.WriteLine(g.name + ": " + t.text);
                }
            }
            return;
        }
        foreach (GameObject g in EngineHost.Objects.Where(g => g.name == name))
        {
            Out.WriteLine(g.name + " at " + g.transform.position + " scale " + g.transform.localScale + " z " + g.transform.eulerAngles.z.ToString("F1"));
            foreach (Component c in g.GetComponents<Component>())
            {
                Out.WriteLine("  " + c.GetType().Name);
                foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
                {
                    if ((m is FieldInfo || (m is PropertyInfo p && p.GetIndexParameters().Length == 0 && p.CanRead)) && m.DeclaringType != typeof(UnityEngine.Object))
                    {
                        object v;
                        try
                        {
                            v = m is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)m).GetValue(c);
                        }
                        catch (TargetInvocationException)
                        {
                            continue;
                        }
                        Out.WriteLine("    " + m.Name + " = " + Text(v, 1));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Strings are checked before IEnumerable because a string is also a sequence of chars. Unity
    /// objects print their name, or "null" when their bool test fails. Items of a sequence are
    /// printed at depth 0, and a serializable non-primitive value is expanded to its fields only at
    /// depth above 0, so nesting stops after one level.
    /// </summary>
    static string Text(object v, int depth)
    {
        if (v is string || v == null)
        {
            return v == null ? "null" : (string)v;
        }
        if (v is UnityEngine.Object o)
        {
            return o ? o.name : "null";
        }
        if (v is System.Collections.IEnumerable e)
        {
            return "[" + string.Join(", ", e.Cast<object>().Select(x => Text(x, 0))) + "]";
        }
        if (depth > 0 && v.GetType().IsDefined(typeof(SerializableAttribute), false) && !v.GetType().IsPrimitive && !v.GetType().IsEnum)
        {
            return "{" + string.Join(", ", v.GetType().GetFields().Select(f => f.Name + " = " + Text(f.GetValue(v), 0))) + "}";
        }
        return Convert.ToString(v, CultureInfo.InvariantCulture);
    }
}
