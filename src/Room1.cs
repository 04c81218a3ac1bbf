/*
 * Sets up Room1. It finds or creates the persistent Player, binds its aim to this scene's camera
 * and always puts the protagonist at one fixed spot, whichever door was used.
 */
using UnityEngine;

public class Room1 : MonoBehaviour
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
        
        
        Protagonist.transform.position = new Vector3(-0.5f, -8.5f, 0);

        // The door name is cleared even though this room never reads it, so it cannot carry over
        // into a later scene.
        PlayerPrefs.SetString("Door", "");
    }
}
