/*
 * Makes sure there is one persistent music manager and one SFX manager, creating them from prefabs
 * when none is found by name, then restarts the menu theme. The buttons play a select sound before
 * loading the next scene in build order or quitting.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject MusicManagerPrefab;
    public GameObject SFXManagerPrefab;

    public AudioClip MenuTheme;
    public AudioClip SelectSFX;

    private GameObject MusicManager;
    private GameObject SFXManager;
    
    private void Awake() 
    {
        MusicManager = GameObject.Find("MusicManager");
        if(MusicManager==null)
        {
            MusicManager = Instantiate(MusicManagerPrefab);
            // DontDestroyOnLoad keeps the manager across scenes, so the search above finds it when
            // the menu is loaded again.
            DontDestroyOnLoad(MusicManager);
             // Renaming drops the (Clone) suffix so that Find calls in other scripts and scenes
             // match it.
             MusicManager.name = "MusicManager";
        }
        SFXManager = GameObject.Find("SFXManager");
        if(SFXManager==null)
        {
            SFXManager = Instantiate(SFXManagerPrefab);
            DontDestroyOnLoad(SFXManager);
            SFXManager.name = "SFXManager";
        }

        MusicManager.GetComponent<SoundManager>().StopSound();
        MusicManager.GetComponent<SoundManager>().PlaySound(MenuTheme);
    }

    public void Play()
    {
        SFXManager.GetComponent<SoundManager>().PlaySFX(SelectSFX);

        // Loads the scene after this one in build order.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void Quit()
    {
        Debug.Log("Quit");

        SFXManager.GetComponent<SoundManager>().PlaySFX(SelectSFX);

        Application.Quit();
    }

    public void clickSound()
    {
        SFXManager.GetComponent<SoundManager>().PlaySFX(SelectSFX);
    }
}
