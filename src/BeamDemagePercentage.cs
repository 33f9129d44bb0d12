using UnityEngine;

/// <summary>
/// Its damage is percentageAttackDemage percent of the hit enemy's starting hp, worked out by
/// EnemyController.
/// </summary>
public class BeamDemagePercentage : MonoBehaviour
{
    [HideInInspector]
    public float percentageAttackDemage;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            GetComponent<Collider2D>().enabled = false;
            Destroy(gameObject);
        }
    }
}
