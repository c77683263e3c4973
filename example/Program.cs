// Starts the game as Unity would: loads the scene, plays frames, and passes typed clicks to the scripts.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// One frame runs Awake, OnEnable and Start of every active behaviour before the first command
    /// is read.
    /// </summary>
    public static void Main()
    {
        Scene.Load();
        PlayerLoop.Play(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "") continue;
            // Splits at the first space only: "Game.answer Song 16" gives the command Game.answer
            // and the argument "Song 16".
            string[] parts = line.Split(' ', 2);
            string argument = parts.Length > 1 ? parts[1].Trim() : null;
            try
            {
                if (parts[0] == "wait") PlayerLoop.Play(float.Parse(argument));
                else if (parts[0] == "show") Show();
                else Click(parts[0], argument);
            }
            catch (Exception e)
            {
                // Reflection wraps exceptions thrown by invoked methods, so their inner message is
                // printed. A bad object name, a command without a dot, or wait without a number
                // also ends up here.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
            PlayerLoop.Play(0);
        }
    }

    // Name.method [argument]: calls the public method on the GameObject Name or one of its components
    static void Click(string command, string argument)
    {
        string[] target = command.Split('.');
        var g = PlayerLoop.world.First(o => o.name == target[0]);
        // The GameObject is tried first, then its components in the order they were added. The
        // first with a public instance method of that name wins.
        var candidates = new object[] { g }.Concat(g.GetComponents<Component>());
        foreach (var c in candidates)
        {
            var m = c.GetType().GetMethod(target[1], BindingFlags.Public | BindingFlags.Instance);
            if (m == null) continue;
            var parameters = m.GetParameters();
            // Every parameter gets the same argument, so "Game.runTour 1" calls runTour(1, 1).
            // Button parameters get a fresh button named by the argument.
            object[] args = parameters.Select(p => p.ParameterType == typeof(Button)
                ? PressedButton(argument)
                : Convert.ChangeType(argument, p.ParameterType)).ToArray();
            m.Invoke(c, args);
            return;
        }
        Console.WriteLine("no method " + command);
    }

    // The pressed button, named by the argument
    static Button PressedButton(string name)
    {
        var g = new GameObject(name);
        // Destroy with no delay marks the object to leave the world at the end of the frame Main
        // plays after the command.
        UnityEngine.Object.Destroy(g);
        return g.AddComponent<Button>();
    }

    static void Show()
    {
        foreach (var g in PlayerLoop.world)
        {
            string s = g.name + (g.activeSelf ? " active" : " inactive");
            var text = g.GetComponent<Text>();
            if (text != null) s += " text=\"" + text.text + "\" alpha=" + text.color.a;
            var image = g.GetComponent<Image>();
            if (image != null) s += " sprite=" + image.sprite?.name + " alpha=" + image.color.a;
            var button = g.GetComponent<Button>();
            if (button != null) s += " interactable=" + button.interactable;
            Console.WriteLine(s);
        }
    }
}
