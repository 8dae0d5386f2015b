/*
 * Drives the game through GameTest.Play's text commands and checks player movement, shooting,
 * enemy attacks, the room's waves and doors, death, sounds and the floating joystick. xUnit builds
 * a new test object for each test, so each one starts from the fresh run that the GameTest
 * constructor makes, and most of them then load level 1 with "click SelectMenu" and "level 1".
 * Some tests only play commands. Others reach into live objects (Player, Slot, the wave markers'
 * enemy prefabs) to set fields or clone bullets and enemies straight into the scene. Results are
 * read from component fields, from statics such as PlayerMovement.hp and from the printed text,
 * where sounds appear as "(sound) name".
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void TheStartPlaysCommandsAndPrintsTheScreen()
    {
        // "bogus" is placed between valid commands, so the asserts show that an unknown command is
        // reported and that the "show" after it still runs.
        string printed = Play("click SelectMenu", "level 1", "stick 0 50", "wait 49", "stick off", "bogus", "show");
        Assert.Contains("unknown command: bogus", printed);
        Assert.Contains("== scene 1 Level1 ==", printed);
        Assert.Contains("player (0.0, 5.0)  hp 5 (bar hp5)  state 0  facing up  gun type 1", printed);
        Assert.Contains("entrance open, exit closed", printed);
    }

    [Fact]
    public void StickWalksFacesAndStopsAndTheCameraFollows()
    {
        Play("click SelectMenu", "level 1");
        Transform camera = Find<Scr_camera>().transform;
        // The offset is captured before any movement, so the later check shows that the camera
        // kept the same offset while the player walked.
        Vector3 offset = camera.position - Player.transform.position;
        Animator anim = Player.GetComponent<Animator>();

        // The x-assert below implies the player starts at x 0 here: nine frames of full stick to
        // the right end at x 0.9.
        Play("stick 50 0", "wait 9");
        Assert.Equal(0.9f, Player.transform.position.x, 3);
        Assert.Equal(4, anim.GetInteger("direction"));
        // No wait is played between this command and the direction read that follows it.
        Play("stick 0 -50");
        Assert.Equal(1, anim.GetInteger("direction"));
        Play("stick -50 0");
        Assert.Equal(2, anim.GetInteger("direction"));
        // An exact zero means the walk sets the velocity itself, because the stub's drag only
        // divides the velocity and never reaches zero.
        Play("stick off", "wait 5");
        Assert.Equal(Vector2.zero, Player.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(offset.x, camera.position.x - Player.transform.position.x, 3);
        Assert.Equal(offset.y, camera.position.y - Player.transform.position.y, 3);

        // With freeze at 1 the same nine frames cover 0.45, which is half of the 0.9 walked above.
        Player.freeze = 1;
        float x = Player.transform.position.x;
        Play("stick 50 0", "wait 9");
        Assert.Equal(x + 0.45f, Player.transform.position.x, 3);
    }

    [Fact]
    public void ShootFiresAtTheReloadIntervalAtTheNearestEnemyAndHitsItWithARedFlash()
    {
        EnterRoom();
        scr_enemy hydrogen = Find<scr_e_hydrogen>().GetComponent<scr_enemy>();
        // The aim is taken before the press, from the player to this hydrogen, and is compared
        // with the bullet's flight direction to 2 decimals.
        Vector3 aim = (hydrogen.transform.position - Player.transform.position).normalized;
        Play("press Shoot", "wait 1");
        Rigidbody2D bullet = Find<scr_p_bullet>().GetComponent<Rigidbody2D>();
        Assert.Equal(aim.x, bullet.velocity.normalized.x, 2);
        Assert.Equal(aim.y, bullet.velocity.normalized.y, 2);

        // Hydrogen starts at hp 3, so this loop stops on the frame of the first hit. The red flash
        // is therefore read before it can fade.
        while (hydrogen.hp == 3)
        {
            Play("wait 1");
        }
        Assert.Equal(2, hydrogen.hp);
        Assert.Equal(Color.red, hydrogen.GetComponent<SpriteRenderer>().color);
        // Shoot is still pressed, so the four "(sound) shot1" lines counted over the next 60
        // frames pin the reload interval.
        Assert.Equal(4, Count(Play("wait 60"), "(sound) shot1"));
    }

    [Fact]
    public void ABulletStopsAtAWall()
    {
        // The tap comes straight after the 130-frame walk, before the further 70 frames that
        // EnterRoom waits for the first wave, and the stick was last pushed left.
        Play("click SelectMenu", "level 1", "stick 0 50", "wait 130", "stick -50 0", "stick off", "tap Shoot");
        Assert.Single(FindAll<scr_p_bullet>());
        Play("wait 30");
        Assert.Empty(FindAll<scr_p_bullet>());
    }

    [Fact]
    public void TheGunTypeFromTheCompoundFiresOneTwoOrThreeBullets()
    {
        Play("click SelectMenu", "level 1");
        // Each case gives the slot types and the expected bullet count: {0,0} gives 1, {3,5} gives
        // 2 and {3,5,11} gives 3. Slots past the array are set to 0.
        foreach (var (types, bullets) in new[] { (new[] { 0, 0 }, 1), (new[] { 3, 5 }, 2), (new[] { 3, 5, 11 }, 3) })
        {
            for (int i = 1; i <= 3; i++)
            {
                Slot(i).type = i <= types.Length ? types[i - 1] : 0;
            }
            Play("tap Shoot", "wait 20");
            Assert.Equal(bullets, FindAll<scr_p_bullet>().Length);
            // The 200 frames let this round's bullets leave before the next round counts its
            // bullets.
            Play("wait 200");
        }
    }

    [Fact]
    public void EnemiesShootTheWanderingPlayerAndLeaveTheRemainsOfTheirElement()
    {
        EnterRoom();
        // The stick is already off after EnterRoom, so the player stands in the room for these 600
        // frames.
        Play("wait 600");
        Assert.True(PlayerMovement.hp < 5);
        KillAll();
        int[] remains = FindAll<scr_corpse>().Select(c => c.type).OrderBy(t => t).ToArray();
        // The first wave has three enemies (H, C, N), yet four remains are expected, one of them
        // of type 100.
        Assert.Equal(new[] { 3, 5, 7, 100 }, remains);
    }

    /// <summary>One of the enemies' bullets, cloned from the level's prefabs, fired into the player.</summary>
    static void ShootPlayer(Rigidbody2D bullet)
    {
        // Placing the clone on the player makes the two boxes overlap at the next physics step.
        // Instantiate on a component returns the clone's matching component.
        Object.Instantiate(bullet, Player.transform.position, Quaternion.identity);
    }

    [Fact]
    public void AnEnemyShotCostsOneHpUnlessTheShieldIsUp()
    {
        Play("click SelectMenu", "level 1");
        // The bullet prefab is reached through the hydrogen prefab's own prefab, from its
        // scr_e_hydrogen2 component.
        Rigidbody2D bullet = EnemyPrefabs[0].GetComponent<scr_e_hydrogen>().prefab.GetComponent<scr_e_hydrogen2>().preBullet;
        ShootPlayer(bullet);
        Play("wait 2");
        Assert.Equal(4, PlayerMovement.hp);
        Assert.Empty(FindAll<scr_e_hydrogen3>());

        Slot(1).type = 5;
        // Slot 1 set to type 5 makes Skill1 raise the shield, so the second hit leaves hp at 4.
        // 130 frames later the shield is down again.
        Play("tap Skill1");
        Assert.True(Player.shield);
        ShootPlayer(bullet);
        Play("wait 2");
        Assert.Equal(4, PlayerMovement.hp);
        Play("wait 130");
        Assert.False(Player.shield);
    }

    [Fact]
    public void NitrogenShotFreezesThePlayerForFiveSeconds()
    {
        Play("click SelectMenu", "level 1");
        // This is nitrogen's bullet, found the same way through EnemyPrefabs[2]. Freeze goes to 1
        // with a "(sound) freeze" line and is back to 0 after 300 frames.
        ShootPlayer(EnemyPrefabs[2].GetComponent<scr_e_nitrogen>().prefab.GetComponent<scr_e_nitrogen2>().preBullet);
        string printed = Play("wait 2");
        Assert.Equal(1, Player.freeze);
        Assert.Contains("(sound) freeze", printed);
        Play("wait 300");
        Assert.Equal(0, Player.freeze);
    }

    [Fact]
    public void AnEnemyGunSpawnedOverAnotherKindOfEnemyStillServesItsOwn()
    {
        Play("click SelectMenu", "level 1");
        // A hydrogen and a nitrogen are cloned at the same point, 6 below the player.
        Vector3 at = Player.transform.position + new Vector3(0f, -6f, 0f);
        Object.Instantiate(EnemyPrefabs[0], at, Quaternion.identity);
        scr_e_nitrogen nitrogen = Object.Instantiate(EnemyPrefabs[2], at, Quaternion.identity).GetComponent<scr_e_nitrogen>();
        Play("wait 1");
        while (nitrogen.state != 2)
        {
            Play("wait 1");
        }
        // The wait is capped at 120 frames so that a nitrogen stuck in state 2 fails the assert
        // instead of looping forever.
        for (int i = 0; i < 120 && nitrogen.state == 2; i++)
        {
            Play("wait 1");
        }
        Assert.Equal(0, nitrogen.state);
    }

    [Fact]
    public void SulphurShotKnocksThePlayerBackAndLeavesAnEffect()
    {
        Play("click SelectMenu", "level 1");
        Rigidbody2D bullet = EnemyPrefabs[4].GetComponent<scr_e_sulphur>().prefab.GetComponent<scr_e_sulphur2>().preBullet;
        // The bullet is placed 0.5 to the right of the player, so the negative x-velocity asserted
        // below is a push away from it.
        Object.Instantiate(bullet, Player.transform.position + new Vector3(0.5f, 0f, 0f), Quaternion.identity);
        Play("wait 2");
        Assert.Equal(4, PlayerMovement.hp);
        Assert.Equal(2, PlayerMovement.state);
        Assert.True(Player.GetComponent<Rigidbody2D>().velocity.x < 0f);
        Assert.Contains(FindAll<scr_effector>(), e => e.type == 1);
        Play("wait 60");
        Assert.Equal(0, PlayerMovement.state);
    }

    /// <summary>A carbon enemy placed at a point, once its wind-up has begun.</summary>
    scr_e_carbon WindingUpCarbon(Vector3 at)
    {
        Object.Instantiate(EnemyPrefabs[1], at, Quaternion.identity);
        // The two frames let the clone wake. Find takes the first carbon, and here the clone is
        // the only one in the scene.
        Play("wait 2");
        scr_e_carbon carbon = Find<scr_e_carbon>();
        while (carbon.state == 0)
        {
            Play("wait 1");
        }
        return carbon;
    }

    [Fact]
    public void CarbonWindsUpThenChargesIntoThePlayer()
    {
        Play("click SelectMenu", "level 1");
        WindingUpCarbon(Player.transform.position + new Vector3(4f, 0f, 0f));
        // The carbon starts 4 to the right. After 110 frames hp is still 5, and 40 frames later it
        // is 4, with the player in the same state 2 as after the sulphur hit.
        Play("wait 110");
        Assert.Equal(5, PlayerMovement.hp);
        Play("wait 40");
        Assert.Equal(4, PlayerMovement.hp);
        Assert.Equal(2, PlayerMovement.state);
    }

    [Fact]
    public void CarbonTouchingAWallStillCharges()
    {
        Play("click SelectMenu", "level 1");
        // The carbon placed below starts 4 from the player along y, the same gap as in the test
        // above.
        Player.transform.position = new Vector3(-5f, 6.3f, 0f);
        // Just under the room's south wall, its top edge 0.05 into the wall.
        WindingUpCarbon(new Vector3(-5f, 10.3f, 0f));
        Play("wait 150");
        Assert.Equal(4, PlayerMovement.hp);
    }

    [Fact]
    public void CarbonWindUpEndsWhenThePlayerDiesDuringIt()
    {
        Play("click SelectMenu", "level 1");
        scr_e_carbon carbon = WindingUpCarbon(Player.transform.position + new Vector3(4f, 0f, 0f));
        Play("wait 70");
        // hp drops to 0 about 70 frames into the wind-up. The loop then waits at most 200 frames
        // for the carbon to leave state 1.
        PlayerMovement.hp = 0;
        for (int i = 0; i < 200 && carbon.state == 1; i++)
        {
            Play("wait 1");
        }
        Assert.Equal(0, carbon.state);
    }

    [Fact]
    public void MetalWalksUpAndDashesIntoThePlayer()
    {
        Play("click SelectMenu", "level 1");
        // EnemyPrefabs[8] is Fe in the order given on GameTest.EnemyPrefabs. It is placed 6 to the
        // right of the player.
        Object.Instantiate(EnemyPrefabs[8], Player.transform.position + new Vector3(6f, 0f, 0f), Quaternion.identity);
        Play("wait 300");
        Assert.Equal(4, PlayerMovement.hp);
        KillAll();
        Assert.Contains(FindAll<scr_corpse>(), c => c.type == 29);
    }

    [Fact]
    public void TheRoomClosesSendsItsWavesAndOpensAndHealsWhenCleared()
    {
        EnterRoom();
        Assert.Contains("entrance closed, exit closed", Play("show"));
        // Names are sorted so that the check holds whatever order FindAll returns.
        Assert.Equal(new[] { "Carbon", "Hydrogen", "Nitrogen" }, FindAll<scr_enemy>().Select(e => e.gameObject.name).OrderBy(n => n));
        KillAll();
        // Each wave comes 70 frames after the previous one is cleared: C, H and N first, then Cl,
        // O and S, then four metals.
        Play("wait 70");
        Assert.Equal(new[] { "Chlorine", "Oxygen", "Sulphur" }, FindAll<scr_enemy>().Select(e => e.gameObject.name).OrderBy(n => n));
        KillAll();
        Play("wait 70");
        Assert.Equal(4, FindAll<scr_e_metal>().Length);
        // hp is lowered to 3 before the last kill so that the heal to 5 and its single sound can
        // be seen.
        PlayerMovement.hp = 3;
        KillAll();
        string printed = Play("wait 3", "show");
        Assert.Contains("entrance closed, exit open", printed);
        Assert.Equal(5, PlayerMovement.hp);
        Assert.Equal(1, Count(printed, "(sound) heal"));
    }

    [Fact]
    public void AtZeroHpTheGameSlowsTheBodyFallsAndTheLoseMenuOpensWithOneSound()
    {
        Play("click SelectMenu", "level 1");
        PlayerMovement.hp = 2;
        Play("wait 1");
        // One frame after hp changes, the bar shows the matching sprite, "hp2".
        Assert.Equal("hp2", Find<scr_hp_bar>().GetComponent<SpriteRenderer>().sprite.name);
        PlayerMovement.hp = 0;
        Play("wait 1");
        Assert.Equal(0.5f, Time.timeScale);
        Play("wait 130");
        Assert.NotNull(Find<scr_body>());
        string printed = Play("wait 130", "show");
        Assert.Contains("lose menu open", printed);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(scr_pause_menu.GameIsPaused);
        // Calling LostMenu a second time, then counting across both outputs, shows that the repeat
        // plays no second "(sound) lose".
        Find<scr_body>().LostMenu();
        Assert.Equal(1, Count(printed + Play(), "(sound) lose"));
    }

    [Fact]
    public void AudioManagerPlaysASoundByNameAndNothingForAnUnknownName()
    {
        Play("click SelectMenu", "level 1");
        Find<AudioManager>().Play("hitBody");
        Find<AudioManager>().Play("no such sound");
        // Play with no commands returns only what the two direct calls printed. "\r" is removed so
        // the check holds for either newline style.
        Assert.Equal("(sound) hitBody\n", Play().Replace("\r", ""));
    }

    [Fact]
    public void TheTeleporterTurnsByDirDegreesAFrame()
    {
        Play("click SelectMenu", "level 1");
        Transform tele = Find<scr_tele>().transform;
        float angle = tele.rotation.eulerAngles.z;
        Play("wait 10");
        // 20 degrees over 10 frames is 2 a frame. The raw z can be compared because the stub's
        // Rotate adds angles without wrapping.
        Assert.Equal(angle + 20f, tele.rotation.eulerAngles.z, 3);
    }

    [Fact]
    public void FloatingJoystickShowsItsPadWhereTheFingerIsAndGivesTheDrag()
    {
        // The joystick is built by hand, outside any scene, with a pad 200 pixels square.
        GameObject pad = new GameObject("Pad");
        RectTransform background = pad.AddComponent<RectTransform>();
        background.sizeDelta = new Vector2(200f, 200f);
        FloatingJoystick stick = new GameObject("Stick").AddComponent<FloatingJoystick>();
        stick.background = background;
        stick.handle = new GameObject("Handle").AddComponent<RectTransform>();
        // One frame runs before the check, and by then the pad has been hidden.
        Play("wait 1");
        Assert.False(pad.activeSelf);

        stick.OnPointerDown(new PointerEventData { position = new Vector2(300f, 400f) });
        Assert.True(pad.activeSelf);
        Assert.Equal(new Vector3(300f, 400f, 0f), background.position);
        stick.OnDrag(new PointerEventData { position = new Vector2(350f, 400f) });
        // A 50-pixel drag reads 0.5, so full deflection is 100 pixels, half the pad's size. The
        // 300-pixel drag down goes past that and reads -1.
        Assert.Equal(0.5f, stick.Horizontal, 3);
        stick.OnDrag(new PointerEventData { position = new Vector2(300f, 100f) });
        Assert.Equal(-1f, stick.Vertical, 3);

        stick.joystickMode = JoystickMode.Horizontal;
        // In Horizontal mode a drag with a vertical part still reads 0 on Vertical.
        stick.OnDrag(new PointerEventData { position = new Vector2(350f, 450f) });
        Assert.Equal(0f, stick.Vertical);
        stick.OnPointerUp(new PointerEventData());
        Assert.False(pad.activeSelf);
        Assert.Equal(0f, stick.Horizontal);
    }
}
