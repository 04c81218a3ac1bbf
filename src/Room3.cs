/*
 * Sets up Room3. It finds or creates the persistent Player, binds the aim to this scene's camera,
 * chooses the entry point from the door name in PlayerPrefs and then clears that name.
 */
using UnityEngine;

public class Room3 : MonoBehaviour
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
        // RightDoor and BottomDoor choose a spot; the "Start" default used when nothing is stored,
        // or an empty name, leaves the prefab position.
        switch (door)
        {
            case "RightDoor":
                Protagonist.transform.position = new Vector3(16.5f, 3, -1);
                break;
            case "BottomDoor":
                Protagonist.transform.position = new Vector3(0, -8.5f, -1);
                break;
        }
        PlayerPrefs.SetString("Door", "");

    }
}
