/*
 * Spawns the BuffReduceSpeed prefab on the first object tagged Enemy it touches and stays where it
 * was spawned. The prefab may carry a BuffReduceSpeed or a BuffFreeze component. It destroys
 * itself after destroyDellay seconds.
 */
using UnityEngine;

public class ExplosionBuffReduceSpeedNearby : MonoBehaviour
{
    GameObject enemy;
    public float destroyDellay;
    public GameObject BuffReduceSpeed;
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
            GetComponent<Collider2D>().enabled = false;

            GameObject dmgbuff = Instantiate(BuffReduceSpeed, other.transform.position, Quaternion.identity);
            // Each component found on the spawned prefab gets buffCount and percentageBuff. A
            // prefab with neither component receives no values.
            if (dmgbuff.GetComponent<BuffReduceSpeed>() != null)
            {
				dmgbuff.GetComponent<BuffReduceSpeed>().buffCount = buffCount;
            	dmgbuff.GetComponent<BuffReduceSpeed>().percentageBuff = percentageBuff;
            	GetComponent<Collider2D>().enabled = false;
			}
			if (dmgbuff.GetComponent<BuffFreeze>() != null)
            {
				dmgbuff.GetComponent<BuffFreeze>().buffCount = buffCount;
            	dmgbuff.GetComponent<BuffFreeze>().percentageBuff = percentageBuff;
            	GetComponent<Collider2D>().enabled = false;
			}
        }
    }
}
