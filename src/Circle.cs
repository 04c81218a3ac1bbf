/*
 * Prepares the circle scene on load. It reuses the persistent Player object or creates one, points
 * the aim at this scene's camera, and then places the protagonist and camera by the door name
 * stored in PlayerPrefs.
 */
using UnityEngine;

public class Circle : MonoBehaviour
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
        
        // Only TopDoor and BottomDoor move anything; the "Start" default or any other value keeps
        // the prefab's positions.
        var door = PlayerPrefs.GetString("Door", "Start");
        switch (door)
        {
            case "TopDoor":
                Protagonist.transform.position = new Vector3(0, 8.5f, -1);
                GameObject.Find("Main Camera").transform.position = new Vector3(0, 0, -10);
                break;
            case "BottomDoor":
                Protagonist.transform.position = new Vector3(0, -28.5f, -1);
                GameObject.Find("Main Camera").transform.position = new Vector3(0, -20, -10);
                break;
            
        }
        // Clearing the name stops a stale door from repositioning the player on a later load.
        PlayerPrefs.SetString("Door", "");
    }
}
