using System.Collections;
using UnityEngine;

/// <summary>
/// The freeze boss's shot: a pet body it hits stops attacking for timer seconds.
/// </summary>
public class EnemyAttack : MonoBehaviour
{
    [HideInInspector]
    public float timer;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "PetBody")
        {
            // Run on the pet's body, so the thaw still comes after the boss destroys this shot.
            PetBody petBody = other.GetComponent<PetBody>();
            petBody.StartCoroutine(FreezeDelay(petBody, timer));
        }
    }

    IEnumerator FreezeDelay(PetBody petBody, float freezeTime)
    {
        petBody.attackFreeze = true;
        yield return new WaitForSeconds(freezeTime);
        petBody.attackFreeze = false;
    }
}
