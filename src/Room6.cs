/*
 * Prepares Room6 on load. It reuses or creates the persistent Player, binds the aim to this
 * scene's camera, places the protagonist at the plain or hidden entry given by the stored door
 * name and then clears that name.
 */
using UnityEngine;

public class Room6 : MonoBehaviour
{
	public GameObject playerPrefab;
    private void Awake()
    {
        var player = GameObject.Find("Player");
        if(!player)
        {
            player = Instantiate(playerPrefab);
            DontDestroyOnLoad(player);
            player.name = "Player";
        }
        
        var Protagonist = player.transform.Find("Protagonist").gameObject;
        Protagonist.transform.Find("Aim").gameObject.GetComponent<TakeAim>().cam = GameObject.Find("Main Camera").GetComponent<Camera>();
        
        var door = PlayerPrefs.GetString("Door", "Start");
        // Only "Door" and "HiddenDoor" move the protagonist; the "Start" default or an empty name
        // keeps the prefab position.
        switch (door)
        {
            case "Door":
                Protagonist.transform.position = new Vector3(0, 8.5f, -1);
                break;
            case "HiddenDoor":
                Protagonist.transform.position = new Vector3(14, -4, -1);
                break;
        }
        PlayerPrefs.SetString("Door", "");

    }
}
