using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A rock tagged "Obstacle" on the path, worn down by the rock breaker's BeamEnemy shots. At 0 hp
/// it hides its sprite and collider (the object stays) and opens the way at pathPosition.
/// </summary>
public class ObstacleHpBar : MonoBehaviour
{
    // The Inspector value is the default maximum when "HpObstacle" is not saved yet.
    public float hpObstacle;
    private float hpObstacleMax;
    private float hpObstacleSaved;
    // One of "HpObstacleCurrent1 Upper" .. "HpObstacleCurrent4 Bottom".
    public string keyHpObstacle;
    public Image barFill;
    public PathPosition pathPosition;

    void Start()
    {
        if (PlayerPrefs.HasKey("HpObstacle"))
        {
            hpObstacleMax = PlayerPrefs.GetFloat("HpObstacle");
        }
        else
        {
            hpObstacleMax = hpObstacle;
            PlayerPrefs.SetFloat("HpObstacle", hpObstacleMax);
        }

        if (PlayerPrefs.HasKey(keyHpObstacle))
        {
            hpObstacle = PlayerPrefs.GetFloat(keyHpObstacle);
        }
        else
        {
            hpObstacle = hpObstacleMax;
            PlayerPrefs.SetFloat(keyHpObstacle, hpObstacle);
        }
        hpObstacleSaved = hpObstacle;
    }

    void Update()
    {
        if (hpObstacle != hpObstacleSaved)
        {
            hpObstacleSaved = hpObstacle;
            PlayerPrefs.SetFloat(keyHpObstacle, hpObstacle);
        }

        barFill.fillAmount = hpObstacle / hpObstacleMax;

        if (hpObstacle <= 0)
        {
            GetComponent<SpriteRenderer>().enabled = false;
            GetComponent<Collider2D>().enabled = false;
            pathPosition.RockOpen = true;
        }
    }
}
