/*
 * Each frame, checks whether the protagonist is gone. If it is, destroys the pause menu and the
 * Player object, saves a lose ending and loads the end scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LooseGame : MonoBehaviour
{
    public GameObject protagonist;

    private void Update()
    {
        // Unity's bool conversion treats a destroyed object as false, so this fires once the
        // protagonist is destroyed.
        if (!protagonist)
        {
            GameObject pauseMenu = GameObject.Find("PauseMenu");
            GameObject player = GameObject.Find("Player");

            Destroy(pauseMenu);
            Destroy(player);

            PlayerPrefs.SetString("Ending", "Loose");
            SceneManager.LoadScene("EndScene");
        }
    }
}
