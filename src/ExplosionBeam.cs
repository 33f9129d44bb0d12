/*
 * A short-lived effect that latches onto the first object tagged Enemy it touches and follows that
 * object's position each frame. Whether or not it hits anything, it destroys itself once
 * destroyDellay seconds have passed.
 */
using UnityEngine;

public class ExplosionBeam : MonoBehaviour
{
    GameObject enemy;
    public float destroyDellay;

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
            // Disabling the collider keeps the effect on the first enemy only.
            GetComponent<Collider2D>().enabled = false;
        }
    }
}
