using UnityEngine;

/// <summary>
/// Walks an ordinary enemy from StartPos1 or StartPos2 along the "Pos" crossings at
/// EnemyController.speed. Once its hp is gone it plays Dead and is destroyed after deadDelay.
/// </summary>
public class PathFinderEnemyCommon : MonoBehaviour
{
    public Spine.Unity.SkeletonAnimation SpineCharacter;
    // Must outlast EnemyController's 0.8 s drop delay, or the enemy goes before its loot.
    public float deadDelay = 1.5f;

    private Transform path;
    private Transform nextPath;
    private float speed;
    private Vector3 customPathPoin;
    private bool randomize;
    private bool faceright = true;
    private float posPoint = .2f;

    void Start()
    {
        if (Random.Range(1, 3) == 1)
        {
            path = GameObject.Find("StartPos1").transform;
        }
        else
        {
            path = GameObject.Find("StartPos2").transform;
        }
        customPathPoin = path.position;
    }

    void Update()
    {
        if (GetComponent<EnemyController>().hp <= 0)
        {
            SpineCharacter.loop = false;
            SpineCharacter.AnimationName = "Dead";
            deadDelay -= 1 * Time.deltaTime;
            if (deadDelay <= 0)
            {
                Destroy(this.gameObject);
            }
            return;
        }

        SpineCharacter.loop = true;
        SpineCharacter.AnimationName = "Walk";
        speed = GetComponent<EnemyController>().speed;

        if (speed != 0)
        {
            if (!randomize)
            {
                RandomizePath();
                randomize = true;
            }

            NeedFlip(customPathPoin);

            transform.position = Vector2.MoveTowards(transform.position, customPathPoin, Time.deltaTime * speed);
            Vector2 getPos = new Vector2(transform.position.x, transform.position.y);
            Vector2 endPos = new Vector2(customPathPoin.x, customPathPoin.y);

            if (getPos == endPos)
            {
                if (nextPath != null)
                {
                    customPathPoin = nextPath.position;
                }
            }
        }
    }
    void RandomizePath()
    {
        customPathPoin = new Vector3(path.position.x + Random.Range(-posPoint, posPoint), path.position.y + Random.Range(-posPoint, posPoint), path.position.z);
    }
    void NeedFlip(Vector3 customPos)
    {
        if (customPos.x >= transform.position.x && !faceright)
        {
            Flip();
        }
        if (customPos.x < transform.position.x && faceright)
        {
            Flip();
        }
    }
    void Flip()
    {
        faceright = !faceright;
        Vector3 Scaler = SpineCharacter.transform.localScale;
        Scaler.x *= -1;
        SpineCharacter.transform.localScale = Scaler;
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Pos")
        {
            if (other.GetComponent<PathPosition>().RockOpen)
            {
                nextPath = other.GetComponent<PathPosition>().CrossingPath[other.GetComponent<PathPosition>().CrossingPath.Length - 1];
            }
            else
            {
                // The int Random.Range excludes its max, so the rock passage (the last entry) is
                // never picked while the rock is closed.
                nextPath = other.GetComponent<PathPosition>().CrossingPath[Random.Range(0, other.GetComponent<PathPosition>().CrossingPath.Length - 1)];
            }
        }
    }
}
