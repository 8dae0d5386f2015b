// What the screen would show, printed as text: the start has no renderer.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Prints the active scene as text, reading the objects that Scenes named and the game's scripts
/// found in the scene.
/// </summary>
public static class Screen
{
    /// <summary>
    /// Maps element codes to symbols. Code 0 prints as a dash, and a code missing from the table
    /// prints as its number, so 2 prints as 2.
    /// </summary>
    static readonly Dictionary<int, string> Elements = new Dictionary<int, string>
    {
        { 0, "-" }, { 3, "H" }, { 5, "C" }, { 7, "N" }, { 11, "O" }, { 13, "S" }, { 17, "Cl" },
        { 19, "Na" }, { 23, "Mg" }, { 29, "Fe" }, { 31, "Cu" }, { 100, "Finish" },
    };

    /// <summary>
    /// Indexed by the player's Animator direction integer. An unset direction reads as 0 and prints
    /// -, then 1 is down, 2 left, 3 up and 4 right.
    /// </summary>
    static readonly string[] Facing = { "-", "down", "left", "up", "right" };

    static string Element(int type) => Elements.TryGetValue(type, out string symbol) ? symbol : "" + type;

    static string At(Transform t) => string.Format("({0:0.0}, {1:0.0})", t.position.x, t.position.y);

    /// <summary>
    /// An active panel prints as open. Doors are printed the other way round, at the end of
    /// PrintLevel.
    /// </summary>
    static string Open(string name) => Scenes.Named[name].activeSelf ? "open" : "closed";

    public static void Print()
    {
        Scene scene = SceneManager.GetActiveScene();
        System.Console.WriteLine("== scene " + scene.buildIndex + " " + scene.name + " ==");
        // Build index 0 is the menu; any other index is printed as a level.
        if (scene.buildIndex == 0)
        {
            PrintMenu();
        }
        else
        {
            PrintLevel();
        }
    }

    static void PrintMenu()
    {
        scr_main_menu menu = Object.FindObjectOfType<scr_main_menu>();
        // The select panel is checked before credits, and when neither is active the panel prints
        // as start.
        string panel = menu.SelectMenuUI.activeSelf ? "level select" : menu.CreditMenuUI.activeSelf ? "credits" : "start";
        System.Console.WriteLine("panel: " + panel + "   BG alpha " + menu.BG.color.a);
        foreach (scr_enter_level level in Object.FindObjectsOfType<scr_enter_level>().OrderBy(l => l.levelIndex))
        {
            System.Console.WriteLine("level button " + level.text.text + ": alpha " + level.GetComponent<UnityEngine.UI.Image>().color.a);
        }
    }

    static void PrintLevel()
    {
        PlayerMovement player = Object.FindObjectOfType<PlayerMovement>();
        scr_hp_bar bar = Object.FindObjectOfType<scr_hp_bar>();
        int facing = player.GetComponent<Animator>().GetInteger("direction");
        // The ?. prints nothing for the bar when its renderer has no sprite yet.
        System.Console.WriteLine("player " + At(player.transform) + "  hp " + PlayerMovement.hp + " (bar " + bar.GetComponent<SpriteRenderer>().sprite?.name
            + ")  state " + PlayerMovement.state + "  facing " + Facing[facing] + "  gun type " + PlayerMovement.gunType
            + (player.freeze == 1 ? "  frozen" : "") + (player.shield ? "  shield" : ""));
        scr_chemical chemical = Object.FindObjectOfType<scr_chemical>();
        System.Console.WriteLine("compound: " + chemical.text.text + (chemical.detailPenal.activeSelf ? "   detail: " + chemical.text2.text : ""));
        scr_drain drain = Object.FindObjectOfType<scr_drain>();
        System.Console.WriteLine("drain button: " + (drain.image.color.a > 0f ? drain.text.text : "hidden"));
        foreach (scr_skill_button slot in Object.FindObjectsOfType<scr_skill_button>().OrderBy(b => b.skillNum))
        {
            // A slot prints its timer text followed by s only when that text is not empty.
            System.Console.WriteLine("slot " + slot.skillNum + ": " + Element(slot.type) + (slot.text.text != "" ? "  " + slot.text.text + " s" : ""));
        }
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            System.Console.WriteLine("enemy " + enemy.name + " hp " + enemy.GetComponent<scr_enemy>().hp + " at " + At(enemy.transform));
        }
        foreach (GameObject remains in GameObject.FindGameObjectsWithTag("Corpse"))
        {
            System.Console.WriteLine("remains " + Element(remains.GetComponent<scr_corpse>().type) + " at " + At(remains.transform));
        }
        // A door's wall being active means the door is closed.
        System.Console.WriteLine("entrance " + (Scenes.Named["EntranceDoor"].activeSelf ? "closed" : "open") + ", exit "
            + (Scenes.Named["ExitDoor"].activeSelf ? "closed" : "open"));
        System.Console.WriteLine("pause menu " + Open("PauseMenu") + ", quit question " + Open("QuitMenu") + ", win menu " + Open("WinMenu")
            + ", lose menu " + Open("LostMenu"));
        System.Console.WriteLine("paused " + (scr_pause_menu.GameIsPaused ? "yes" : "no") + ", time scale " + Time.timeScale
            + ", teleporter at " + (Scenes.Named["Teleporter"].transform.rotation.eulerAngles.z % 360f) + " degrees");
    }
}
