/*
 * Base quest with a name and milestone counters. Its virtual hooks do nothing here; QuestHolder
 * calls them, and FirstQuest overrides them.
 */
using UnityEngine;

public class Quest
{
    public string questName = "";
    public int achievedMilestones;
    public int Milestones;

    public virtual string getObjective()
    {
        return "";
    }

    public virtual void achievedMilestone()
    {

    }

    public virtual void finishQuest(GameObject protagonist)
    {

    }
}
