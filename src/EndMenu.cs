/*
 * Shows the win or the lose panel of the end scene from the Ending preference, clears that
 * preference and restarts the menu theme on the persistent music manager. Both buttons play a
 * select sound, then return to scene 0 or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndMenu : MonoBehaviour
{
    public AudioClip SelectSFX;
    public AudioClip MenuTheme;

    private GameObject SFXManager;
    private GameObject MusicManager;

    // Start is called before the first frame update
    void Start()
    {
        // Only the exact value Win shows the win panel; any other value, including an empty one,
        // shows the lose panel.
        if (PlayerPrefs.GetString("Ending") == "Win")
        {
            GameObject WinScreen = transform.Find("WinScreen").gameObject;
            GameObject LooseScreen = transform.Find("LooseScreen").gameObject;

            WinScreen.SetActive(true);
            LooseScreen.SetActive(false);
        }
        else
        {
            GameObject WinScreen = transform.Find("WinScreen").gameObject;
            GameObject LooseScreen = transform.Find("LooseScreen").gameObject;

            WinScreen.SetActive(false);
            LooseScreen.SetActive(true);
        }
        // Clearing the key means that reaching this scene again without a new result shows the
        // lose panel.
        PlayerPrefs.SetString("Ending", "");

        SFXManager = GameObject.Find("SFXManager");
        MusicManager = GameObject.Find("MusicManager");

        MusicManager.GetComponent<SoundManager>().StopSound();
        MusicManager.GetComponent<SoundManager>().PlaySound(MenuTheme);
    }

    public void switchToMainMenu()
    {
        SFXManager.GetComponent<SoundManager>().PlaySFX(SelectSFX);

        SceneManager.LoadScene(0);
    }

    public void quitApplication()
    {
        SFXManager.GetComponent<SoundManager>().PlaySFX(SelectSFX);

        Application.Quit();
    }
}
