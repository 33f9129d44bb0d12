/*
 * Enemy projectile that, on touching an obstacle, subtracts attackEnemy from that obstacle's
 * ObstacleHpBar, removes itself and leaves an explosion effect for one second.
 */
using UnityEngine;

public class BeamEnemy : MonoBehaviour
{
    [HideInInspector]
    public float attackEnemy;
    public GameObject ExplosionRock;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Obstacle")
        {
            other.GetComponent<ObstacleHpBar>().hpObstacle -= attackEnemy;
            // Unity's Destroy is deferred to the end of the frame, so the explosion below is still
            // spawned at the obstacle.
            Destroy(gameObject);
            GameObject Explosion = Instantiate(ExplosionRock, other.gameObject.transform.position, other.gameObject.transform.rotation);
            Destroy(Explosion, 0.5f + 0.5f);
        }
    }
}
