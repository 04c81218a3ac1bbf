/*
 * Types a string into a UI Text one character at a time, playing a sound for each character, then
 * waits for the E key and raises the finished flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DialogueSystem
{
    public class DialogueBaseClass : MonoBehaviour
    {
        public bool finished { get; private set; }

        protected IEnumerator WriteText(string input, Text textHolder, Color textColor, Font textFont, float delay, AudioClip audio)
        {
            textHolder.color = textColor;
            textHolder.font = textFont;

            for(int i=0; i<input.Length; i++)
            {
                // Appends to whatever text the holder already shows, because nothing clears it
                // first.
                textHolder.text += input[i];
                SoundManager.instance.PlaySFX(audio);
                yield return new WaitForSeconds(delay);
            }

            yield return new WaitUntil(() => Input.GetKeyDown(KeyCode.E));
            finished = true;
        }

    }
}
