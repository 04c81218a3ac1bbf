/*
 * Serializable snapshot of the NPC's progress, copied field by field from the behaviour so that
 * SaveSystem can store it and LoadJohnProgression can restore it.
 */
using UnityEngine;

[System.Serializable]


public class John_NPC_data
{
    public int dialogueProgression;
    public int timesTalked;
    public bool mad;
    public bool key;
    public bool fightStarted;


    public John_NPC_data(John_NPC_behavior John_NPC)
    {
        mad = John_NPC.gotMad; 
        key = John_NPC.gotKey;
        fightStarted = John_NPC.fightStarts;
        dialogueProgression = John_NPC.dialogueProgression;
        timesTalked = John_NPC.amountOfTalkes;
    }
}
