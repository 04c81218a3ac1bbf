/*
 * Holds one active quest at a time. finishedObjective advances it; when the count reaches the
 * quest's total, it rewards the Protagonist child, archives the quest and empties the slot.
 * Otherwise it shows the next objective as a text element under the UI object.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Object = System.Object;

class QuestHolder : MonoBehaviour
{
    public Quest activeQuest;
    public GameObject UI;
    public GameObject newObjectivePrefab;
    GameObject Objective;
    
    private List<Quest> finishedQuests = new List<Quest>();
    
    public void finishedObjective()
    {
        activeQuest.achievedMilestone();
        // With FirstQuest's five milestones, the fifth call finishes the quest and shows no new
        // objective.
        if (activeQuest.achievedMilestones == activeQuest.Milestones)
        {
            var Protagonist = transform.Find("Protagonist").gameObject;
            activeQuest.finishQuest(Protagonist);
            finishedQuests.Add(activeQuest);
            activeQuest = null;
        }
        else
        {
            spawnObjective();
        }
    }

    public void addQuest(Quest newQuest)
    {
       
        // A second quest is refused while one is active; it is logged and dropped.
        if (activeQuest == null)
        {
            activeQuest = newQuest;
            spawnObjective();
        }
        else
        {
            Debug.Log("already has a quest");
        }
    }
    
    
    void spawnObjective()
    {
        // Only one objective text exists at a time, so the previous one is destroyed first.
        if(Objective){
            Destroy(Objective);
        }
        Objective = Instantiate(newObjectivePrefab);
        Objective.GetComponent<TextMeshProUGUI>().text = "New Objective: " + activeQuest.getObjective();
        RectTransform rt = Objective.GetComponent<RectTransform>();
        RectTransform ut = UI.GetComponent<RectTransform>();
        // Passing false keeps the prefab's local layout relative to the UI parent instead of its
        // world position.
        rt.SetParent(ut, false);
    }
}
