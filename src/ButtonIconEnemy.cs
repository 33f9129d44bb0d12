using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds enemy stats set in the Inspector; no behaviour.
/// </summary>
public class ButtonIconEnemy : MonoBehaviour
{
    /// <summary>
    /// Hides the inherited Object.name; not the GameObject's name.
    /// </summary>
    public string name;
    public float hp, deff, speed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
