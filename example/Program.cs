using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: builds the scene, then runs it on commands typed on standard input.
/// </summary>
public static class Program
{
    const string Usage = "commands: show | click PATH | axis NAME VALUE | wait SECONDS | quit";

    public static void Main()
    {
        // Build leaves every root active with its Awake sent, and one frame runs before the first
        // command is read.
        Scene.Build();
        Engine.Frame();
        string line;
        // ReadLine gives null at end of input, which stops the host just as quit does.
        while ((line = Console.ReadLine()) != null)
        {
            // Splits into at most two parts at the first space, so "axis Horizontal 0.5" gives
            // "axis" and "Horizontal 0.5". A blank line gives "", which is ignored below.
            var words = line.Trim().Split(' ', 2);
            var rest = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "":
                    break;
                case "quit":
                    return;
                case "show":
                    foreach (var root in Engine.Roots)
                        Show(root.transform, 0);
                    break;
                case "click":
                    var target = Find(rest);
                    if (target == null)
                        Console.WriteLine("no active object at '" + rest + "'");
                    else
                    {
                        Engine.Click(target);
                        Engine.Frame();
                    }
                    break;
                case "axis":
                    var axis = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    // Parsed with the invariant culture, so "0.5" reads as a half whatever the
                    // machine's locale.
                    if (axis.Length == 2 && float.TryParse(axis[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
                        Input.SetAxis(axis[0], value);
                    else
                        Console.WriteLine("usage: axis NAME VALUE");
                    break;
                case "wait":
                    if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
                        Engine.Run(seconds);
                    else
                        Console.WriteLine("usage: wait SECONDS");
                    break;
                default:
                    Console.WriteLine("unknown command '" + words[0] + "'; " + Usage);
                    break;
            }
        }
    }

    /// <summary>
    /// Names from a root separated by '/'; a number picks a child by its index. Null unless the
    /// object found is active.
    /// </summary>
    public static GameObject Find(string path)
    {
        var names = path.Split('/');
        // The first name must belong to an active root. A name that no active root or child has
        // makes the result null.
        var found = Engine.Roots.FirstOrDefault(root => root.name == names[0] && root.activeSelf)?.transform;
        foreach (var name in names.Skip(1))
        {
            if (found == null)
                return null;
            var children = found.Cast<Transform>().ToList();
            // A number counts every child, inactive ones too, as the indexes that show prints do.
            // A name matches only an active child.
            found = int.TryParse(name, out var index)
                ? (index >= 0 && index < children.Count ? children[index] : null)
                : children.FirstOrDefault(child => child.name == name && child.gameObject.activeSelf);
        }
        // Only this last test covers the whole chain. An object reached by index that is inactive,
        // or that sits under an inactive parent, gives null.
        return found != null && found.gameObject.activeInHierarchy ? found.gameObject : null;
    }

    /// <summary>
    /// One line an active object: its index and name, its text, whether it can be clicked, a
    /// size, a position off its parent's, the walking floats and what the camera drew.
    /// </summary>
    static void Show(Transform transform, int depth)
    {
        var gameObject = transform.gameObject;
        // An inactive object is skipped together with all its children.
        if (!gameObject.activeSelf)
            return;
        var indent = new string(' ', 2 * depth);
        // Roots have no index. A child's index also counts hidden siblings, so printed numbers can
        // skip and still match Find's numeric steps.
        var line = indent + (depth > 0 ? transform.GetSiblingIndex() + " " : "") + gameObject.name;
        var text = gameObject.GetComponent<Text>();
        if (text != null)
            line += " \"" + text.text?.Replace("\n", "\n" + indent + "   ") + "\"";
        var selectable = gameObject.GetComponent<Selectable>();
        if (selectable != null)
            line += selectable.interactable ? " [clickable]" : " [not clickable]";
        if (transform is RectTransform rect && rect.sizeDelta.magnitude > 0f)
            line += " size " + rect.sizeDelta;
        // This tests the local offset but prints the world position, so a child at its parent's
        // origin prints no place even when the parent has moved.
        if (transform.localPosition != Vector3.zero)
            line += " at " + transform.position;
        var animator = gameObject.GetComponent<Animator>();
        if (animator != null)
            line += string.Format(CultureInfo.InvariantCulture, " walkH {0:F2} walkV {1:F2} walkMag {2:F2}", animator.GetFloat("walkH"), animator.GetFloat("walkV"), animator.GetFloat("walkMag"));
        var camera = gameObject.GetComponent<Camera>();
        if (camera != null)
            line += " drew: " + string.Join("; ", camera.drawn);
        Console.WriteLine(line);
        foreach (Transform child in transform)
            Show(child, depth + 1);
    }
}
