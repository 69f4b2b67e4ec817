// The start: plays the engine's part. It registers the scenes that Scenes.cs builds, runs frames
// at 60 a second and reads one command a line from standard input (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    const BindingFlags AnyMember = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static void Main()
    {
        Scenes.Register();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    public static void Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || Engine.quit) return;
        try
        {
            switch (w[0])
            {
                case "load": Application.LoadLevel(int.Parse(w[1])); break;
                case "wait":
                    for (int frames = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) * 60); frames > 0 && !Engine.quit; frames--)
                        Engine.Frame();
                    break;
                case "call":
                    Component target = Find(w[1]).GetComponents<Component>().First(c => c.GetType().GetMethod(w[2]) != null);
                    MethodInfo method = target.GetType().GetMethod(w[2]);
                    method.Invoke(target, w.Length > 3 ? new[] { Parse(w[3], method.GetParameters()[0].ParameterType) } : null);
                    break;
                case "set":
                case "get":
                    if (w.Length == 2) Console.WriteLine(w[1] + (Find(w[1]).activeInHierarchy ? " is active" : " is inactive"));
                    else Member(w[1], w[2], w[0] == "set" ? string.Join(" ", w.Skip(3)) : null);
                    break;
                case "enter": Trigger("OnTriggerEnter", w[1], w[2]); break;
                case "exit": Trigger("OnTriggerExit", w[1], w[2]); break;
                case "key": Input.held.Add(Enum.Parse<KeyCode>(w[1])); break;
                default: Console.WriteLine("unknown command: " + w[0]); break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + (e.InnerException ?? e).Message);
        }
    }

    /// <summary>
    /// An active object of that name, else an inactive one.
    /// </summary>
    public static GameObject Find(string name) =>
        GameObject.Find(name) ?? Engine.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object named " + name);

    /// <summary>
    /// Prints Component.member of the object (or a member of the object itself, such as tag), or
    /// sets it when a value is given.
    /// </summary>
    static void Member(string name, string path, string value)
    {
        string[] parts = path.Split('.');
        GameObject o = Find(name);
        object c = parts.Length == 1 ? o : o.GetComponents<Component>().First(x => x.GetType().Name == parts[0]);
        FieldInfo field = c.GetType().GetField(parts[^1], AnyMember);
        PropertyInfo property = c.GetType().GetProperty(parts[^1], AnyMember);
        if (value == null)
            Console.WriteLine(name + " " + path + " = " + (field != null ? field.GetValue(c) : property.GetValue(c)));
        else if (field != null)
            field.SetValue(c, Parse(value, field.FieldType));
        else
            property.SetValue(c, Parse(value, property.PropertyType));
    }

    static object Parse(string value, Type type) => Convert.ChangeType(value, type, CultureInfo.InvariantCulture);

    /// <summary>
    /// The physics the engine would do: other's collider enters or leaves the trigger's collider,
    /// when both objects are active.
    /// </summary>
    static void Trigger(string message, string trigger, string other)
    {
        GameObject a = Find(trigger), b = Find(other);
        Collider collider = b.GetComponent<Collider>();
        if (!a.activeInHierarchy || !b.activeInHierarchy || collider == null) return;
        foreach (MonoBehaviour script in a.GetComponents<MonoBehaviour>())
            script.GetType().GetMethod(message)?.Invoke(script, new object[] { collider });
    }
}
