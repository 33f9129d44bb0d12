/*
 * Moves an enemy along a chain of waypoints in 2D, walking toward one target point each frame and
 * turning its sprite to face it. Start picks the first waypoint, and the first frame with nonzero
 * speed shifts that point by a small random amount. Trigger contacts with objects tagged "Pos" set
 * nextPath, which becomes the new target once the enemy reaches its current one. Speed is read
 * each frame from EnemyController, so movement stops whenever that speed or stopMove makes it
 * zero.
 */
using UnityEngine;

public class PathFinderEnemyRockBreaker : MonoBehaviour
{

    public bool rockBreaker;
    public Transform path;
    public Transform nextPath;

    /// <summary>
    /// Largest random shift, in world units, applied to each axis of the first target.
    /// </summary>
    private float posPoint = 0.2f;

    public float speed;
    public int currentPoint;
    public bool fighting;
    public bool faceright = true;
    public bool stopMove;
    public Vector3 customPathPoin;
    bool randomize;
    Transform startPos1, startPos2;
    public bool startPosRight, startPosLeft;

    // Use this for initialization
    void Start()
    {
        startPos1 = GameObject.Find("StartPos1").transform;
        startPos2 = GameObject.Find("StartPos2").transform;

        // If neither flag is set, path keeps the value assigned in the inspector.
        if (startPosRight)
        {
            path = startPos2;
        }
        else if (startPosLeft)
        {
            path = startPos1;
        }

        customPathPoin = path.position;
    }


    // Update is called once per frame
    void Update()
    {
        if (stopMove)
        {
            speed = 0;
        }
        else
        {
            speed = GetComponent<EnemyController>().speed;
        }

        if (speed != 0)
        {
            // Runs once, on the first moving frame, so the shift is never applied again while
            // stopped and restarted.
            if (!randomize)
            {
                RandomizePath();
                randomize = true;
            }

            NeedFlip(customPathPoin);



            transform.position = Vector2.MoveTowards(transform.position, customPathPoin, Time.deltaTime * speed);

            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);


            Vector2 v1 = new Vector2(transform.position.x, transform.position.y);
            Vector2 v2 = new Vector2(customPathPoin.x, customPathPoin.y);

            // Only x and y are compared, so a different z still counts as arriving. Later targets
            // use nextPath's exact position, with no random shift.
            if (v1 == v2)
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


    public void NeedFlip(Vector3 customPos)
    {
        // A target directly above or below counts as to the right.
        if (customPos.x >= transform.position.x && faceright == false)
        {
            Flip();
        }

        if (customPos.x < transform.position.x && faceright == true)
        {
            Flip();
        }
    }

    void Flip()
    {

        faceright = !faceright;

        // Negating the x scale mirrors the character art without moving it.
        Vector3 theScale = GetComponent<EnemyRockBreaker>().SpineCharacter.transform.localScale;
        theScale.x *= -1;
        GetComponent<EnemyRockBreaker>().SpineCharacter.transform.localScale = theScale;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Pos")
        {
            if (rockBreaker)
            {
                // An open rock always sends the enemy to the last crossing entry.
                if (other.GetComponent<PathPosition>().RockOpen)
                {
                    nextPath = other.GetComponent<PathPosition>().CrossingPath[other.GetComponent<PathPosition>().CrossingPath.Length - 1];
                }
                else
                {
                    // The int overload excludes the upper bound, so with 3 entries a rock breaker
                    // picks index 0, 1 or 2.
                    nextPath = other.GetComponent<PathPosition>().CrossingPath[Random.Range(0, other.GetComponent<PathPosition>().CrossingPath.Length)];
                }

            }
            else
            {
                if (other.GetComponent<PathPosition>().RockOpen)
                {
                    nextPath = other.GetComponent<PathPosition>().CrossingPath[other.GetComponent<PathPosition>().CrossingPath.Length - 1];
                }
                else
                {
                    // Here the upper bound is Length - 1, so with 3 entries only index 0 or 1 is
                    // picked and the last entry is reached only through an open rock.
                    nextPath = other.GetComponent<PathPosition>().CrossingPath[Random.Range(0, other.GetComponent<PathPosition>().CrossingPath.Length - 1)];
                }
            }

        }
    }
}
