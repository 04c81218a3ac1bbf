/*
 * When this box breaks during one quest stage, raises the first drop item's chance on every key
 * box if no Key(Clone) exists; otherwise it zeroes that chance and disables spawning on all of
 * them.
 */
using UnityEngine;

public class SpawnKey : MonoBehaviour {

	public bool canSpawn = true;

	bool changed = false;

	void Start()
	{
		var player = GameObject.Find("Player");
		var quest_holder = player.GetComponent<QuestHolder>();

		// A null activeQuest makes the first test true, so the second test, which would
		// dereference it, is skipped.
		if(quest_holder.activeQuest?.questName != "Lost in the Dungeon" 
			|| quest_holder.activeQuest.achievedMilestones != 1)
				canSpawn = false;	 
	}

	void Update()
	{
		if(!canSpawn)
			return;
		
		if(changed)
			return;

		bool destroyed = GetComponent<BoxDestruction>().destroyed;
		if(destroyed)
		{
			adjustSpawnChance();
			changed = true;
		}
	}

	void adjustSpawnChance()
	{
		if(GameObject.Find("Key(Clone)") == null && canSpawn)
		{
			var keyBoxes = GameObject.FindGameObjectsWithTag("KeyBoxes");

			foreach(var item in keyBoxes)
			{
				var boxDestr = item.GetComponent<BoxDestruction>();
				// Adds 6.25 per broken box, including this one.
				boxDestr.items[0].chance += (25f / 4f);
			}
		}
		else
		{
			var keyBoxes = GameObject.FindGameObjectsWithTag("KeyBoxes");

			foreach(var item in keyBoxes)
			{
				var boxDestr = item.GetComponent<BoxDestruction>();
				boxDestr.GetComponent<SpawnKey>().canSpawn = false;
				boxDestr.items[0].chance = 0f;
			}
		}
	}
}
