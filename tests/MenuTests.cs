/*
 * Drives the game through scripted Play commands and checks the printed screens for the menu flow:
 * the main menu panels, locked and open level buttons, winning a level, the pause menu and the
 * save file. Progress is kept in the "level" player preference, and Restart follows each change so
 * the menus are rebuilt from the stored value. Output from several "show" commands is split on "==
 * scene", so each index after the first holds one screen in order.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuOpensItsPanelsAndSelectFromALevelComesBackToLevelSelect()
    {
        // Index 0 holds whatever comes before the first "== scene" marker, so the four shows land
        // in screens 1 to 4.
        string[] screens = Play("show", "click CreditMenu", "show", "click MainMenu", "show", "click SelectMenu", "show").Split("== scene");
        Assert.Contains("panel: start   BG alpha 1", screens[1]);
        Assert.Contains("panel: credits   BG alpha 0.5", screens[2]);
        Assert.Contains("panel: start   BG alpha 1", screens[3]);
        Assert.Contains("panel: level select   BG alpha 0.5", screens[4]);

        // Select in the pause menu of a running level goes back to the level select panel, not the
        // start panel.
        Assert.Contains("panel: level select", Play("level 1", "click PauseGame", "click Select", "show"));
    }

    [Fact]
    public void LevelSelectDimsAndRefusesALevelAboveTheProgressAndOpensAnOpenOne()
    {
        // With default progress, button 2 is dimmed to half alpha and pressing it keeps the game
        // in scene 0.
        string screen = Play("click SelectMenu", "level 2", "show");
        Assert.Contains("level button 1: alpha 1", screen);
        Assert.Contains("level button 2: alpha 0.5", screen);
        Assert.Contains("== scene 0 Main", screen);

        Assert.Contains("== scene 1 Level1", Play("level 1", "show"));

        // Raising the stored progress to 2 and restarting lights button 2, and pressing it then
        // loads scene 2.
        PlayerPrefs.SetInt("level", 2);
        Restart();
        screen = Play("click SelectMenu", "show", "level 2", "show");
        Assert.Contains("level button 2: alpha 1", screen);
        Assert.Contains("== scene 2 Level2", screen);
    }

    [Fact]
    public void DrainingTheFinishWinsSavesProgressAndNextLoadsTheNextLevel()
    {
        EnterRoom();
        // Kills the room's enemies and waits 70, for at most 12 rounds, while the ExitDoor object
        // is still active.
        for (int i = 0; i < 12 && Scenes.Named["ExitDoor"].activeSelf; i++)
        {
            KillAll();
            Play("wait 70");
        }
        // Walking up for 180 waits reaches the finish, where the drain button reads Finish;
        // tapping it opens the win menu, plays the win sound once and stores progress 2.
        string printed = Play("stick 0 50", "wait 180", "stick off", "show", "tap Drain", "wait 70", "show");
        Assert.Contains("drain button: Finish", printed);
        Assert.Contains("win menu open", printed);
        Assert.Equal(1, Count(printed, "(sound) win"));
        Assert.Equal(2, PlayerPrefs.GetInt("level"));

        Assert.Contains("== scene 2 Level2", Play("click Next", "show"));
        // Button 2 still shows full alpha after Restart, so the progress outlived the restart.
        Restart();
        Assert.Contains("level button 2: alpha 1", Play("click SelectMenu", "show"));
    }

    [Fact]
    public void ProgressOnlyRises()
    {
        PlayerPrefs.SetInt("level", 2);
        Restart();
        Play("click SelectMenu", "level 1");
        // Forces a win whose next level is 1 while progress is 2; after one wait neither the
        // preference nor scr_main_menu.progress drops.
        Find<scr_pause_menu>().nextLv = 1;
        scr_pause_menu.won = true;
        Play("wait 1");
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
        Assert.Equal(2, scr_main_menu.progress);
    }

    [Fact]
    public void PauseMenuPausesResumesAsksBeforeQuittingAndRetries()
    {
        Play("click SelectMenu", "level 1", "stick 0 50", "wait 10", "stick off");
        Assert.Contains("paused yes, time scale 0", Play("click PauseGame", "show"));
        Assert.Contains("paused no, time scale 1", Play("click Resume", "show"));

        string printed = Play("click PauseGame", "click Quit", "show", "click QuitNo", "show");
        // The first show has the quit question open, the second, after QuitNo, closed.
        Assert.Contains("quit question open", printed.Split("== scene")[1]);
        Assert.Contains("quit question closed", printed.Split("== scene")[2]);

        Assert.Contains("player (0.0, 0.0)", Play("click Retry", "show"));
        Assert.Contains("paused no, time scale 1", Play("show"));
        Assert.Contains("== scene 0 Main", Play("click PauseGame", "click Quit", "click QuitYes", "show"));
        // Quitting to the main menu must also clear the static pause flag.
        Assert.False(scr_pause_menu.GameIsPaused);
    }

    [Fact]
    public void SaveFileKeepsTheProgressAndIsNullWithoutAFile()
    {
        // With no save file in Folder, LoadPlayer returns null.
        Assert.Null(SaveSystem.LoadPlayer());

        Play("click SelectMenu", "level 1");
        Player.Win();
        Play("wait 70");
        // After the win on level 1, saving from the pause menu writes lv.save holding level 2.
        SaveSystem.SavePlayer(Find<scr_pause_menu>());

        Assert.True(File.Exists(Path.Combine(Folder, "lv.save")));
        Assert.Equal(2, SaveSystem.LoadPlayer().level);
    }
}
