/*
 * Prepares Room4 on load. It reuses or creates the persistent Player, hands the aim this scene's
 * camera and places the protagonist by the stored door name, which has four possible entries
 * including two hidden doors, before clearing it.
 */
using UnityEngine;

public class Room4 : MonoBehaviour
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
        // Any name other than the four cases, including "Start" or an empty string, leaves the
        // protagonist where the prefab put it.
        switch (door)
        {
            case "TopDoor":
                Protagonist.transform.position = new Vector3(0, 8.5f, -1);
                break;
            case "BottomDoor":
                Protagonist.transform.position = new Vector3(0, -8.5f, -1);
                break;
            // Each hidden door has its own entry point.
            case "HiddenRightDoor":
                Protagonist.transform.position = new Vector3(3, -7, -1);
                break;
            case "HiddenLeftDoor":
                Protagonist.transform.position = new Vector3(-4, -8, -1);
                break;
        }
        PlayerPrefs.SetString("Door", "");

    }
}
