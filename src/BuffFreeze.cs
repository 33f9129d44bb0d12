/*
 * Freeze effect that follows the enemy it touches, 0.1 above it, while counting buffCount down in
 * seconds. It fires its off animation during the last 0.3 seconds and then removes itself.
 */
using UnityEngine;

public class BuffFreeze : MonoBehaviour
{
    [HideInInspector]
    public float buffCount;
    [HideInInspector]
    public float percentageBuff;
    Animator myAnim;
    GameObject enemy;

    // Start is called before the first frame update
    void Start()
    {
        // Update uses this Animator in both branches, so the object needs one.
        myAnim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (enemy != null)
        {
            transform.position = new Vector2(enemy.transform.position.x, enemy.transform.position.y + 0.1f);

            buffCount -= 1 * Time.deltaTime;
            // Below 0.3 the trigger is set again on every frame until removal, e.g. from 0.29 down
            // past 0.
            if (buffCount < 0.3f)
            {
                myAnim.SetTrigger("isFreezeOff");
            }
            if (buffCount < 0)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            buffCount -= 1 * Time.deltaTime;
            if (buffCount < 0.3f)
            {
                myAnim.SetTrigger("isFreezeOff");
            }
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

            // With the collider off, later contacts with other enemies are ignored.
            GetComponent<Collider2D>().enabled = false;
        }
    }
}
