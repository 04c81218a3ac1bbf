/*
 * Sets up the first hidden room on load. It finds or creates the persistent Player, gives its aim
 * this scene's camera, places the protagonist by the stored door name and then clears that name.
 */
using UnityEngine;

public class HiddenRoom1 : MonoBehaviour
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
            // These names are the ones DoorBehaviour stored; any other value leaves the
            // protagonist where the prefab put it.
            case "RightDoor":
                Protagonist.transform.position = new Vector3(3, -1, -1);
                break;
            case "LeftDoor":
                Protagonist.transform.position = new Vector3(-4, -1, -1);
                break;
        }
        PlayerPrefs.SetString("Door", "");

    }
}
