/*
 * When its trigger first touches an object tagged Enemy, it spawns a BuffDemage prefab at that
 * enemy's position and passes on atkBeam and buffCount. Afterwards it follows the enemy unless
 * notMove is set. It destroys itself after destroyDellay seconds either way.
 */
using UnityEngine;

public class ExplosionBuffDemage : MonoBehaviour
{
    GameObject enemy;
    public float destroyDellay;
    public GameObject BuffDemage;
    public float buffCount;
    public float atkBeam;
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
            // Disabling the collider here means each explosion hands out at most one buff.
            GetComponent<Collider2D>().enabled = false;

            GameObject dmgbuff = Instantiate(BuffDemage, other.transform.position, Quaternion.identity);
            dmgbuff.GetComponent<BuffDemage>().atkBeam = atkBeam;
            dmgbuff.GetComponent<BuffDemage>().buffCount = buffCount;
            GetComponent<Collider2D>().enabled = false;
        }
    }
}
