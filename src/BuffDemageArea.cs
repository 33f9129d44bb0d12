using UnityEngine;

/// <summary>
/// Stays where it spawned and hurts every enemy inside it by atkBeam per second (EnemyController's
/// OnTriggerStay2D) until destroyDellay runs out.
/// </summary>
public class BuffDemageArea : MonoBehaviour
{
    public float destroyDellay;
    public float atkBeam;

    void Update()
    {
        destroyDellay -= 1 * Time.deltaTime;
        if (destroyDellay < 0)
        {
            Destroy(this.gameObject);
        }
    }
}
