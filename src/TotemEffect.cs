using UnityEngine;

/// <summary>
/// Shown on a pet buffed by a totem; removes itself once that totem is gone.
/// </summary>
public class TotemEffect : MonoBehaviour
{
    [HideInInspector]
    public GameObject Totem;

    void Update()
    {
        if (Totem == null)
        {
            Destroy(this.gameObject);
        }
    }
}
