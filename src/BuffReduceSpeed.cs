/*
 * Slow marker that attaches to the first enemy it touches, 0.75 above it, and expires after
 * buffCount seconds. With freezingSkill set, it also turns on that enemy's EnemyController.freeze
 * on contact and on every attached frame, and turns it off when the timer ends.
 */
using UnityEngine;

public class BuffReduceSpeed : MonoBehaviour
{
    public bool freezingSkill;
    [HideInInspector]
    public float buffCount;
    [HideInInspector]
    public float percentageBuff;
    GameObject enemy;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (enemy != null)
        {
            if (freezingSkill)
            {
                transform.position = new Vector2(enemy.transform.position.x, enemy.transform.position.y + 0.75f);

                // Setting the flag on every frame keeps the enemy frozen even if something clears
                // it while the marker is attached.
                enemy.GetComponent<EnemyController>().freeze = true;
            }
            else
            {
                transform.position = new Vector2(enemy.transform.position.x, enemy.transform.position.y + 0.75f);
            }


            buffCount -= 1 * Time.deltaTime;
            if (buffCount < 0)
            {
                Destroy(gameObject);

                // Destroy only takes effect at the end of the frame, so the enemy can still be
                // unfrozen after the call.
                if(freezingSkill)
                {
                    enemy.GetComponent<EnemyController>().freeze = false;
                }
            }
        }
        else
        {
            buffCount -= 1 * Time.deltaTime;
            if (buffCount < 0)
            {
                // In this branch the enemy is gone or was never hit, so no freeze flag is cleared.
                Destroy(gameObject);

                if (freezingSkill && enemy != null)
                {
                    enemy.GetComponent<EnemyController>().freeze = false;
                }
            }
        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            enemy = other.gameObject;

            GetComponent<Collider2D>().enabled = false;

            if(freezingSkill)
            {
                other.GetComponent<EnemyController>().freeze = true;
            }
        }
    }
}
