/*
 * Sets up the start room on each load. On the first visit, with no Player yet, it creates and
 * persists the player and pause menu, switches the music, gives the first quest and opens the
 * start dialogue. Every visit then hands the main camera to the aiming child and places the
 * protagonist beside the door recorded in PlayerPrefs.
 */
using UnityEngine;

public class StartRoom : MonoBehaviour {

    public GameObject playerPrefab;

    public GameObject startDialgouePrefab;

    public GameObject pauseMenuPrefab;

    public AudioClip dungeonMusic;

    public GameObject MusicManagerPrefab;

    public GameObject SFXManagerPrefab;

    void Awake()
    {
        var player_obj = GameObject.Find("Player");
        GameObject protagonist = null;

        // A Player kept by DontDestroyOnLoad from an earlier visit skips this block, so this setup
        // runs once.
        if(!player_obj)
        {
            player_obj = Instantiate(playerPrefab);

            var pausemenu = Instantiate(pauseMenuPrefab);

            var manager = GameObject.Find("MusicManager");

            manager.GetComponent<SoundManager>().StopSound();
            manager.GetComponent<SoundManager>().PlaySound(dungeonMusic);

            DontDestroyOnLoad(player_obj);
            DontDestroyOnLoad(pausemenu);

            // Renaming drops the (Clone) suffix so that later Find("Player") calls locate it.
            player_obj.name = "Player";
            pausemenu.name = "PauseMenu";

            player_obj.GetComponent<QuestHolder>().addQuest(new FirstQuest());

            var canvas = GameObject.Find("Dialogue UI Canvas");

            var dialogue = Instantiate(startDialgouePrefab);
            dialogue.transform.SetParent(canvas.transform, false);
        }

        protagonist = player_obj.transform.Find("Protagonist").gameObject;
        protagonist.transform.Find("Aim").gameObject.GetComponent<TakeAim>().cam = GameObject.Find("Main Camera").GetComponent<Camera>();

        // A missing key falls back to Start, and any unlisted value, including the empty string
        // set below, places the protagonist at the origin.
        switch(PlayerPrefs.GetString("Door", "Start"))
        {
            case "TopDoor":
                protagonist.transform.position = new Vector3(12f, 8.5f, -1f);
                break;
            case "RightDoor":
                protagonist.transform.position = new Vector3(16.5f, 0f, -1f);
                break;
            case "BottomRightDoor":
                protagonist.transform.position = new Vector3(8.5f, -8.5f, -1f);
                break;
            case "BottomLeftDoor":
                protagonist.transform.position = new Vector3(-8.5f, -8.5f, -1f);
                break;
            case "LeftDoor":
                protagonist.transform.position = new Vector3(-16.5f, 0f, -1f);
                break;
            default:
                protagonist.transform.position = new Vector3(0f, 0f, -1f);
                break;
        }

        PlayerPrefs.SetString("Door", "");
    }
}
