/*
 * Sets up Room7. It finds or creates the persistent Player, gives the aim this scene's camera and
 * places the protagonist at one of three entries named in PlayerPrefs before clearing the name.
 */
using UnityEngine;

public class Room7 : MonoBehaviour
{
	public GameObject playerPrefab;
    private void Awake()
    {
        var player = GameObject.Find("Player");
        if(!player)
        {
            player = Instantiate(playerPrefab);
            // Only a newly created Player root is moved. With no matching door, the protagonist
            // ends at its local offset plus (0, -5, 0), while the door cases set the protagonist's
            // world position directly.
            player.transform.position = new Vector3(0, -5, 0);
            DontDestroyOnLoad(player);
            player.name = "Player";
        }
        
        var Protagonist = player.transform.Find("Protagonist").gameObject;
        Protagonist.transform.Find("Aim").gameObject.GetComponent<TakeAim>().cam = GameObject.Find("Main Camera").GetComponent<Camera>();
        
        var door = PlayerPrefs.GetString("Door", "Start");
        switch (door)
        {
            case "TopRightDoor":
                Protagonist.transform.position = new Vector3(6.5f, 7.5f, -1);
                break;
            case "TopLeftDoor":
                Protagonist.transform.position = new Vector3(-10.5f, 7.5f, -1);
                break;
            case "BottomDoor":
                Protagonist.transform.position = new Vector3(-2, -8.5f, -1);
                break;
        }
        PlayerPrefs.SetString("Door", "");

    }
}
