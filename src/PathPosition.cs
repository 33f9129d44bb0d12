using UnityEngine;

/// <summary>
/// A crossing point of the path, on a trigger tagged "Pos". Enemies pick their next point from
/// CrossingPath; the last entry is the way through the rock, taken once RockOpen is set.
/// </summary>
public class PathPosition : MonoBehaviour
{
    public bool RockOpen;
    public Transform[] CrossingPath;
    public bool pathEndForThieve;
}
