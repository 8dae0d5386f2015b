// The start's scenes: scene 0 "Main" and the two levels, built from the game's scripts with their
// fields set as a scene would set them. Art is blank placeholders.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the objects of each scene when the host loads it, and keeps the tables that Program and
/// Screen read afterwards. Every builder starts with Clear, so the tables describe only the scene
/// that was built last.
/// </summary>
public static class Scenes
{
    /// <summary>Each on-screen button: the panels it is drawn on (none: always shown), and whose method it calls.</summary>
    public static readonly Dictionary<string, (GameObject[] panels, GameObject target, string method)> Buttons = new Dictionary<string, (GameObject[], GameObject, string)>();

    /// <summary>The objects that the screen reads, by name, inactive ones too.</summary>
    public static readonly Dictionary<string, GameObject> Named = new Dictionary<string, GameObject>();

    /// <summary>
    /// Only BuildLevel sets this, so it stays null on the menu. Program checks for null before any
    /// stick command and then places touches relative to this joystick's background.
    /// </summary>
    public static Joystick Stick;

    /// <summary>How many scenes have been built, so that the start can tell a load.</summary>
    public static int Builds;

    public static void Register()
    {
        // AddScene only records each builder. Nothing is built until a requested load is handled
        // at the end of a Host.Frame.
        Host.AddScene(0, "Main", BuildMenu);
        // Each level gets the build index that its pause menu's nextLv will hold: 2 for Level1 and
        // 0 for Level2.
        Host.AddScene(1, "Level1", () => BuildLevel(2));
        Host.AddScene(2, "Level2", () => BuildLevel(0));
    }

    /// <summary>
    /// Named is keyed by name, so a second Make with the same name would replace the first entry.
    /// An object made inactive here stays in Named, where Screen can still read its activeSelf.
    /// </summary>
    static GameObject Make(string name, float x = 0f, float y = 0f, string tag = "Untagged", bool active = true)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0f);
        go.SetActive(active);
        Named[name] = go;
        return go;
    }

    /// <summary>
    /// A sprite that carries only a name, so Screen can print which one a renderer shows.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>
    /// Each label gets its own object, which is also listed in Named under the label's name.
    /// </summary>
    static Text Label(string name) => Make(name).AddComponent<Text>();

    /// <summary>
    /// The message sent is the button's own name, so Resume calls Resume on its target. Program
    /// accepts a button while any of its panels is active; an empty panels array makes it usable
    /// for as long as its scene is loaded.
    /// </summary>
    static void Button(string name, GameObject target, params GameObject[] panels)
    {
        Buttons[name] = (panels, target, name);
    }

    static void BuildMenu()
    {
        Clear();
        // Only the start panel begins active. Program therefore accepts SelectMenu and CreditMenu
        // at first, and MainMenu only while the select or credit panel is shown.
        GameObject start = Make("StartMenu"), select = Make("SelectMenu", active: false), credit = Make("CreditMenu", active: false);
        scr_main_menu menu = Make("Menu").AddComponent<scr_main_menu>();
        menu.StartMenuUI = start;
        menu.SelectMenuUI = select;
        menu.CreditMenuUI = credit;
        menu.BG = Make("BG").AddComponent<Image>();
        Button("SelectMenu", menu.gameObject, start);
        Button("CreditMenu", menu.gameObject, start);
        Button("MainMenu", menu.gameObject, select, credit);
        // The level buttons are keyed "level 1" and "level 2", which Program forms from the
        // command level and its argument. Each sends EnterLevel to its own object and counts as on
        // screen only while the select panel is active.
        for (int i = 1; i <= 2; i++)
        {
            GameObject button = Make("Level" + i);
            button.AddComponent<Image>();
            scr_enter_level enter = button.AddComponent<scr_enter_level>();
            enter.levelIndex = i;
            enter.text = Label("Level" + i + "Text");
            Buttons["level " + i] = (new[] { select }, button, "EnterLevel");
        }
    }

    /// <summary>
    /// Builds goes up by one for each scene built. Program compares it before and after a frame to
    /// tell that a load happened, and then runs one frame more.
    /// </summary>
    static void Clear()
    {
        Buttons.Clear();
        Named.Clear();
        Stick = null;
        Builds++;
    }

    /// <summary>
    /// Host.Prefab takes the new object out of the host's scene list and marks it an asset, so it
    /// is never updated or found, only cloned. With a size of 0 the prefab gets no collider.
    /// </summary>
    static GameObject Prefab(string name, string tag = "Untagged", float size = 0f)
    {
        GameObject go = Host.Prefab(new GameObject(name) { tag = tag });
        go.AddComponent<SpriteRenderer>();
        if (size > 0f)
        {
            go.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
        }
        return go;
    }

    /// <summary>
    /// Every bullet is a 0.4 square collider with the script T and a Rigidbody2D. The Rigidbody2D
    /// is returned, so callers that need the script reach it through GetComponent, as for
    /// ExplosiveShot and SulphurBullet.
    /// </summary>
    static Rigidbody2D Bullet<T>(string name) where T : MonoBehaviour, new()
    {
        GameObject go = Prefab(name, size: 0.4f);
        go.AddComponent<T>();
        return go.AddComponent<Rigidbody2D>();
    }

    /// <summary>An enemy gun: its shot clip calls shotBullet, then shotEnd.</summary>
    static GameObject Gun(string name)
    {
        // The shot clip starts when the Animator's state parameter is set to 1. Its event times
        // are counted in ticks of Time.deltaTime, so at a time scale of 1 they fall 0.3 s and 0.6
        // s after the clip starts.
        GameObject go = Prefab(name, size: 1f);
        go.AddComponent<Animator>().AddClip("state", 1, (0.3f, "shotBullet"), (0.6f, "shotEnd"));
        return go;
    }

    /// <summary>
    /// All enemies share the Enemy tag, which Screen lists, along with a 1.5 square collider, a
    /// Rigidbody2D with drag 5 and an scr_enemy holding the given hp. The caller adds the element's
    /// own script.
    /// </summary>
    static GameObject Enemy(string name, int hp)
    {
        GameObject go = Prefab(name, "Enemy", 1.5f);
        go.AddComponent<Animator>();
        go.AddComponent<Rigidbody2D>().drag = 5f;
        go.AddComponent<scr_enemy>().hp = hp;
        return go;
    }

    /// <summary>
    /// The four metals differ only in name and code: each has 4 hp, the same movement and dash
    /// numbers, and a state-2 clip that calls Dash at 0.4 s and Neutral at 0.9 s. The codes 19, 23,
    /// 29 and 31 are also the wave-3 marker types, and Screen prints them as Na, Mg, Fe and Cu.
    /// </summary>
    static GameObject Metal(string name, int code, GameObject corpse)
    {
        GameObject go = Enemy(name, 4);
        go.GetComponent<Animator>().AddClip("state", 2, (0.4f, "Dash"), (0.9f, "Neutral"));
        scr_e_metal metal = go.AddComponent<scr_e_metal>();
        metal.moveSpeed = 2f;
        metal.meleeRange = 4f;
        metal.dashSpeed = 24f;
        metal.damage = 1;
        metal.pushBack = 3f;
        metal.code = code;
        metal.preCorpse = corpse;
        return go;
    }

    /// <summary>
    /// A wall is a scene object tagged Wall, with a collider of the given width and height centred
    /// on (x, y). A door is a wall whose active flag is its state.
    /// </summary>
    static GameObject Wall(string name, float x, float y, float width, float height, bool active = true)
    {
        GameObject go = Make(name, x, y, "Wall", active);
        go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return go;
    }

    /// <summary>
    /// Markers start inactive. Their null-parameter clip starts on the first animator tick after
    /// the object is active, so Spawn is called one second later. Every marker receives the same
    /// enemies array together with its wave and type.
    /// </summary>
    static GameObject Marker(int wave, int type, float x, float y, GameObject[] prefabs)
    {
        GameObject go = Make("Marker" + type, x, y, "Spawner", false);
        go.AddComponent<Animator>().AddClip(null, 0, (1f, "Spawn"));
        scr_spawner2 marker = go.AddComponent<scr_spawner2>();
        marker.wave = wave;
        marker.type = type;
        marker.prefabs = prefabs;
        return go;
    }

    /// <summary>
    /// Both levels share this one layout; only nextLv differs between them. Prefabs come first
    /// because the guns, the player, the skill slots, the spawner and the markers hold references
    /// to them.
    /// </summary>
    static void BuildLevel(int nextLv)
    {
        Clear();
        // Prefabs.
        GameObject effect = Prefab("Effect");
        Animator effectAnim = effect.AddComponent<Animator>();
        // Type 1 and type 2 both end the effect with End after 0.5 s.
        effectAnim.AddClip("type", 1, (0.5f, "End"));
        effectAnim.AddClip("type", 2, (0.5f, "End"));
        effect.AddComponent<scr_effector>();
        GameObject afterimage = Prefab("Afterimage");
        afterimage.AddComponent<scr_hskill>();
        GameObject cloud = Prefab("PoisonCloud", size: 1f);
        cloud.AddComponent<scr_clskill>().prefab = effect;
        // The Remains prefab is tagged Corpse, and Screen lists every object with that tag
        // together with its scr_corpse type.
        GameObject corpse = Prefab("Remains", "Corpse");
        corpse.AddComponent<Animator>();
        corpse.AddComponent<scr_corpse>();

        GameObject hand = Prefab("Gun");
        hand.AddComponent<Animator>();
        scr_hand gun = hand.AddComponent<scr_hand>();
        gun.preBullet = Bullet<scr_p_bullet>("Bullet");
        gun.bulletSpeed = 900f;
        gun.preNskill = Bullet<scr_nskill>("FreezeShot");
        gun.preSskill = Bullet<scr_sskill>("ExplosiveShot");
        gun.preSskill.GetComponent<scr_sskill>().prefab = effect;
        GameObject melee = Prefab("Melee", size: 2.5f);
        Animator meleeAnim = melee.AddComponent<Animator>();
        for (int type = 1; type <= 4; type++)
        {
            // There is one melee clip for each type value from 1 to 4. Each calls StrikeStart,
            // StrikeEnd and Stop at 0.1, 0.3 and 0.5 s.
            meleeAnim.AddClip("type", type, (0.1f, "StrikeStart"), (0.3f, "StrikeEnd"), (0.5f, "Stop"));
        }
        melee.AddComponent<scr_melee>();
        GameObject body = Prefab("Body");
        // Body and Body2 play their null-parameter clip as soon as a copy is active and ticked, so
        // LostMenu or WinMenu is called one second after it appears.
        body.AddComponent<Animator>().AddClip(null, 0, (1f, "LostMenu"));
        body.AddComponent<scr_body>();
        GameObject body2 = Prefab("Body2");
        body2.AddComponent<Animator>().AddClip(null, 0, (1f, "WinMenu"));
        body2.AddComponent<scr_body2>();

        // Each element gun gets a bullet prefab carrying that element's bullet script and a speed
        // of 360, against 900 for the player's gun above.
        scr_e_hydrogen2 hGun = Gun("HydrogenGun").AddComponent<scr_e_hydrogen2>();
        hGun.preBullet = Bullet<scr_e_hydrogen3>("HydrogenBullet");
        hGun.bulletSpeed = 360f;
        scr_e_chlorine2 clGun = Gun("ChlorineGun").AddComponent<scr_e_chlorine2>();
        clGun.preBullet = Bullet<scr_e_chlorine3>("ChlorineBullet");
        clGun.bulletSpeed = 360f;
        scr_e_nitrogen2 nGun = Gun("NitrogenGun").AddComponent<scr_e_nitrogen2>();
        nGun.preBullet = Bullet<scr_e_nitrogen3>("NitrogenBullet");
        nGun.bulletSpeed = 360f;
        scr_e_oxygen2 oGun = Gun("OxygenGun").AddComponent<scr_e_oxygen2>();
        oGun.preBullet = Bullet<scr_e_oxygen3>("OxygenBullet");
        oGun.bulletSpeed = 360f;
        scr_e_sulphur2 sGun = Gun("SulphurGun").AddComponent<scr_e_sulphur2>();
        sGun.preBullet = Bullet<scr_e_sulphur3>("SulphurBullet");
        sGun.preBullet.GetComponent<scr_e_sulphur3>().prefab = effect;
        sGun.bulletSpeed = 360f;

        // Carbon and the metals have 4 hp; the other non-metal enemies have 3.
        GameObject hydrogen = Enemy("Hydrogen", 3);
        scr_e_hydrogen h = hydrogen.AddComponent<scr_e_hydrogen>();
        h.moveSpeed = 0.5f;
        h.prefab = hGun.gameObject;
        h.preCorpse = corpse;
        GameObject carbon = Enemy("Carbon", 4);
        scr_e_carbon c = carbon.AddComponent<scr_e_carbon>();
        c.moveSpeed = 8f;
        c.preCorpse = corpse;
        GameObject nitrogen = Enemy("Nitrogen", 3);
        scr_e_nitrogen n = nitrogen.AddComponent<scr_e_nitrogen>();
        n.moveSpeed = 0.5f;
        n.prefab = nGun.gameObject;
        n.preCorpse = corpse;
        GameObject oxygen = Enemy("Oxygen", 3);
        scr_e_oxygen o = oxygen.AddComponent<scr_e_oxygen>();
        o.moveSpeed = 0.5f;
        o.prefab = oGun.gameObject;
        o.preCorpse = corpse;
        GameObject sulphur = Enemy("Sulphur", 3);
        // Sulphur also gets a state-2 clip that calls Neutral at 0.6 s, and its moveSpeed is left
        // at its default.
        sulphur.GetComponent<Animator>().AddClip("state", 2, (0.6f, "Neutral"));
        scr_e_sulphur s = sulphur.AddComponent<scr_e_sulphur>();
        s.prefab = sGun.gameObject;
        s.preCorpse = corpse;
        GameObject chlorine = Enemy("Chlorine", 3);
        scr_e_chlorine cl = chlorine.AddComponent<scr_e_chlorine>();
        cl.moveSpeed = 0.5f;
        cl.prefab = clGun.gameObject;
        cl.preCorpse = corpse;
        // All ten prefabs; this same array is handed to every marker.
        GameObject[] enemies =
        {
            hydrogen, carbon, nitrogen, oxygen, sulphur, chlorine,
            Metal("Sodium", 19, corpse), Metal("Magnesium", 23, corpse), Metal("Iron", 29, corpse), Metal("Copper", 31, corpse),
        };

        // The HUD.
        GameObject camera = Make("Main Camera");
        // The camera sits at z = -10 in front of the z = 0 plane on which every other object is
        // placed.
        camera.transform.position = new Vector3(0f, 0f, -10f);
        Camera cam = camera.AddComponent<Camera>();
        GameObject pad = Make("Joystick");
        RectTransform padRect = pad.AddComponent<RectTransform>();
        // The pad is centred at (150, 150), 200 by 200. Program adds a stick command's offsets to
        // this position, so "stick 50 0" touches (200, 150). The stub's WorldToScreenPoint also
        // returns positions unchanged.
        padRect.position = new Vector3(150f, 150f, 0f);
        padRect.sizeDelta = new Vector2(200f, 200f);
        FixedJoystick stick = pad.AddComponent<FixedJoystick>();
        stick.background = padRect;
        stick.handle = Make("Handle").AddComponent<RectTransform>();
        stick.main = cam;
        Stick = stick;

        // All four menu panels start inactive, and Screen reports each as open or closed from its
        // activeSelf.
        GameObject pause = Make("PauseMenu", active: false), quit = Make("QuitMenu", active: false);
        GameObject lost = Make("LostMenu", active: false), won = Make("WinMenu", active: false);
        scr_pause_menu pauseMenu = Make("PauseControl").AddComponent<scr_pause_menu>();
        pauseMenu.PauseMenuUI = pause;
        pauseMenu.PauseMenuUI2 = quit;
        pauseMenu.NextButton = Make("NextButton");
        pauseMenu.nextLv = nextLv;
        // PauseGame has no panel and is always accepted. Select and Retry are accepted while the
        // pause, lose or win panel is shown, and Next only on the win panel.
        Button("PauseGame", pauseMenu.gameObject);
        Button("Resume", pauseMenu.gameObject, pause);
        Button("Quit", pauseMenu.gameObject, pause);
        Button("QuitYes", pauseMenu.gameObject, quit);
        Button("QuitNo", pauseMenu.gameObject, quit);
        Button("Select", pauseMenu.gameObject, pause, lost, won);
        Button("Retry", pauseMenu.gameObject, pause, lost, won);
        Button("Next", pauseMenu.gameObject, won);

        // The player.
        GameObject player = Make("Player", tag: "Player");
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Animator>();
        Rigidbody2D rb2d = player.AddComponent<Rigidbody2D>();
        // The player is a scene object, not a prefab, with a 1 by 1.5 collider. Screen reads the
        // direction integer of its Animator for the facing.
        player.AddComponent<BoxCollider2D>().size = new Vector2(1f, 1.5f);
        PlayerMovement pm = player.AddComponent<PlayerMovement>();
        pm.moveSpeed = 6f;
        pm.reloadTime = 0.25f;
        pm.prefab = hand;
        pm.prefab2 = melee;
        pm.preBody = body;
        pm.preBody2 = body2;
        pm.joystick = stick;
        pm.shootRange = 225f;
        pm.LostMenuUI = lost;
        pm.WinMenuUI = won;
        // There are ten entries, matching the ten icons and the ten-element skillCd of the drain
        // button.
        pm.maxCd = new float[] { 3f, 8f, 5f, 10f, 6f, 8f, 4f, 4f, 4f, 4f };
        camera.AddComponent<Scr_camera>().player = player;

        GameObject drain = Make("DrainButton");
        drain.AddComponent<Image>().sprite = Art("drain");
        scr_drain drainButton = drain.AddComponent<scr_drain>();
        drainButton.text = Label("DrainText");
        // The array starts with all ten values at zero.
        drainButton.skillCd = new int[10];
        drainButton.sprite2 = Art("finish");

        GameObject[] slots = { Make("Skill1"), Make("Skill2"), Make("Skill3") };
        Sprite[] icons = Enumerable.Range(0, 10).Select(i => Art("icon" + i)).ToArray();
        // All three slots share the same slots array, as the chemical does, so each can reach the
        // other two. skillNum runs from 1 to 3, and Screen sorts the slots by it.
        for (int i = 0; i < 3; i++)
        {
            slots[i].AddComponent<Image>();
            scr_skill_button slot = slots[i].AddComponent<scr_skill_button>();
            slot.drainButton = drain;
            slot.skillButton = slots;
            slot.skillNum = i + 1;
            slot.text = Label("Skill" + (i + 1) + "Timer");
            slot.joystick = stick;
            slot.player_rb2d = rb2d;
            slot.hskill = afterimage;
            slot.oskill = effect;
            slot.clskill = cloud;
            slot.sr = Make("Skill" + (i + 1) + "Icon").AddComponent<Image>();
            slot.icon = icons;
        }
        scr_chemical chemical = Make("Chemical").AddComponent<scr_chemical>();
        chemical.skillButton = slots;
        chemical.text = Label("Compound");
        chemical.text2 = Label("Detail");
        chemical.detailPenal = Make("DetailPanel", active: false);

        AudioManager audio = Make("AudioManager").AddComponent<AudioManager>();
        // There are eight sounds, each with a blank clip of the same name, a volume of 1 and a
        // pitch of 1.
        audio.sounds = new[] { "absorb", "heal", "shot1", "shot2", "hitBody", "freeze", "lose", "win" }
            .Select(name => new Sound { name = name, clip = new AudioClip { name = name }, volume = 1f, pitch = 1f }).ToArray();
        GameObject hpBar = Make("HpBar");
        hpBar.AddComponent<SpriteRenderer>();
        // There are six bar sprites, hp0 to hp5, and Screen prints the name of whichever one the
        // bar's renderer holds.
        hpBar.AddComponent<scr_hp_bar>().bar = Enumerable.Range(0, 6).Select(i => Art("hp" + i)).ToArray();

        // The room north of the start: walls with a door in the south and one in the north.
        GameObject room = Make("Room", 0f, 20f);
        // The room is centred at (0, 20) and is 16 by 16. The side walls stand at x = ±8.5 and
        // span y = 11 to 29. Each end row is made of two 6.5-long pieces centred at x = ±5.25,
        // covering 2 to 8.5 on each side and leaving a gap 4 wide at x = 0 for the 4-wide door.
        room.AddComponent<BoxCollider2D>().size = new Vector2(16f, 16f);
        scr_spawner spawner = room.AddComponent<scr_spawner>();
        spawner.waves = 3;
        spawner.effector = effect;
        // The entrance starts inactive and the exit active; Screen prints a door as closed while
        // it is active.
        spawner.entranceDoors = new[] { Wall("EntranceDoor", 0f, 11.5f, 4f, 1f, false) };
        spawner.exitDoors = new[] { Wall("ExitDoor", 0f, 28.5f, 4f, 1f) };
        Wall("WallWest", -8.5f, 20f, 1f, 18f);
        Wall("WallEast", 8.5f, 20f, 1f, 18f);
        foreach (float y in new[] { 11.5f, 28.5f })
        {
            Wall("Wall" + y + "West", -5.25f, y, 6.5f, 1f);
            Wall("Wall" + y + "East", 5.25f, y, 6.5f, 1f);
        }
        // There are three waves, matching spawner.waves. Wave 1 has types 3, 5 and 7 (H, C, N),
        // wave 2 has types 11, 13 and 17 (O, S, Cl), and wave 3 has the four metal codes.
        spawner.pre_enemy = new[]
        {
            Marker(1, 3, -4f, 22f, enemies), Marker(1, 5, 4f, 22f, enemies), Marker(1, 7, 0f, 24f, enemies),
            Marker(2, 11, -4f, 22f, enemies), Marker(2, 13, 4f, 22f, enemies), Marker(2, 17, 0f, 24f, enemies),
            Marker(3, 19, -5f, 21f, enemies), Marker(3, 23, 5f, 21f, enemies), Marker(3, 29, -3f, 24f, enemies), Marker(3, 31, 3f, 24f, enemies),
        };

        // Past the exit: the Finish remains and the teleporter.
        GameObject finish = Make("Finish", 0f, 34f, "Corpse");
        // Finish is a scene object tagged Corpse with terrain set and type 100, which Screen
        // prints as Finish. It lies at (0, 34), north of the exit door at y = 28.5.
        finish.AddComponent<SpriteRenderer>();
        scr_corpse finishCorpse = finish.AddComponent<scr_corpse>();
        finishCorpse.terrain = true;
        finishCorpse.type = 100;
        // The teleporter sits three units east of Finish, and Screen prints its z rotation.
        Make("Teleporter", 3f, 34f).AddComponent<scr_tele>().dir = 2f;
    }
}
