/*
 * Drives a rock-breaking enemy. Each frame it picks a Spine animation from its state flags, copies
 * hp from EnemyController, and then handles death, freeze and fighting an obstacle. When its
 * trigger touches an object tagged Obstacle, it stops the path finder and fires beams on a
 * countdown until that obstacle's SpriteRenderer and Collider2D are both disabled, then walks
 * again. A freeze moves the fighting flag into fightingTemp and restores it once the freeze ends.
 * AttackDelay plays the hit animation, spawns a beam after 0.2 seconds and returns to idle 0.3
 * seconds later, stopping early if the enemy died meanwhile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class EnemyRockBreaker : MonoBehaviour
{
    public SkeletonAnimation SpineCharacter;
    public bool hit;
    public bool idle;
    public bool walk;
    public bool dead;
    public bool freezing;
    GameObject ObstacleTemp;
    public bool fighting;
    public bool fightingTemp;
    public Transform shootingPos;
    public Rigidbody2D BeamRockBreaker;
    public float attackEnemy;
    public float hitCount;
    public float startHitCount = 1;
    public float hp;
    public float deadDelay;

    void Update()
    {
        //spine
        if (hit)
        {
            SpineCharacter.loop = false;
            SpineCharacter.AnimationName = "Hit";
        }
        else if (walk)
        {
            SpineCharacter.loop = true;
            SpineCharacter.AnimationName = "Walk";
        }
        else if (idle)
        {
            SpineCharacter.loop = true;
            SpineCharacter.AnimationName = "Idle";
        }
        else if (dead)
        {
            SpineCharacter.loop = false;
            SpineCharacter.AnimationName = "Dead";
        }
        else if (freezing)
        {
			
        }

        hp = GetComponent<EnemyController>().hp;

        //mati
		if (hp <= 0)
            {
                walk = false;
                idle = false;
                hit = false;
                fighting = false;
                fightingTemp = false;
                dead = true;

                GetComponent<PathFinderEnemyRockBreaker>().stopMove = true;
                // deadDelay counts down in seconds, so a value of 1.5 removes the object about 1.5
                // seconds after hp first reaches 0.
                deadDelay -= 1 * Time.deltaTime;
                if (deadDelay <= 0)
                {
                    Destroy(this.gameObject);
                }
            }
        //freeze / slow
        if (GetComponent<EnemyController>().freeze || (GetComponent<EnemyController>().buffReduseSpeed && GetComponent<EnemyController>().speed == 0))
        {
            // Being frozen or slowed to zero speed moves fighting into fightingTemp only once,
            // which stops the attack countdown and keeps it ready to resume.
            if (fighting)
            {
                walk = false;
                if (!fightingTemp)
                {
                    fightingTemp = fighting;
                    fighting = false;
                }
                freezing = true;

            }

            SpineCharacter.transform.GetComponent<SkeletonAnimation>().enabled = false;
        }
		//end freeze
        else if(!GetComponent<EnemyController>().freeze && fightingTemp)
        {
            // This runs only on the first frame after a freeze ends with a stashed fight; the
            // animation stays disabled until the else branch turns it on next frame.
            fighting = fightingTemp;
            fightingTemp = false;
        }

        else
        {
			SpineCharacter.transform.GetComponent<SkeletonAnimation>().enabled = true;
        }

        //fighting obstacle
        if (fighting && !GetComponent<EnemyController>().freeze)
        {
            walk = false;

            // With startHitCount at 1, this fires roughly one beam per second while fighting.
            hitCount -= 1 * Time.deltaTime;
            if (hitCount <= 0)
            {
                StartCoroutine(AttackDelay());
                hitCount = startHitCount;
            }

            // The obstacle counts as broken only when both its renderer and its collider are
            // disabled.
            if (!ObstacleTemp.GetComponent<SpriteRenderer>().enabled && !ObstacleTemp.GetComponent<Collider2D>().enabled)
            {
                GetComponent<PathFinderEnemyRockBreaker>().stopMove = false;
                fighting = false;
            }
        }
        else if (!fighting && !GetComponent<EnemyController>().freeze && hp > 0)
        {
            walk = true;
            hit = false;
            idle = false;
        }
    }

    IEnumerator AttackDelay()
    {
        hit = true;
        idle = false;
        yield return new WaitForSeconds(0.2f);
        if (dead) yield break;
        Rigidbody2D beam = Instantiate(BeamRockBreaker, shootingPos.position, shootingPos.rotation);
        // Each beam carries this enemy's attackEnemy value.
        beam.GetComponent<BeamEnemy>().attackEnemy = attackEnemy;
        yield return new WaitForSeconds(0.3f);
        if (dead) yield break;
        hit = false;
        idle = true;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Obstacle")
        {
            fighting = true;
            idle = true;
            ObstacleTemp = other.gameObject;
            // Resetting the countdown makes the first shot come startHitCount seconds after
            // contact.
            hitCount = startHitCount;

            GetComponent<PathFinderEnemyRockBreaker>().stopMove = true;
        }
    }
}
