/*
 * Runs the scene flow: the main menu, entering the game, the pause menu with its stats and panels,
 * returning to the menu, and both endings. Build index 0 is the menu and 1 is the game. StartGame
 * returns the player object, which is expected to survive scene loads.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    static AudioSource Music => GameObject.Find("MusicManager").GetComponent<AudioSource>();

    [Fact]
    public void TheMainMenuKeepsOneSoundManagerPairAndItsButtonsWork()
    {
        SceneManager.LoadScene(0);
        Host.Frame();
        Assert.Equal("MenuTheme", Music.clip.name);
        Assert.True(Music.isPlaying);
        // Reloading the menu must not add a second MusicManager or SFXManager; this is checked
        // after Play loads scene 1.
        SceneManager.LoadScene(0);
        Host.Frame();
        var menu = GameObject.Find("MainMenu").GetComponent<MainMenu>();
        menu.clickSound();
        // Quitting is observed through Host.HasQuit instead of ending the process.
        menu.Quit();
        Assert.True(Host.HasQuit);
        menu.Play();
        Host.Frame();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Single(Collect("MusicManager"));
        Assert.Single(Collect("SFXManager"));
    }

    [Fact]
    public void SoundSettingsSetTheMixer()
    {
        // The options menu passes the slider values to the mixer's MusicVolume and SFXVolume
        // parameters unchanged.
        var options = new GameObject("Settings", typeof(OptionsMenu)).GetComponent<OptionsMenu>();
        options.audioMixerMaster = new AudioMixer();
        options.setMusicVolume(-20);
        options.setSFXVolume(-5);
        options.audioMixerMaster.GetFloat("MusicVolume", out var music);
        options.audioMixerMaster.GetFloat("SFXVolume", out var sfx);
        Assert.Equal((-20f, -5f), (music, sfx));
    }

    [Fact]
    public void TheStartRoomStartsTheGameOnceAndPlacesTheProtagonistByTheDoor()
    {
        var player = StartGame();
        Assert.True(GameObject.Find("PauseMenu"));
        Assert.Equal("DungeonMusic", Music.clip.name);
        Assert.Equal("Lost in the Dungeon", player.GetComponent<QuestHolder>().activeQuest.questName);
        // Child 1 of the dialogue canvas is the opening dialogue that starting the game spawns.
        Assert.Equal("StartDialogue(Clone)", GameObject.Find("Dialogue UI Canvas").transform.GetChild(1).name);
        Assert.Equal(new Vector3(0, 0, -1).ToString(), Protagonist.transform.position.ToString());

        // X closes the opening dialogue before the scene change.
        Tap(KeyCode.X);
        // The Door preference picks the spawn point in scene 1: LeftDoor puts the protagonist at x
        // -16.5. The preference is cleared after use, and the aiming camera is rewired to the new
        // scene's camera.
        PlayerPrefs.SetString("Door", "LeftDoor");
        SceneManager.LoadScene(1);
        Host.Frame();
        Assert.True(player);
        Assert.Equal(new Vector3(-16.5f, 0, -1).ToString(), Protagonist.transform.position.ToString());
        Assert.Same(GameObject.Find("Main Camera").GetComponent<Camera>(), Protagonist.transform.Find("Aim").GetComponent<TakeAim>().cam);
        Assert.Equal("", PlayerPrefs.GetString("Door"));
        // Loading the scene again keeps a single Player and a single PauseMenu.
        Assert.Single(Collect("Player"));
        Assert.Single(Collect("PauseMenu"));
    }

    [Fact]
    public void EscapePausesWithTheStatsAndThePanelsSwitch()
    {
        StartGame();
        Tap(KeyCode.X);
        Protagonist.GetComponent<Purse>().giveCoin(7);
        var menu = GameObject.Find("PauseMenu").GetComponent<PauseMenu>();
        var panels = new[] { menu.pauseMenu, menu.defaultVersion, menu.settings, menu.controls };
        // Encodes which of pauseMenu, defaultVersion, settings and controls are active, in that
        // order, as a string of 1s and 0s.
        string Shown() => string.Concat(panels.Select(p => p.activeSelf ? "1" : "0"));

        Tap(KeyCode.Escape);
        // Escape toggles pause: time stops, the static paused flag is set, and the frame with the
        // default stats is shown.
        Assert.Equal((0f, true, "1100"), (Time.timeScale, PauseMenu.paused, Shown()));
        // The query is lazy, so enumerating it again later reads the current texts.
        var stats = Prefabs.PauseStats.Select(n => menu.defaultVersion.transform.Find(n).GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("Level: 0|Experience: 0 / 100|Life: 100 / 100|Damage: 10|Money: 7|Current Quest:\nLost in the Dungeon|"
            + "Current Objecttive:\nFind the key to escape the Dungeon", string.Join("|", stats));
        Tap(KeyCode.Escape);
        Assert.Equal((1f, false, "0000"), (Time.timeScale, PauseMenu.paused, Shown()));

        Tap(KeyCode.Escape);
        menu.switchToSettings();
        Assert.Equal("1010", Shown());
        menu.switchToControls();
        Assert.Equal("1001", Shown());
        menu.switchToDefault();
        Assert.Equal("1100", Shown());
        menu.Resume();
        Assert.Equal((1f, false, "0000"), (Time.timeScale, PauseMenu.paused, Shown()));

        var quests = GameObject.Find("Player").GetComponent<QuestHolder>();
        // Finishing objectives until the quest ends leaves no active quest, so the stats then show
        // empty quest and objective text.
        while (quests.activeQuest != null)
            quests.finishedObjective();
        Tap(KeyCode.Escape);
        Assert.Equal("Current Quest:\n|Current Objecttive:\n", string.Join("|", stats.Skip(5)));
    }

    [Fact]
    public void BackToMenuLeavesTheGame()
    {
        StartGame();
        Tap(KeyCode.Escape);
        // Returning to the menu destroys the persistent player and pause menu and resets time
        // scale and the paused flag.
        GameObject.Find("PauseMenu").GetComponent<PauseMenu>().BackToMenu();
        Host.Frame();
        Assert.False(GameObject.Find("Player") || GameObject.Find("PauseMenu"));
        Assert.Equal((1f, false, 0), (Time.timeScale, PauseMenu.paused, SceneManager.GetActiveScene().buildIndex));
    }

    static GameObject EndScreen(string screen) => GameObject.Find("EndMenu").transform.Find(screen).gameObject;

    [Fact]
    public void WalkingOutOfTheDungeonWins()
    {
        StartGame();
        var exit = Solid("DungeonExit");
        exit.GetComponent<BoxCollider2D>().isTrigger = true;
        exit.AddComponent<DungeonExit>();
        // A sword touching the exit does not end the game. Only the protagonist does, after which
        // the win screen shows, the Ending preference is empty and the menu theme plays.
        Host.Touch(Sword(), exit);
        Host.Frame();
        Assert.True(GameObject.Find("Player"));
        Host.Touch(Protagonist, exit);
        Frames(2);
        Assert.False(GameObject.Find("Player") || GameObject.Find("PauseMenu"));
        Assert.True(EndScreen("WinScreen").activeSelf);
        Assert.False(EndScreen("LooseScreen").activeSelf);
        Assert.Equal(("", "MenuTheme"), (PlayerPrefs.GetString("Ending"), Music.clip.name));

        var end = GameObject.Find("EndMenu").GetComponent<EndMenu>();
        end.quitApplication();
        Assert.True(Host.HasQuit);
        end.switchToMainMenu();
        Host.Frame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void DyingLoses()
    {
        StartGame();
        Host.Frame();
        // 100 damage at 100 health kills; once the death animation has run for 1.1 s the
        // LooseScreen appears.
        Protagonist.GetComponent<Manage_Health>().TakeDamage(100);
        Protagonist.GetComponent<Animator>().Play("death");
        Host.Run(1.1f);
        Assert.False(GameObject.Find("Player") || GameObject.Find("PauseMenu"));
        Assert.True(EndScreen("LooseScreen").activeSelf);
        Assert.False(EndScreen("WinScreen").activeSelf);
    }
}
