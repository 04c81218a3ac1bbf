/*
 * Defines a five-step quest whose objective text follows the milestone count. It makes every
 * Door-tagged collider solid at the third milestone and awards 150 experience when finished.
 */
using UnityEngine;

public class FirstQuest : Quest
{
    public GameObject newObjective;
    
    public FirstQuest()
    {
        questName = "Lost in the Dungeon";
        achievedMilestones = 0;
        Milestones = 5;
    }

    public override string getObjective()
    {
        switch (achievedMilestones)
        {
            case 0:
                return "Talk to the stranger at the door";
            case 1:
                return "Find the key to escape the Dungeon";
            case 2:
                return "Bring the Key back to John and escape the Dungeon with him";
            case 3:
                return "Kill John to save your own life";
            case 4:
                return "Leave the Dungeon and go on an adventure!";
        }
        // Returned for counts outside 0–4, such as 5 once every milestone is done.
        return "Quest Test Text";
    }

    public override void achievedMilestone()
    {
        achievedMilestones += 1;

        // Non-trigger colliders send no trigger messages, so DoorBehaviour can no longer load
        // another room.
        if (achievedMilestones == 3)
        {
            var doors = GameObject.FindGameObjectsWithTag("Door");
            foreach (var door in doors)
            {
                door.GetComponent<BoxCollider2D>().isTrigger = false;
            }
        }

        Debug.Log("Achieved Quest Objective");
        Debug.Log("Next Objective: " + getObjective());
    }

    public override void finishQuest(GameObject Protagonist)
    {
        Protagonist.GetComponent<Manage_Experience>().experience += 150;
    }
}
