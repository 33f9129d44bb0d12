/*
 * Spawns a BuffDemage prefab, carrying atkBeam and buffCount, on the first object tagged Enemy it
 * touches. Unlike the following variant, it stays where it was spawned. It destroys itself after
 * destroyDellay seconds whether or not it hit anything.
 */
using UnityEngine;

public class ExplosionBuffDemageNearby : MonoBehaviour
{
    GameObject enemy;
    public float destroyDellay;
    public GameObject BuffDemage;
    public float buffCount;
    public float atkBeam;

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
            // The collider is turned off so only one enemy receives the buff.
            GetComponent<Collider2D>().enabled = false;

            GameObject dmgbuff = Instantiate(BuffDemage, other.transform.position, Quaternion.identity);
            dmgbuff.GetComponent<BuffDemage>().atkBeam = atkBeam;
            dmgbuff.GetComponent<BuffDemage>().buffCount = buffCount;
            GetComponent<Collider2D>().enabled = false;
        }
    }
}
