/*
 * Marker that sticks to the first enemy it touches, sitting 0.25 above it, and removes itself once
 * buffCount seconds have run out.
 */
using UnityEngine;

public class BuffDemage : MonoBehaviour
{
    [HideInInspector]
    public float atkBeam;
    [HideInInspector]
    public float buffCount;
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
            transform.position = new Vector2(enemy.transform.position.x, enemy.transform.position.y + 0.25f);

            // The countdown runs in both branches, so the marker also expires if it never reaches
            // an enemy or its enemy is destroyed.
            buffCount -= 1 * Time.deltaTime;
            if (buffCount < 0)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            buffCount -= 1 * Time.deltaTime;
            if (buffCount < 0)
            {
                Destroy(gameObject);
            }
        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            enemy = other.gameObject;

            // Disabling the collider locks the marker to this first enemy.
            GetComponent<Collider2D>().enabled = false;
        }
    }
}
