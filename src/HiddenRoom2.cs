/*
 * Prepares the second hidden room on load. It reuses or creates the persistent Player, binds the
 * aim to this scene's camera, picks an entry spot from the door name in PlayerPrefs and then
 * clears that name.
 */
using UnityEngine;

public class HiddenRoom2 : MonoBehaviour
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
        switch (door)
        {
            
            // Only RightDoor and LeftDoor choose a spot; the "Start" default or an empty name
            // leaves the position unchanged.
            case "RightDoor":
                Protagonist.transform.position = new Vector3(2, 4, -1);
                break;
            case "LeftDoor":
                Protagonist.transform.position = new Vector3(-6, 4, -1);
                break;
        }
        PlayerPrefs.SetString("Door", "");

    }
}
