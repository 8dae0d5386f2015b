// Plays the start's own code (the scenes that the example builds) as a fresh run of the program
// would, and reads what it printed. Script exceptions, which the stand-in logs, fail the test.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    readonly StringWriter printed = new StringWriter(), errors = new StringWriter();
    readonly TextWriter console = Console.Out, consoleErrors = Console.Error;
    int seen;
    protected readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    protected GameTest()
    {
        Application.persistentDataPath = Folder;
        Console.SetOut(printed);
        Console.SetError(errors);
        Restart();
    }

    /// <summary>A new run of the program: the game's statics as a new process has them, scene 0 loaded.</summary>
    protected void Restart()
    {
        scr_main_menu.progress = 0;
        scr_main_menu.mode = 0;
        scr_pause_menu.GameIsPaused = false;
        scr_pause_menu.won = false;
        scr_pause_menu.progress = 0;
        PlayerMovement.gunType = 1;
        scr_skill_button.ditch = false;
        scr_melee.hitting = false;
        Time.timeScale = 1f;
        Program.Start();
    }

    /// <summary>Plays the commands, one a line, and returns what was printed since the last call.</summary>
    protected string Play(params string[] commands)
    {
        Program.Read(new StringReader(string.Join("\n", commands)));
        string all = printed.ToString(), since = all.Substring(seen);
        seen = all.Length;
        return since;
    }

    protected static int Count(string text, string part) => text.Split(part).Length - 1;

    protected static T Find<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();

    protected static T[] FindAll<T>() where T : Component => UnityEngine.Object.FindObjectsOfType<T>();

    protected static PlayerMovement Player => Find<PlayerMovement>();

    protected static scr_skill_button Slot(int n) => FindAll<scr_skill_button>().First(s => s.skillNum == n);

    /// <summary>The level's enemy prefabs, as the wave markers hold them: H, C, N, O, S, Cl, Na, Mg, Fe, Cu.</summary>
    protected static GameObject[] EnemyPrefabs => Scenes.Named["Marker3"].GetComponent<scr_spawner2>().prefabs;

    /// <summary>Level 1, walked into the room until its first wave (H, C, N) has come.</summary>
    protected void EnterRoom()
    {
        Play("click SelectMenu", "level 1", "stick 0 50", "wait 130", "stick off", "wait 70");
    }

    /// <summary>Sets the enemies' hp to 0, as shots would, and runs the frames in which they leave remains.</summary>
    protected void KillAll()
    {
        foreach (scr_enemy enemy in FindAll<scr_enemy>())
        {
            enemy.hp = 0;
        }
        Play("wait 2");
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Console.SetError(consoleErrors);
        Assert.Equal("", errors.ToString());
    }
}
