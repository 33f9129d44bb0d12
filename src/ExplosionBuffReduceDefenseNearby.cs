/*
 * Spawns a BuffReduceDefense prefab, carrying buffCount and percentageBuff, on the first object
 * tagged Enemy it touches, and stays where it was spawned. It destroys itself after destroyDellay
 * seconds.
 */
using UnityEngine;

public class ExplosionBuffReduceDefenseNearby : MonoBehaviour
{
    GameObject enemy;
    public float destroyDellay;
    public GameObject BuffReduceDefense;
    public float buffCount;
    public float percentageBuff;

    void Update()
    {
        if (enemy != null)
        {
            destroyDellay -= 1 * Time.deltaTime;
            if (destroyDellay < 0)
            {
                Destroy(this.gameObject);
            }
        }
        else
        {
            destroyDellay -= 1 * Time.deltaTime;
            if (destroyDellay < 0)
            {
                Destroy(this.gameObject);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            enemy = other.gameObject;
            // The collider is disabled so later enemies passing through get no buff.
            GetComponent<Collider2D>().enabled = false;

            GameObject dmgbuff = Instantiate(BuffReduceDefense, other.transform.position, Quaternion.identity);
            dmgbuff.GetComponent<BuffReduceDefense>().buffCount = buffCount;
            dmgbuff.GetComponent<BuffReduceDefense>().percentageBuff = percentageBuff;
            GetComponent<Collider2D>().enabled = false;
        }
    }
}
