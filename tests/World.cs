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
    protected GameTest()
    {
        Host.Clear();
        PauseMenu.paused = false;
        File.Delete(Application.dataPath + "/SaveJohn.txt");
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
        SceneManager.LoadScene(1);
        Host.Frame();
        return GameObject.Find("Player");
    }

    protected static GameObject Protagonist => GameObject.Find("Player").transform.Find("Protagonist").gameObject;
}
