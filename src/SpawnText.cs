using UnityEngine;
using UnityEngine.UI;

public class SpawnText : MonoBehaviour
{
    public Text spawnText;
    public float score;
    public GameObject objectTemp;
    public bool dropItem;
    // Start is called before the first frame update
    void Start()
    {
        // Drop-item text shows the score with a plus sign. Otherwise the score is rounded to no
        // decimals. Either way the object destroys itself after one second.
        if (dropItem)
        {
            spawnText.text = "+" + score;
            Destroy(this.gameObject, 1);
        }
        else
        {
            spawnText.text = score.ToString("F0");
            Destroy(this.gameObject, 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Follows objectTemp's x and y while it exists. The Vector2 conversion sets z to 0.
        if (objectTemp != null)
        {
            transform.position = new Vector2(objectTemp.transform.position.x, objectTemp.transform.position.y);
        }
    }
}
