/*
 * Drives the dialogue NPC. Each E press in range adds a dialogue prefab under the dialogue canvas;
 * after ten talks without the key it shows the mad dialogue, and talking with the key shows the
 * key dialogue. Once a watched line of either special dialogue becomes active and the canvas is
 * back to one child, the fight flag drives the animator. When the fight state ends, the NPC is
 * replaced by the boss prefab. Progress is loaded through SaveSystem in Awake and saved in
 * OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class John_NPC_behavior : MonoBehaviour
{
    [Header("Transformation Prefab")]

    public GameObject bossPrefab;

    [Header("Animation Parameter")]
    public bool gotKey;
    public bool gotMad;

    public bool fightStarts;
    public Animator anim;
    

    [Header("Dialogue Parameter")] 
    
    [SerializeField] private GameObject[] dialogue;
    [SerializeField] private GameObject madDialogue;
    [SerializeField] private GameObject keyDialogue;

    public GameObject DialogueUI;
    public int dialogueProgression;
    public int amountOfTalkes;
    private int amountToGoMad;

    private bool playerInRange;
    private GameObject MadTalk;
    private GameObject KeyTalk;

    private bool goodEnding;
    private bool badEnding;

    private GameObject Protagonist; 

    
    
    private void Awake()
    {
        // The defaults are set before loading, so saved values overwrite them when a save exists.
        amountToGoMad = 10;
        dialogueProgression = 0;
        amountOfTalkes = 0;

        DialogueUI = GameObject.Find("Dialogue UI Canvas");

        MadTalk = null;
        KeyTalk = null;

        LoadJohnProgression();
    }

    private void Update()
    {
        //switch to Boss NPC
        if(anim.GetCurrentAnimatorStateInfo(0).IsName("fight"))
        {
            // normalizedTime reaches 1 after one full play of the fight clip, so the boss spawns
            // at the end of the animation. The return skips the rest of the frame after Destroy.
            if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
            {
                Instantiate(bossPrefab, transform.position, transform.rotation);
                Destroy(gameObject);
                return;
            }
        }
        
        if (gotKey || gotMad)
        {
            anim.SetBool("isTransforming", true);
        }

        if(fightStarts)
        {
            anim.SetBool("fightBegins", true);
        }

        // Either the watched key line is active, or KeyDialogue ran and that line has since been
        // destroyed, which Unity's null comparison reports as null.
        if ((KeyTalk != null && KeyTalk.activeSelf) || (goodEnding && KeyTalk == null))
        {
            gotKey = true;
        }


        if ((MadTalk != null && MadTalk.activeSelf) || (badEnding && MadTalk == null))
        {
            gotMad = true;
        }

        if (gotMad || gotKey)
        {
            // A child count of 1 is taken to mean that no dialogue is open, so the fight starts
            // only once the triggering dialogue has closed.
            if (DialogueUI.transform.childCount == 1 && !fightStarts)
            {
                fightStarts = true;
            }
        }
        
        // Talking needs the player in range, no open dialogue and the NPC not yet mad.
        if (playerInRange && DialogueUI.transform.childCount == 1 && Input.GetKeyDown(KeyCode.E) && !gotMad)
        {
            // amountOfTalkes rises only on normal lines. After ten of them it equals 10, so the
            // eleventh press without the key opens the mad dialogue instead.
            if (amountOfTalkes == amountToGoMad)
            {
                if (!PlayerGotKey())
                {
                    MadDialogue();
                    return;
                }
            }
            NormalDialogue();
        }


    }

    private bool PlayerGotKey()
    {
        // The result is true only at exactly milestone 2, the step in FirstQuest where the key has
        // been found and must be brought back.
        if (GameObject.Find("Player").GetComponent<QuestHolder>().activeQuest.achievedMilestones == 2)
        {
            return true;
        }

        return false;
    }
    
    
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name == "Protagonist")
        {
            playerInRange = true;
        }
    }
    
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.name == "Protagonist")
        {
            playerInRange = false;
        }
    }
    

    private void NormalDialogue()
    {
        if (PlayerGotKey())
        {
            KeyDialogue();
        }
        else
        {
            GameObject DialogueLine = Instantiate(dialogue[dialogueProgression]);
            DialogueLine.transform.SetParent(DialogueUI.transform, false);

            // The index stops at the last entry, so further talks repeat the final line prefab
            // while amountOfTalkes keeps counting.
            if (dialogueProgression < dialogue.Length - 1)
            {
                dialogueProgression += 1;
            }
            amountOfTalkes += 1;
        }
    }
    
    private void KeyDialogue()
    {
        GameObject DialogueLine = Instantiate(keyDialogue);
        DialogueLine.transform.SetParent(DialogueUI.transform, false);
        // Update watches this named child line; once it becomes active, the key outcome is set.
        KeyTalk = DialogueLine.transform.Find("DialogueLine9").gameObject;
        goodEnding = true;
    }

    private void MadDialogue()
    {   
        GameObject MadDialogueLine = Instantiate(madDialogue);
        MadDialogueLine.transform.SetParent(DialogueUI.transform, false);
        // Update watches this named line the same way to set gotMad.
        MadTalk = MadDialogueLine.transform.Find("DialogueLine7").gameObject;
        badEnding = true;
    }
    
    public void SaveJohnProgression()
    {
        SaveSystem.SaveJohn(this);
    }
    
    public void LoadJohnProgression()
    {
        // A null result means no save exists, which leaves the Awake defaults in place.
        John_NPC_data data = SaveSystem.LoadJohn();

        if (data == null)
        {
            return;
        }

        amountOfTalkes = data.timesTalked;
        gotKey = data.key;
        gotMad = data.mad;
        fightStarts = data.fightStarted;
        dialogueProgression = data.dialogueProgression;
    }

    /// <summary>
    /// The save also runs when the NPC is swapped for the boss or the scene unloads, so the saved
    /// flags set the animator again after a reload.
    /// </summary>
    void OnDestroy()
    {
        SaveJohnProgression();    
    }
    
}
