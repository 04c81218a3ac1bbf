// The start: plays Unity's part for the first scenes on the stand-in of stubs/, then plays them
// with keys as a player would and prints what the scripts did.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static void Say(string line) => Console.WriteLine("> " + line);

    static void Tap(KeyCode key)
    {
        Host.Press(key);
        Host.Frame();
        Host.Release(key);
    }

    static void Main()
    {
        Prefabs.RegisterScenes();
        SceneManager.LoadScene(0);
        Host.Frame();
        var music = GameObject.Find("MusicManager").GetComponent<AudioSource>();
        Say("Main menu: the music plays " + music.clip.name + " (" + music.isPlaying + ")");

        GameObject.Find("MainMenu").GetComponent<MainMenu>().Play();
        Host.Frame();
        Say("Play loaded scene " + SceneManager.GetActiveScene().buildIndex + " (" + SceneManager.GetActiveScene().name + "); the music plays " + music.clip.name);
        var player = GameObject.Find("Player");
        var protagonist = player.transform.Find("Protagonist").gameObject;
        Say("Quest given: " + player.GetComponent<QuestHolder>().activeQuest.questName);
        Say("HUD banner: " + player.transform.Find("UI").Find("NewObjective(Clone)").GetComponent<TextMeshProUGUI>().text);

        var dialogue = GameObject.Find("StartDialogue(Clone)");
        for (int line = 1; line <= 2; line++)
        {
            var text = dialogue.transform.Find("DialogueLine" + line).GetComponent<Text>();
            Host.Run(0.3f);
            Say("Dialogue typing: \"" + text.text + "\"");
            Host.Run(3);
            Say("Dialogue line " + line + ": \"" + text.text + "\"; E goes on");
            Tap(KeyCode.E);
            Host.Frame();
        }
        Say("Dialogue open: " + (bool)GameObject.Find("StartDialogue(Clone)") + "; walking blocked: " + protagonist.GetComponent<Walking>().dialogue_block);
        Say("HUD banner: " + player.transform.Find("UI").Find("NewObjective(Clone)").GetComponent<TextMeshProUGUI>().text);

        Say("Protagonist at " + protagonist.transform.position + "; holding W for 1 s");
        Host.Press(KeyCode.W);
        Host.Run(1);
        Host.Release(KeyCode.W);
        Host.Frame();
        Say("Protagonist at " + protagonist.transform.position);

        Host.MoveMouse(new Vector3(4, 5, 0));
        Host.Frame();
        Tap(KeyCode.Mouse0);
        var sword = GameObject.Find("sword(Clone)");
        Say("Left click with the mouse to the right: " + sword.name + " with damage " + sword.GetComponent<SwordBullet>().damage
            + " at " + sword.transform.position + " flying " + sword.GetComponent<Rigidbody2D>().velocity);
        Host.Run(0.2f);
        Say("The sword is now at " + sword.transform.position);

        Tap(KeyCode.Escape);
        Say("Escape: paused " + PauseMenu.paused + ", time scale " + Time.timeScale);
        var stats = GameObject.Find("PauseMenu").transform.Find("Menu").Find("Default");
        foreach (var stat in Prefabs.PauseStats)
            Say("  " + stats.Find(stat).GetComponent<TextMeshProUGUI>().text.Replace("\n", " "));

        GameObject.Find("PauseMenu").GetComponent<PauseMenu>().BackToMenu();
        Host.Frame();
        Say("Back to menu: scene " + SceneManager.GetActiveScene().buildIndex + ", Player left: " + (bool)GameObject.Find("Player")
            + ", paused " + PauseMenu.paused + ", the music plays " + music.clip.name);

        GameObject.Find("MainMenu").GetComponent<MainMenu>().Quit();
        Say("Quit: the run has ended: " + Host.HasQuit);
    }
}
