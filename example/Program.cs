// The start: plays the host's part. It registers and loads the scenes, reads one command a line
// from standard input, passes on the touches and button presses, runs the frames and prints the
// screen on "show" and at the end.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;

public static class Program
{
    static readonly string[] VirtualButtons = { "Shoot", "Drain", "Trash", "Skill1", "Skill2", "Skill3", "Chem" };

    /// <summary>The joystick that a finger is on, if any.</summary>
    static Joystick touched;

    public static void Main()
    {
        Run(Console.In);
    }

    public static void Run(TextReader input)
    {
        Start();
        Read(input);
        Screen.Print();
    }

    /// <summary>Registers the scenes and loads scene 0, as the engine does when the game starts.</summary>
    public static void Start()
    {
        UnityEngine.Random.InitState(0);
        touched = null;
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Step();
    }

    /// <summary>Plays the commands, one a line.</summary>
    public static void Read(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null)
        {
            string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0)
            {
                Do(words, line.Trim());
            }
        }
    }

    /// <summary>One frame; after a scene load, one more, so that the new scene has started as its first frame shows it.</summary>
    static void Step()
    {
        int builds = Scenes.Builds;
        Host.Frame();
        if (Scenes.Builds != builds)
        {
            Host.Frame();
        }
    }

    static void Do(string[] words, string line)
    {
        string command = words[0], arg = words.Length > 1 ? words[1] : "";
        if (command == "wait" && int.TryParse(arg, out int frames))
        {
            for (int i = 0; i < frames; i++)
            {
                Host.Frame();
            }
        }
        else if (command == "show")
        {
            Screen.Print();
        }
        else if (command == "stick" && Scenes.Stick == null)
        {
            Console.WriteLine("no joystick in this scene");
        }
        else if (command == "stick" && arg == "off")
        {
            touched?.OnPointerUp(new PointerEventData { position = Scenes.Stick.background.position });
            touched = null;
            Step();
        }
        else if (command == "stick" && words.Length == 3 && float.TryParse(words[1], out float x) && float.TryParse(words[2], out float y))
        {
            PointerEventData touch = new PointerEventData { position = (Vector2)Scenes.Stick.background.position + new Vector2(x, y) };
            if (touched != Scenes.Stick)
            {
                touched = Scenes.Stick;
                touched.OnPointerDown(touch);
            }
            touched.OnDrag(touch);
            Step();
        }
        else if ((command == "press" || command == "release" || command == "tap") && Array.IndexOf(VirtualButtons, arg) >= 0)
        {
            if (command != "release")
            {
                CrossPlatformInputManager.SetButtonDown(arg);
                Step();
            }
            if (command != "press")
            {
                CrossPlatformInputManager.SetButtonUp(arg);
                Step();
            }
        }
        else if ((command == "click" || command == "level") && Scenes.Buttons.TryGetValue(command == "level" ? "level " + arg : arg, out var button))
        {
            if (button.panels.Length > 0 && Array.TrueForAll(button.panels, p => !p.activeSelf))
            {
                Console.WriteLine(line + ": that button is not on the screen");
                return;
            }
            button.target.SendMessage(button.method);
            Step();
        }
        else
        {
            Console.WriteLine("unknown command: " + line);
        }
    }
}
