/*
 * Ends the game as a win: it records the outcome in PlayerPrefs, destroys the persistent Player
 * and PauseMenu objects and loads the end scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DungeonExit : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.name == "Protagonist")
        {
            PlayerPrefs.SetString("Ending", "Win");

            Destroy(GameObject.Find("Player"));
            Destroy(GameObject.Find("PauseMenu"));

            SceneManager.LoadScene("EndScene");
        }
    }
}
