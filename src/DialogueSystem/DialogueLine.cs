using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DialogueSystem
{
    public class DialogueLine : DialogueBaseClass
    {
        private Text textHolder;

        [Header("Text Options")]
        [SerializeField] private string input;
        [SerializeField] private Color textColor;
        [SerializeField] private Font textFont;

        [Header("Time parameters")]
        [SerializeField] private float delay;

        [Header("Sound")]
        [SerializeField] private AudioClip sound;

        /// <summary>
        /// Writes into the UI Text on this line's own object.
        /// </summary>
        void Awake()
        {
            textHolder = GetComponent<Text>();
        }

        void Start()
        {
            StartCoroutine(WriteText(input, textHolder, textColor, textFont, delay, sound));
        }
    }
}
