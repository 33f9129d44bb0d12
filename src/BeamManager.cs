/*
 * Player beam or skill projectile that scales its attack once at start. When it touches an enemy,
 * it schedules its own removal according to its tag and spawns an explosion that receives the buff
 * duration and percentage. The beam applies no damage itself here; it only passes numbers on to
 * the ExplosionBuff components found on the spawned prefab.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class BeamManager : MonoBehaviour
{
    [HideInInspector]
    public float atkBeam;
    [HideInInspector]
    public float timer;
    [HideInInspector]
    public float percentageBuff;
    [HideInInspector]
    public float percentageIncreaseDemage;
    public bool dontDestroy;
    public float destroyDelay;
    public GameObject ExplosionBeam;

    void Start()
    {
        // atkBeam is replaced by that percentage of itself, e.g. 40 at 150 becomes 60; it must be
        // assigned before Start runs to be scaled, and 0 or less leaves it untouched.
        if (percentageIncreaseDemage > 0)
        {
            atkBeam = (atkBeam * percentageIncreaseDemage) / 100;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            if (tag == "LightningSkill")
            {
                // Turning the collider off at once stops repeat hits during the removal delay;
                // lightning lingers 3 seconds and meteor 1 second.
                GetComponent<Collider2D>().enabled = false;
                Destroy(gameObject, 0.5f + 0.5f + 2);
            }
            else if (tag == "MeteorSkill")
            {
                GetComponent<Collider2D>().enabled = false;
                Destroy(gameObject, 0.5f + 0.5f);
            }
            else if (!dontDestroy)
            {
                // Other beams vanish after destroyDelay; with dontDestroy set the collider stays
                // on, so each further enemy touched spawns another explosion.
                GetComponent<Collider2D>().enabled = false;
                Destroy(gameObject, destroyDelay);
            }

            if (ExplosionBeam != null)
            {
                GameObject Explosion = Instantiate(ExplosionBeam, other.gameObject.transform.position, Quaternion.identity);

                if (Explosion.GetComponent<ExplosionBuffDemage>())
                {
                    // The damage explosion gets percentageBuff percent of the already scaled
                    // attack, e.g. 60 at 20 gives 12.
                    Explosion.GetComponent<ExplosionBuffDemage>().atkBeam = (atkBeam * percentageBuff) / 100;
                    Explosion.GetComponent<ExplosionBuffDemage>().buffCount = timer;
                }

                if (Explosion.GetComponent<ExplosionBuffReduceDefense>())
                {
                    Explosion.GetComponent<ExplosionBuffReduceDefense>().buffCount = timer;
                    Explosion.GetComponent<ExplosionBuffReduceDefense>().percentageBuff = percentageBuff;
                }

                if (Explosion.GetComponent<ExplosionBuffReduceSpeed>())
                {
                    Explosion.GetComponent<ExplosionBuffReduceSpeed>().buffCount = timer;
                    Explosion.GetComponent<ExplosionBuffReduceSpeed>().percentageBuff = percentageBuff;
                }
            }
        }
    }
}
