/*
 * At start, configures the sibling ExplosionBuffReduceSpeedNearby as a 100 percent buff lasting
 * the saved FreezeSkillTimer value.
 */
using UnityEngine;

public class FreezeSkillAttack : MonoBehaviour
{
    public float timer;

    void Start()
    {
        GetComponent<ExplosionBuffReduceSpeedNearby>().percentageBuff = 100;
        timer = PlayerPrefs.GetFloat("FreezeSkillTimer");
        GetComponent<ExplosionBuffReduceSpeedNearby>().buffCount = timer;
    }
}
