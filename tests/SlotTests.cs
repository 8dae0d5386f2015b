/*
 * Checks the three element slots and the skills they feed, by placing the player and setting slot
 * types directly, then running scripted Play commands. Draining remains next to the player fills
 * the first free slot; Trash followed by a skill tap empties that slot. Together the slots set the
 * compound text and PlayerMovement.gunType. Skills are checked through their effects: cooldown
 * labels, healing, a dash with afterimages, and frozen, blown-up, poisoned or struck enemies.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SlotTests : GameTest
{
    /// <summary>
    /// Moves the player straight to the point, with no walking in between.
    /// </summary>
    static void StandAt(float x, float y)
    {
        Player.transform.position = new Vector3(x, y, 0f);
    }

    /// <summary>
    /// Writes the given types into slots 1 to 3 in order and zeroes any slot past the end of the
    /// array, so SetSlots() empties all three and SetSlots(3) leaves slots 2 and 3 at 0.
    /// </summary>
    static void SetSlots(params int[] types)
    {
        for (int i = 1; i <= 3; i++)
        {
            Slot(i).type = i <= types.Length ? types[i - 1] : 0;
        }
    }

    /// <summary>
    /// First remains of the given type; First throws if there are none.
    /// </summary>
    static scr_corpse Remains(int type) => FindAll<scr_corpse>().First(c => c.type == type);

    [Fact]
    public void DrainButtonShowsTheElementOfNearbyRemainsAndHidesWithoutThem()
    {
        EnterRoom();
        Assert.Contains("drain button: hidden", Play("show"));
        KillAll();
        // Walking with the stick at (-25, 50) for 59 waits brings the player beside remains that
        // the button shows as H, and the button turns blue.
        string printed = Play("stick -25 50", "wait 59", "stick off", "show");
        Assert.Contains("drain button: H", printed);
        Assert.Equal(Color.blue, Find<scr_drain>().image.color);
    }

    [Fact]
    public void DrainPutsTheElementIntoTheFirstFreeSlotAndTrashThenSkillEmptiesIt()
    {
        EnterRoom();
        KillAll();
        string printed = Play("stick -25 50", "wait 59", "stick off", "tap Drain", "show");
        Assert.Contains("slot 1: H", printed);
        Assert.Equal(1, Count(printed, "(sound) absorb"));
        Assert.Contains("slot 1: -", Play("tap Trash", "tap Skill1", "show"));
    }

    [Fact]
    public void SlotsFillInOrderWithNoElementTwice()
    {
        EnterRoom();
        KillAll();
        // Positions of the remains of types 3, 5 and 7; the player is put 2 units below each in
        // turn.
        Vector3 h = Remains(3).transform.position, c = Remains(5).transform.position, n = Remains(7).transform.position;
        StandAt(h.x, h.y - 2f);
        Play("tap Drain");
        // Draining the same remains again plays no absorb sound and adds nothing, so only slot 1
        // holds 3.
        Assert.Equal(0, Count(Play("tap Drain"), "(sound) absorb"));
        Assert.Equal(new[] { 3, 0, 0 }, new[] { Slot(1).type, Slot(2).type, Slot(3).type });

        StandAt(c.x, c.y - 2f);
        // The first drain puts 5 into slot 2 beside the 3; once slot 1 is emptied, draining the
        // same remains again leaves slot 1 empty because 5 is already held.
        Play("tap Drain", "tap Trash", "tap Skill1", "tap Drain");
        Assert.Equal(new[] { 0, 5, 0 }, new[] { Slot(1).type, Slot(2).type, Slot(3).type });

        StandAt(n.x, n.y - 2f);
        // Type 7 takes slot 1, the first free one, not slot 3.
        Play("tap Drain");
        Assert.Equal(new[] { 7, 5, 0 }, new[] { Slot(1).type, Slot(2).type, Slot(3).type });
    }

    [Fact]
    public void ADrainPressCancelsAPendingDitch()
    {
        Play("click SelectMenu", "level 1");
        SetSlots(3);
        // Drain between Trash and Skill1 drops the pending ditch, so Skill1 leaves slot 1 at 3.
        Play("tap Trash", "tap Drain", "tap Skill1");
        Assert.Equal(3, Slot(1).type);
    }

    [Fact]
    public void TheSlotsMakeTheCompoundAndHoldingChemShowsItsDetail()
    {
        Play("click SelectMenu", "level 1");
        SetSlots(29, 5, 11);
        // While Chem is held the screen adds the detail text; after release the compound line ends
        // at the formula, checked with "\r" removed so the "\n" matches.
        string printed = Play("press Chem", "show", "release Chem", "show");
        Assert.Equal(3, PlayerMovement.gunType);
        string[] screens = printed.Split("== scene");
        Assert.Contains("compound: FeCO3   detail: It is solid. It may be yellow to dark brown or black.", screens[1]);
        Assert.Contains("compound: FeCO3\n", screens[2].Replace("\r", ""));
    }

    [Fact]
    public void EachMixGivesItsCompoundAndGunType()
    {
        Play("click SelectMenu", "level 1");
        // Each case gives slot types, the expected compound text and gun type; an empty mix shows
        // Empty and a mix with no compound shows False, both with gun 1.
        var cases = new (int[] types, string text, int gun)[]
        {
            (new int[0], "Empty", 1), (new[] { 17 }, "Cl2", 1), (new[] { 11, 5 }, "CO2", 2),
            (new[] { 3, 5, 11 }, "CH3OH", 3), (new[] { 31, 13 }, "CuS", 2), (new[] { 3, 19, 29 }, "False", 1),
        };
        foreach (var (types, text, gun) in cases)
        {
            SetSlots(types);
            // One wait lets the compound text and gun type follow the new slots.
            Play("wait 1");
            Assert.Equal(text, Find<scr_chemical>().text.text);
            Assert.Equal(gun, PlayerMovement.gunType);
        }
    }

    [Fact]
    public void ASkillFiresWhenItsCooldownIsOverAndTheSlotCountsDownTheSecondsLeft()
    {
        Play("click SelectMenu", "level 1");
        SetSlots(0, 11);
        PlayerMovement.hp = 2;
        // The skill in slot 2 raises hp from 2 to 4, plays heal once and starts a 10 s count on
        // the slot.
        string printed = Play("tap Skill2", "show");
        Assert.Equal(4, PlayerMovement.hp);
        Assert.Equal(1, Count(printed, "(sound) heal"));
        Assert.Contains("slot 2: O  10 s", printed);

        // A tap 60 waits later falls inside the cooldown and heals nothing.
        Play("wait 60", "tap Skill2");
        Assert.Equal(4, PlayerMovement.hp);
        // Taking 60 waits as a second, 540 waits after the first use leave 1 s and 600 clear the
        // count, after which the skill heals again.
        Assert.Contains("slot 2: O  1 s", Play("wait 480", "show"));
        Assert.Contains("slot 2: O\n", Play("wait 60", "show").Replace("\r", ""));
        Play("tap Skill2");
        Assert.Equal(5, PlayerMovement.hp);
    }

    [Fact]
    public void DashThrowsThePlayerAlongItsFacingWithAfterimages()
    {
        // Tapping the stick right sets the facing to +x before the dash.
        Play("click SelectMenu", "level 1", "stick 50 0", "stick off");
        SetSlots(3);
        Play("tap Skill1");
        Assert.NotEmpty(FindAll<scr_hskill>());
        Play("wait 10");
        // The dash spawned scr_hskill afterimages; ten waits later the player is past x = 10 and
        // back in state 0.
        Assert.True(Player.transform.position.x > 10f);
        Assert.Equal(0, PlayerMovement.state);

        // A sulphur shot that lands during the next dash knocks the player back; the afterimages
        // still stop.
        Rigidbody2D bullet = EnemyPrefabs[4].GetComponent<scr_e_sulphur>().prefab.GetComponent<scr_e_sulphur2>().preBullet;
        Play("wait 180", "tap Skill1");
        // Predicts the player's position one step ahead from its velocity at 60 steps a second and
        // drops the bullet half a unit below it.
        Vector3 next = Player.transform.position + (Vector3)(Player.GetComponent<Rigidbody2D>().velocity / 60f);
        Object.Instantiate(bullet, next + new Vector3(0f, -0.5f, 0f), Quaternion.identity);
        Play("wait 2");
        Assert.Equal(2, PlayerMovement.state);
        Play("wait 40");
        Assert.Empty(FindAll<scr_hskill>());
    }

    [Fact]
    public void FreezeShotFreezesTheEnemyItHits()
    {
        EnterRoom();
        SetSlots(7);
        // The shot freezes exactly one enemy, which turns cyan; 240 more waits clear the freeze.
        Play("tap Skill1", "wait 60");
        scr_enemy frozen = FindAll<scr_enemy>().Single(e => e.freeze);
        Assert.Equal(Color.cyan, frozen.GetComponent<SpriteRenderer>().color);
        Play("wait 240");
        Assert.False(frozen.freeze);
    }

    [Fact]
    public void ExplosiveShotBlowsUpTheEnemyItHits()
    {
        EnterRoom();
        SetSlots(13);
        Play("tap Skill1", "wait 60");
        // After the shot only two enemies remain in the room.
        Assert.Equal(2, FindAll<scr_enemy>().Length);
    }

    [Fact]
    public void PoisonCloudPoisonsTheEnemiesItReaches()
    {
        EnterRoom();
        SetSlots(17);
        // From (0, 18) the cloud reaches every enemy in the room.
        StandAt(0f, 18f);
        Play("tap Skill1", "wait 60");
        scr_enemy[] enemies = FindAll<scr_enemy>();
        Assert.All(enemies, e => Assert.True(e.poisoned));
        // Over the next 120 waits poison takes 3 hp in total across all enemies.
        int hp = enemies.Sum(e => e.hp);
        Play("wait 120");
        Assert.Equal(hp - 3, enemies.Sum(e => e.hp));
    }

    [Fact]
    public void MeleeSkillStrikesTheNearestEnemy()
    {
        EnterRoom();
        scr_enemy nitrogen = Find<scr_e_nitrogen>().GetComponent<scr_enemy>();
        // Three units below the nitrogen enemy, the strike drops its hp below 1, plays hitBody and
        // returns the player to state 0 within 40 waits.
        StandAt(nitrogen.transform.position.x, nitrogen.transform.position.y - 3f);
        SetSlots(29);
        string printed = Play("tap Skill1", "wait 40");
        Assert.True(nitrogen.hp < 1);
        Assert.Contains("(sound) hitBody", printed);
        Assert.Equal(0, PlayerMovement.state);
    }
}
