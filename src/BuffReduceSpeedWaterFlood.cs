using UnityEngine;

/// <summary>
/// A slowing area tagged "BuffReduceSpeed"; EnemyController reads percentageBuff every frame.
/// </summary>
public class BuffReduceSpeedWaterFlood : MonoBehaviour
{
    public float percentageBuff;
}
