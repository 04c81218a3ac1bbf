/*
 * Sets up Room5. It finds or creates the persistent Player, connects the aim to this scene's
 * camera and places the protagonist at the top, bottom or hidden entry named in PlayerPrefs before
 * clearing that name.
 */
using UnityEngine;

public class Room5 : MonoBehaviour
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
        // The x offset of 0.75 for the top and bottom entries lines the protagonist up with this
        // room's doors; unknown names leave the position unchanged.
        switch (door)
        {
            case "TopDoor":
                Protagonist.transform.position = new Vector3(0.75f, 8.5f, -1);
                break;
            case "BottomDoor":
                Protagonist.transform.position = new Vector3(0.75f, -8.5f, -1);
                break;
            case "HiddenDoor":
                Protagonist.transform.position = new Vector3(-3, -7, -1);
                break;
        }
        PlayerPrefs.SetString("Door", "");

    }
}
