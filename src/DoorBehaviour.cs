/*
 * Loads the connected scene when the protagonist enters the door trigger. The target door's name
 * is left in PlayerPrefs for the next scene's setup script to read.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class DoorBehaviour : MonoBehaviour
{
    public string connectedRoom = "Next Room";
    public string connectedDoor = "Next Door";
    
    //Destroy player object & get next room
    void OnTriggerEnter2D(Collider2D col)
    {
        Debug.Log(col.gameObject.name + " : " + gameObject.name + " : " + Time.time);
        Debug.Log(col.gameObject.name + " changing to next Room: " + connectedRoom);

        if (col.gameObject.name == "Protagonist")
        {

            PlayerPrefs.SetString("Door", connectedDoor);
    
            SceneManager.LoadScene(connectedRoom);
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        // Destroys any object that leaves this trigger, not only the protagonist.
        Destroy(collision.gameObject);
    }
}
