/*
 * When its trigger first touches an object tagged Enemy, it spawns a BuffReduceSpeed prefab at
 * that enemy and passes on buffCount and percentageBuff. It follows the enemy unless notMove is
 * set. It destroys itself once destroyDellay seconds have passed.
 */
using UnityEngine;

public class ExplosionBuffReduceSpeed : MonoBehaviour
{
    GameObject enemy;
    public float destroyDellay;
    public GameObject BuffReduceSpeed;
    public float buffCount;
    public float percentageBuff;
    public bool notMove;

    void Update()
    {
        if (enemy != null)
        {
            if (!notMove)
            {
                transform.position = new Vector2(enemy.transform.position.x, enemy.transform.position.y);
            }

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
            // Disabling the collider restricts the slow to the first enemy touched.
            GetComponent<Collider2D>().enabled = false;

            GameObject dmgbuff = Instantiate(BuffReduceSpeed, other.transform.position, Quaternion.identity);
            dmgbuff.GetComponent<BuffReduceSpeed>().buffCount = buffCount;
            dmgbuff.GetComponent<BuffReduceSpeed>().percentageBuff = percentageBuff;
            GetComponent<Collider2D>().enabled = false;
        }
    }
}
