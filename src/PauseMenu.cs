/*
 * Escape toggles a pause screen that stops game time with Time.timeScale. Before showing, it fills
 * in the protagonist's level, experience, health, damage and money and the active quest. Button
 * handlers switch between the default, settings and controls panels, each playing a select sound
 * through the SFX manager found in Start. The static paused flag is reset whenever time resumes,
 * including on return to the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class PauseMenu : MonoBehaviour
{
    public AudioClip SelectSFX;

    [Header("subMenus")]
    public GameObject pauseMenu;
    public GameObject defaultVersion;
    public GameObject settings;
    public GameObject controls;

    [Header("Stats")]
    [SerializeField] private GameObject Level;
    [SerializeField] private GameObject Experience;
    [SerializeField] private GameObject Life;
    [SerializeField] private GameObject Damage;
    [SerializeField] private GameObject Money;

    [Header("Quest")]
    [SerializeField] private GameObject QuestTitle;
    [SerializeField] private GameObject QuestObjective;

    private GameObject protagonist;

    private GameObject SFXManager;

    /// <summary>
    /// Static, so it outlives this object and scene loads; any code can read it without a
    /// reference.
    /// </summary>
    public static bool paused = false;

    private void Start() 
    {
        GameObject player = GameObject.Find("Player");
        protagonist = player.transform.Find("Protagonist").gameObject;
        SFXManager = GameObject.Find("SFXManager");
    }

    private void Update() 
    {
        // Update still runs when timeScale is 0, so Escape can still resume the game.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(paused==true)
            {
                Resume();
            }
            else
            {
                Pause();
            }
        }
    }

    /// <summary>
    /// Called only when pausing, so the text shows values from that moment and does not change
    /// while the menu stays open.
    /// </summary>
    private void SetCharacterStats()
    {
        Level.GetComponent<TextMeshProUGUI>().text = "Level: " + protagonist.GetComponent<Manage_Experience>().level;
        Experience.GetComponent<TextMeshProUGUI>().text = "Experience: " + protagonist.GetComponent<Manage_Experience>().experience + " / " + protagonist.GetComponent<Manage_Experience>().exp_needed;
        Life.GetComponent<TextMeshProUGUI>().text = "Life: " + protagonist.GetComponent<Manage_Health>().CurrentHealth+" / "+ protagonist.GetComponent<Manage_Health>().MaxHealth;
        Damage.GetComponent<TextMeshProUGUI>().text = "Damage: " + protagonist.GetComponent<SwordAttack>().damage;
        Money.GetComponent<TextMeshProUGUI>().text = "Money: " + protagonist.GetComponent<Purse>().getCoin();
    }

    private void SetQuest()
    {
        GameObject player = GameObject.Find("Player");
        QuestHolder questHolder = player.GetComponent<QuestHolder>();

        // With no active quest, the null-conditional yields null, and string concatenation then
        // leaves only the heading.
        QuestTitle.GetComponent<TextMeshProUGUI>().text = "Current Quest:\n" + questHolder.activeQuest?.questName;
        QuestObjective.GetComponent<TextMeshProUGUI>().text = "Current Objecttive:\n" + questHolder.activeQuest?.getObjective();
    }

    /// <summary>
    /// Hides every panel, because Pause turns on only the main and default panels and an open
    /// settings or controls panel would show again.
    /// </summary>
    public void Resume()
    {
        Time.timeScale = 1f;
        paused = false;

        pauseMenu.SetActive(false);
        defaultVersion.SetActive(false);
        settings.SetActive(false);
        controls.SetActive(false);

        SFXManager.GetComponent<SoundManager>().PlaySound(SelectSFX);
    }

    public void switchToSettings()
    {
        defaultVersion.SetActive(false);
        settings.SetActive(true);
        controls.SetActive(false);

        SFXManager.GetComponent<SoundManager>().PlaySound(SelectSFX);
    }

    public void switchToControls()
    {
        defaultVersion.SetActive(false);
        settings.SetActive(false);
        controls.SetActive(true);

        SFXManager.GetComponent<SoundManager>().PlaySound(SelectSFX);
    }

    public void switchToDefault()
    {
        defaultVersion.SetActive(true);
        settings.SetActive(false);
        controls.SetActive(false);

        SFXManager.GetComponent<SoundManager>().PlaySound(SelectSFX);
    }

    /// <summary>
    /// Time scale and the static flag are restored before loading because both carry across scenes.
    /// The sound still plays because LoadScene finishes on a later frame and the SFX manager is
    /// kept across loads.
    /// </summary>
    public void BackToMenu()
    {
        GameObject player = GameObject.Find("Player");

        Destroy(player);
        Destroy(this.gameObject);

        Time.timeScale = 1f;
        paused = false;
        SceneManager.LoadScene(0);

        SFXManager.GetComponent<SoundManager>().PlaySound(SelectSFX);
    }

    private void Pause()
    {
        paused = true;
        // Zero time scale stops deltaTime-driven timers and physics, which freezes cooldowns and
        // projectiles.
        Time.timeScale = 0f;

        pauseMenu.SetActive(true);
        defaultVersion.SetActive(true);

        SetCharacterStats();

        SetQuest();
    }
}
