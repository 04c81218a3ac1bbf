/*
 * Shows experience on a UI slider, whose maximum is the amount needed and whose value is the
 * current amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class Experiencebar : MonoBehaviour {
    public Slider slider;


    public void SetEXP_needed(int experience)
    {
        slider.maxValue = experience;
        slider.value = 0;
    }


    public void SetEXP(int experience)
    {
        slider.value = experience;
    }
}
