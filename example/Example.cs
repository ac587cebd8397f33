using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: loads the example's scene, then plays it from typed commands, one a line, printing
/// the screen after each. Saved data goes into the folder given as the first argument.
/// </summary>
public class Example
{
    public static void Main(string[] args)
    {
        Example example = new Example(args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "save"));
        Console.Write(example.Screen());
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            example.Do(line);
            Console.Write(example.Screen());
        }
        if (!Application.hasQuit)
        {
            Application.Quit();
        }
    }

    public Example(string dataPath)
    {
        Engine.Load(dataPath, ExampleScene.Build);
        Engine.Step();
    }

    /// <summary>
    /// wait S; down X Y, move X Y, up X Y (the finger); back; answer N (a popup's button); or the
    /// public GameScene method of that name with its arguments, as a button calls it.
    /// </summary>
    public void Do(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            if (words.Length == 0)
                return;
            else if (words[0] == "wait")
                Engine.Run(Number(words[1]));
            else if (words[0] == "down" || words[0] == "move" || words[0] == "up")
            {
                Input.Touch(words[0], Number(words[1]), Number(words[2]));
                Engine.Step();
            }
            else if (words[0] == "back")
            {
                Input.PressKey(KeyCode.Escape);
                Engine.Step();
            }
            else if (words[0] == "answer")
            {
                if (!MNAndroidNative.Answer(int.Parse(words[1])))
                    Console.WriteLine("no popup is showing");
            }
            else
                Call(words);
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is InvalidOperationException)
        {
            Console.WriteLine("cannot read: " + line);
        }
    }

    private void Call(string[] words)
    {
        MethodInfo method = typeof(GameScene).GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        if (method == null)
        {
            Console.WriteLine("no such command: " + words[0]);
            return;
        }
        Queue<string> rest = new Queue<string>(words.Skip(1));
        ParameterInfo[] parameters = method.GetParameters();
        object[] args = new object[parameters.Length];
        for (int i = 0; i < parameters.Length; i++)
        {
            Type type = parameters[i].ParameterType;
            if (rest.Count == 0 && parameters[i].HasDefaultValue)
                args[i] = parameters[i].DefaultValue;
            else if (type == typeof(Vector3))
                args[i] = new Vector3(Number(rest.Dequeue()), Number(rest.Dequeue()), 0);
            else if (type == typeof(int))
                args[i] = int.Parse(rest.Dequeue());
            else
                args[i] = i == parameters.Length - 1 ? string.Join(" ", rest) : rest.Dequeue();
        }
        method.Invoke(GameScene.instance, args);
    }

    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Each text showing, with its object's name, and each bird's place and state.
    /// </summary>
    public string Screen()
    {
        StringBuilder screen = new StringBuilder(string.Format(CultureInfo.InvariantCulture, "-- screen at {0:0.00} s --\n", Time.time));
        foreach (GameObject go in Engine.activeObjects)
        {
            Text text = go.GetComponent<Text>();
            TextMesh mesh = go.GetComponent<TextMesh>();
            string shown = text ? text.text : mesh ? mesh.text : null;
            string name = go.transform.parent ? go.transform.parent.name + "/" + go.name : go.name;
            if (!string.IsNullOrEmpty(shown))
                screen.AppendLine("  " + name + ": " + shown);
            Bird bird = go.GetComponent<Bird>();
            if (bird)
                screen.AppendLine("  " + name + " at " + go.transform.position + " " + bird.m_currentState);
        }
        return screen.ToString();
    }
}
