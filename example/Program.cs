// The start: plays the Unity engine's part for the game's scripts through the engine stand-in's
// loop, and no more. Arguments, in order:
//   Type.member=value              sets a static field or property (not GameConstants.RemoveAds)
//   load:Level:Behaviour+Behaviour loads a scene of those behaviours as that level
//   frames:N                       runs N frames of 1/60 s
//   key:Escape                     the key is released in the next frame
//   Type.Method[:arg,arg]          calls a public method, on the loaded behaviour or a static one
//   Type.member                    prints a static field or property
// At the end it prints the public fields of each behaviour it loaded.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program
{
    const BindingFlags Static = BindingFlags.Public | BindingFlags.Static;
    static Type[] types = typeof(Intro).Assembly.GetTypes().Concat(typeof(Engine).Assembly.GetTypes()).ToArray();

    static Type Find(string name) => types.First(t => t.Name == name);

    static object Convert(string text, Type type) =>
        type.IsEnum ? Enum.Parse(type, text)
        : type == typeof(string) ? text
        : type.IsPrimitive ? System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture)
        : Activator.CreateInstance(type, text);

    static void Main(string[] args)
    {
        var loaded = new List<MonoBehaviour>();
        foreach (var arg in args)
        {
            Console.WriteLine("> " + arg);
            var parts = arg.Split(':');
            if (parts[0] == "load") loaded.AddRange(Engine.Load(parts[1], parts[2].Split('+').Select(Find).ToArray()));
            else if (parts[0] == "frames") Engine.Frame(int.Parse(parts[1]));
            else if (parts[0] == "key") Engine.Release(Enum.Parse<KeyCode>(parts[1]));
            else if (arg.StartsWith("GameConstants.RemoveAds=")) Console.WriteLine("refused: only the store sets purchases");
            else if (arg.Contains('=')) Set(arg.Substring(0, arg.IndexOf('=')), arg.Substring(arg.IndexOf('=') + 1));
            else Call(parts[0], parts.Length > 1 ? parts[1].Split(',') : new string[0]);
        }
        Console.WriteLine("level: " + Application.loadedLevelName);
        foreach (var b in loaded)
        {
            Console.WriteLine(b.GetType().Name + (b ? ":" : " (unloaded):"));
            foreach (var f in b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var d = Describe(f.GetValue(b));
                if (d != null) Console.WriteLine(("  " + f.Name + ": " + d).TrimEnd());
            }
        }
    }

    static void Set(string target, string value)
    {
        var type = Find(target.Split('.')[0]);
        var field = type.GetField(target.Split('.')[1], Static);
        var property = type.GetProperty(target.Split('.')[1], Static);
        if (field != null) field.SetValue(null, Convert(value, field.FieldType));
        else property.SetValue(null, Convert(value, property.PropertyType));
    }

    static void Call(string target, string[] args)
    {
        var type = Find(target.Split('.')[0]);
        var name = target.Split('.')[1];
        var method = type.GetMethod(name, Static | BindingFlags.Instance);
        if (method == null)
        {
            Console.WriteLine(target + " = " + (type.GetField(name, Static)?.GetValue(null) ?? type.GetProperty(name, Static)?.GetValue(null)));
            return;
        }
        var owner = method.IsStatic ? null : Engine.behaviours.First(b => b.GetType() == type);
        var values = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
        try { method.Invoke(owner, BindingFlags.DoNotWrapExceptions, null, values, null); }
        catch (Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message); }
    }

    static string Describe(object value)
    {
        var shown = value is Component c ? (c.gameObject.activeSelf ? "shown" : "hidden") : null;
        switch (value)
        {
            case UILabel l: return shown + " \"" + l.text + "\"";
            case UISprite s: return shown + " " + s.spriteName;
            case UITexture t: return shown + " " + t.material.mainTexture?.name;
            case SpriteRenderer r: return shown + " " + r.sprite?.name;
            case MonoBehaviour _: return null;
            case GameObject g: return g.activeSelf ? "shown" : "hidden";
            default: return shown;
        }
    }
}
