/*
 * Runs a dialogue made of this object's children, showing one child at a time and advancing when
 * its DialogueLine reports finished. While it runs, the protagonist's Walking and SwordAttack are
 * blocked, and X skips to the end. Either way it unblocks them, can complete a quest objective,
 * and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DialogueSystem
{
    public class DialogueHolder : MonoBehaviour
    {
        private GameObject Protagonist;

        public bool questObjective;

        void Awake()
        {
            var player = GameObject.Find("Player");
            // Expects a scene object named Player with a child named Protagonist, and throws here
            // if either is missing.
            Protagonist = player.transform.Find("Protagonist").gameObject;
            Protagonist.GetComponent<Walking>().dialogue_block = true;
            Protagonist.GetComponent<SwordAttack>().dialogue_block = true;
            StartCoroutine(DialogueSequence());
        }

        void Update()
        {
            if(Input.GetKeyDown(KeyCode.X))
            {
                StopCoroutine(DialogueSequence());
                UpdateQuest();
                Destroy(gameObject);
            }
        }

        IEnumerator DialogueSequence()
        {
            for(int i=0; i<transform.childCount; i++)
            {
                Deactivate();
                transform.GetChild(i).gameObject.SetActive(true);
                // Polls every frame, and the loop variable stays fixed while waiting, so the
                // lambda checks the child just shown.
                yield return new WaitUntil(() => transform.GetChild(i).GetComponent<DialogueLine>().finished);
            }

            UpdateQuest();
            Destroy(gameObject);
        }

        private void UpdateQuest()
        {
            Protagonist.GetComponent<Walking>().dialogue_block = false;
            Protagonist.GetComponent<SwordAttack>().dialogue_block = false;
            // Deactivating the object also stops its running coroutines, so the sequence cannot
            // continue after a skip.
            gameObject.SetActive(false);
            if(questObjective)
                GameObject.Find("Player").GetComponent<QuestHolder>().finishedObjective();  
        }

        private void Deactivate()
        {
            for(int i=0; i<transform.childCount; i++)
                transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
