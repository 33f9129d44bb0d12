/*
 * Defense-down marker that follows the first enemy it touches at 0.9 above it and removes itself
 * when buffCount, counted in seconds, drops below zero.
 */
using UnityEngine;

public class BuffReduceDefense : MonoBehaviour
{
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
            transform.position = new Vector2(enemy.transform.position.x, enemy.transform.position.y + 0.9f);

            buffCount -= 1 * Time.deltaTime;
            if (buffCount < 0)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            // With no enemy, or once the enemy is destroyed, the marker stays where it is but
            // still expires on time.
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

            GetComponent<Collider2D>().enabled = false;
        }
    }
}
