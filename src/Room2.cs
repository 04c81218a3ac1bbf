/*
 * Prepares Room2 on load. It reuses or creates the persistent Player, gives the aim this scene's
 * camera and puts the protagonist at a single fixed entry point, whatever door was used.
 */
using UnityEngine;

public class Room2 : MonoBehaviour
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
        
        
        Protagonist.transform.position = new Vector3(-11, -3.5f, -1);

        // Clearing the door name keeps a stale value from placing the player in the next scene
        // that reads it.
        PlayerPrefs.SetString("Door", "");
    }
}
