/*
 * When its trigger first touches an object tagged Enemy, it spawns a BuffReduceDefense prefab
 * there and passes on buffCount and percentageBuff. It then follows that enemy's position. It
 * destroys itself once destroyDellay seconds have elapsed, whether it hit or not.
 */
using UnityEngine;

public class ExplosionBuffReduceDefense : MonoBehaviour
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
            transform.position = new Vector2(enemy.transform.position.x, enemy.transform.position.y);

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
            // Turning off the collider limits this explosion to one buffed enemy.
            GetComponent<Collider2D>().enabled = false;

            GameObject dmgbuff = Instantiate(BuffReduceDefense, other.transform.position, Quaternion.identity);
            dmgbuff.GetComponent<BuffReduceDefense>().buffCount = buffCount;
            dmgbuff.GetComponent<BuffReduceDefense>().percentageBuff = percentageBuff;
            GetComponent<Collider2D>().enabled = false;
        }
    }
}
