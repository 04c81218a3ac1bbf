/*
 * Tracks level and experience, turning surplus experience into as many level-ups as it covers.
 */
using UnityEngine;

public class Manage_Experience : MonoBehaviour {

    public int level;
    public int experience;
    public int exp_needed;
    public int skill_points; // variable for skilltree

    public Experiencebar exp_bar;

    public GameObject levelUpEffectPrefab;
    public GameObject Protagonist;

	// Use this for initialization
	void Start ()
    {
        exp_bar.SetEXP_needed(exp_needed);

    }
	

    public void GiveExperience(int exp)
    {
        experience += exp;
        Debug.Log("Player gets " + exp + "EXP");

        // Carries the remainder: with exp_needed 100 and 90 held, gaining 30 gives 120, and one
        // level-up leaves 20. exp_needed must stay positive for this loop to end.
        while (experience >= exp_needed)
        {
            experience -= exp_needed;
            Level_UP();
        }

        exp_bar.SetEXP(experience);
    }

    public void Level_UP()
    {
        level +=  1;
        skill_points += 1;
        // Equals 4 × (level + 4)², so after reaching level 1 the next level needs 100, and after
        // level 2 it needs 144.
        exp_needed = (4 * ((level + 4) * (level + 4) * (level + 4))) / (level + 4);
        exp_bar.SetEXP_needed(exp_needed);

        Protagonist.GetComponent<SwordAttack>().damage += 5;
        Protagonist.GetComponent<Manage_Health>().IncreaseMaxHealth(20);

        Instantiate(levelUpEffectPrefab, transform.position, transform.rotation);
    }
}
