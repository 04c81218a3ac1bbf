using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a cleared world with the example's scenes registered.
/// </summary>
public abstract class GameTest
{
    protected static readonly string SavePath = Application.dataPath + "/SaveJohn.txt";

    protected GameTest()
    {
        Host.Clear();
        PauseMenu.paused = false;
        File.Delete(SavePath);
        Prefabs.RegisterScenes();
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Host.Frame();
    }

    protected static void Tap(KeyCode key)
    {
        Host.Press(key);
        Host.Frame();
        Host.Release(key);
    }

    /// <summary>
    /// The main menu, then Play: the sound managers, the Player, the pause menu and the start
    /// dialogue, as in the game.
    /// </summary>
    protected static GameObject StartGame()
    {
        SceneManager.LoadScene(0);
        Host.Frame();
        GameObject.Find("MainMenu").GetComponent<MainMenu>().Play();
        Host.Frame();
        return GameObject.Find("Player");
    }

    /// <summary>
    /// The sound managers, a camera and the Player, as a room has them once the game runs.
    /// </summary>
    protected static GameObject Spawn(Quest quest = null)
    {
        Object.Instantiate(Prefabs.SoundManagerPrefab("MusicManager")).name = "MusicManager";
        Object.Instantiate(Prefabs.SoundManagerPrefab("SFXManager")).name = "SFXManager";
        var player = Object.Instantiate(Prefabs.PlayerPrefab());
        player.name = "Player";
        player.transform.Find("Protagonist").Find("Aim").GetComponent<TakeAim>().cam = Prefabs.MainCamera().GetComponent<Camera>();
        if (quest != null)
            player.GetComponent<QuestHolder>().addQuest(quest);
        return player;
    }

    protected static GameObject Protagonist => GameObject.Find("Player").transform.Find("Protagonist").gameObject;

    /// <summary>
    /// Every active object of that name; each is renamed with a "#" so the next is found.
    /// </summary>
    protected static List<GameObject> Collect(string name)
    {
        var found = new List<GameObject>();
        for (var g = GameObject.Find(name); g; g = GameObject.Find(name))
        {
            g.name += "#";
            found.Add(g);
        }
        return found;
    }

    protected static GameObject Solid(string name, string tag = "Untagged")
    {
        var g = new GameObject(name, typeof(BoxCollider2D));
        g.tag = tag;
        return g;
    }

    protected static GameObject Sword(int damage = 10)
    {
        var sword = Object.Instantiate(Prefabs.SwordPrefab());
        sword.GetComponent<SwordBullet>().SetDamage(damage);
        return sword;
    }
}
