/*
 * Drives a merchant that pauses the battle scene on Start, walks in hops for timerWalk seconds,
 * stops to make an offer, and turns back when rejected is set. Start finds the tree and two menu
 * buttons by name and disables them along with tagged enemies and buff effects, then primes the
 * countdown and the facing. Each Update moves the merchant while the animator plays MerchantJump,
 * fires the isJump trigger every other frame while walk is true, counts timerCurrent down, and
 * switches to the isOffer pose once when the count runs out.
 */
using UnityEngine;

public class MerchantController : MonoBehaviour
{

    GameObject[] Enemies;
    GameObject TreeGem;
    GameObject ButtonMenu;
    GameObject ButtonSettingOpen;
    /// <summary>
    /// Distance per second covered while the MerchantJump state plays; e.g. a value of 2 moves the
    /// merchant 1 unit over half a second of that state.
    /// </summary>
    public float speedWalk;
    public bool walk;
    public bool move;
    public bool offer;
    public bool moveRight;
    public bool rejected;
    /// <summary>
    /// timerWalk is the length of each walking phase in seconds; timerCurrent counts it down and is
    /// reset to timerWalk by Start and by a rejection.
    /// </summary>
    public float timerWalk;
    public float timerCurrent;
    private Animator myAnim;

    // Start is called before the first frame update
    void Start()
    {
        // No achievements button is looked up or disabled here, unlike in the rate menu.
        TreeGem = GameObject.Find("TreeGem");
        ButtonMenu = GameObject.Find("ButtonMenu");
        ButtonSettingOpen = GameObject.Find("ButtonSettingOpen");

        DisableAllEnemy();

        timerCurrent = timerWalk;
        moveRight = true;
        myAnim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Only layer 0 is checked, and movement happens just while that state plays, so the hop
        // animation, not the walk flag, decides when the merchant moves.
        if (myAnim.GetCurrentAnimatorStateInfo(0).IsName("MerchantJump"))
        {
            // Translate ignores the x scale flipped below, so the turn also switches moveRight.
            if (moveRight)
            {
                transform.Translate(Vector2.right * speedWalk * Time.deltaTime);
            }
            else
            {
                transform.Translate(-Vector2.right * speedWalk * Time.deltaTime);
            }
        }

        // move flips on every walking frame, so isJump fires on every second frame; e.g. over four
        // walking frames it fires twice.
        if (walk)
        {
            if (move)
            {
                myAnim.SetTrigger("isJump");
                move = false;
            }
            else
            {
                move = true;
            }
        }

        // While time remains, each frame subtracts deltaTime and keeps walk on; with timerWalk set
        // to 3 the merchant walks for about three seconds.
        if (timerCurrent > 0)
        {
            timerCurrent -= 1 * Time.deltaTime;
            walk = true;
        }
        else if (timerCurrent <= 0 && walk == true)
        {
            // Reached only on the first frame after the countdown ends, because walk is cleared
            // here and stays false until a rejection resets the timer.
            walk = false;
            offer = true;

            // offer is set and cleared in the same frame, so this branch always runs and isOffer
            // is set to true once.
            if (offer)
            {
                offer = false;
                myAnim.SetBool("isOffer", true);
            }
        }

        // rejected is a one-shot request set from outside. It restarts the countdown, drops the
        // offer pose, flips the x scale and switches moveRight to turn around.
        if (rejected)
        {
            rejected = false;
            timerCurrent = timerWalk;
            myAnim.SetBool("isOffer", false);
            transform.localScale = new Vector2(-transform.localScale.x, transform.localScale.y);
            moveRight = !moveRight;
        }
    }

    /// <summary>
    /// Same pause as the rate menu's DisableAllEnemy minus the achievements button; Button is
    /// written with its full namespace because UnityEngine.UI is not imported in this file.
    /// </summary>
    void DisableAllEnemy()
    {
        TreeGem.GetComponent<Collider2D>().enabled = false;
        ButtonMenu.GetComponent<UnityEngine.UI.Button>().enabled = false;
        ButtonSettingOpen.GetComponent<UnityEngine.UI.Button>().enabled = false;

        Enemies = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < Enemies.Length; i++)
        {
            Enemies[i].GetComponent<EnemyController>().enabled = false;
            Enemies[i].GetComponent<Collider2D>().enabled = false;

            if (Enemies[i].GetComponent<PathFollow>() != null)
            {
                Enemies[i].GetComponent<PathFollow>().enabled = false;
            }
            if (Enemies[i].GetComponent<PathFinderEnemyCommon>() != null)
            {
                Enemies[i].GetComponent<PathFinderEnemyCommon>().enabled = false;
            }
            if (Enemies[i].GetComponent<PathFinderEnemyRockBreaker>() != null)
            {
                Enemies[i].GetComponent<PathFinderEnemyRockBreaker>().enabled = false;
            }
            if (Enemies[i].GetComponent<EnemyRockBreaker>() != null)
            {
                Enemies[i].GetComponent<EnemyRockBreaker>().enabled = false;
            }
            if (Enemies[i].GetComponent<PathFinderEnemyThieve>() != null)
            {
                Enemies[i].GetComponent<PathFinderEnemyThieve>().enabled = false;
            }
            if (Enemies[i].GetComponent<PathFinderEnemyBossBuffDefense>() != null)
            {
                Enemies[i].GetComponent<PathFinderEnemyBossBuffDefense>().enabled = false;
            }

            for (int j = 0; j < Enemies[i].transform.childCount; j++)
            {
                if (Enemies[i].transform.GetChild(j).tag == "SpineEnemy")
                {
                    Enemies[i].transform.GetChild(j).gameObject.SetActive(false);
                }
                if (Enemies[i].transform.GetChild(j).name == "Canvas")
                {
                    Enemies[i].transform.GetChild(j).gameObject.SetActive(false);
                }
            }
        }

        GameObject[] buffsDemage = GameObject.FindGameObjectsWithTag("BuffDemage");
        for (int i = 0; i < buffsDemage.Length; i++)
        {
            buffsDemage[i].GetComponent<SpriteRenderer>().enabled = false;
            buffsDemage[i].GetComponent<BuffDemage>().enabled = false;

            if (buffsDemage[i].GetComponent<Animator>() != null)
            {
                buffsDemage[i].GetComponent<Animator>().enabled = false;
            }
        }

        GameObject[] freezeSkill = GameObject.FindGameObjectsWithTag("FreezeSkill");
        for (int i = 0; i < freezeSkill.Length; i++)
        {
            freezeSkill[i].GetComponent<SpriteRenderer>().enabled = false;
            freezeSkill[i].GetComponent<Animator>().enabled = false;

            if (freezeSkill[i].GetComponent<BuffFreeze>() != null)
            {
                freezeSkill[i].GetComponent<BuffFreeze>().enabled = false;
            }
        }

        GameObject[] debuffReduceDefense = GameObject.FindGameObjectsWithTag("BuffReduceDefense");
        for (int i = 0; i < debuffReduceDefense.Length; i++)
        {
            debuffReduceDefense[i].GetComponent<SpriteRenderer>().enabled = false;
            debuffReduceDefense[i].GetComponent<Animator>().enabled = false;
            debuffReduceDefense[i].GetComponent<BuffReduceDefense>().enabled = false;
        }

        GameObject[] debuffReduceSpeed = GameObject.FindGameObjectsWithTag("BuffReduceSpeed");
        for (int i = 0; i < debuffReduceSpeed.Length; i++)
        {
            debuffReduceSpeed[i].GetComponent<SpriteRenderer>().enabled = false;
            debuffReduceSpeed[i].GetComponent<Animator>().enabled = false;
            debuffReduceSpeed[i].GetComponent<BuffReduceSpeed>().enabled = false;
        }
    }
}
