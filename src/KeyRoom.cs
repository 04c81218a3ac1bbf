/*
 * Sets up the key room. If no persistent Player exists, it creates one holding FirstQuest advanced
 * by one milestone. It then links the aim to this camera and always places the protagonist at one
 * entry point.
 */
using UnityEngine;

public class KeyRoom : MonoBehaviour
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
            
            var quest = player.GetComponent<QuestHolder>();
            quest.addQuest(new FirstQuest());
            // Raising the count directly skips achievedMilestone, so the objective that addQuest
            // already showed keeps the milestone-0 text.
            quest.activeQuest.achievedMilestones++;
        }
        
        var Protagonist = player.transform.Find("Protagonist").gameObject;
        Protagonist.transform.Find("Aim").gameObject.GetComponent<TakeAim>().cam = GameObject.Find("Main Camera").GetComponent<Camera>();
        
        Protagonist.transform.position = new Vector3(0, 8.5f, -1);
        PlayerPrefs.SetString("Door", "");
    }
}
