/*
 * Shows a rate-us prompt that pauses the battle scene while it is open and resumes it when it
 * closes. Start looks up the tree, menu, settings and achievements objects by name, then calls
 * DisableAllEnemy, which stops input on them and turns off the scripts, colliders and visuals of
 * tagged enemies and buff effects. A star button lights that many star images, opens urlAppStore
 * only for four or five stars, and then runs CloseRateMenu. CloseRateMenu shows message, records
 * RateUs as 1, and after two seconds hides this object and calls EnableAllEnemy to undo the pause.
 * ExitNemu leaves the same way without the message or the delay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MenuRateUsManager : MonoBehaviour
{
    /// <summary>
    /// Only indexes 0 and 1 are written, so the array needs at least two entries.
    /// </summary>
    public Text[] textMessage;
    public string message;
    /// <summary>
    /// Star images lit from left to right by the ButtonRateStar methods; indexes 0 to 4 are used,
    /// so the array needs five entries.
    /// </summary>
    public GameObject[] ButtonStarOn;
    public string urlAppStore;

    /// <summary>
    /// Refilled from the tag search on each enable or disable pass rather than kept between them.
    /// </summary>
    GameObject[] Enemies;
    GameObject TreeGem;
    GameObject ButtonMenu;
    GameObject ButtonSettingOpen;
    GameObject ButtonAchievement;

    // Start is called before the first frame update
    void Start()
    {
        // These names must match scene objects exactly; a missing one leaves its field null, and
        // the GetComponent calls in DisableAllEnemy then throw.
        TreeGem = GameObject.Find("TreeGem");
        ButtonMenu = GameObject.Find("ButtonMenu");
        ButtonSettingOpen = GameObject.Find("ButtonSettingOpen");
        // The field and the searched name differ: the scene object is ButtonAchievements, with an
        // s.
        ButtonAchievement = GameObject.Find("ButtonAchievements");
        DisableAllEnemy();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Each ButtonRateStarN turns on the stars below index N and turns the rest off, e.g.
    /// ButtonRateStar3 lights indexes 0 to 2; one to three stars only close the menu.
    /// </summary>
    public void ButtonRateStar1()
    {
        ButtonStarOn[0].SetActive(true);
        ButtonStarOn[1].SetActive(false);
        ButtonStarOn[2].SetActive(false);
        ButtonStarOn[3].SetActive(false);
        ButtonStarOn[4].SetActive(false);
        StartCoroutine(CloseRateMenu());
    }
    public void ButtonRateStar2()
    {
        ButtonStarOn[0].SetActive(true);
        ButtonStarOn[1].SetActive(true);
        ButtonStarOn[2].SetActive(false);
        ButtonStarOn[3].SetActive(false);
        ButtonStarOn[4].SetActive(false);
        StartCoroutine(CloseRateMenu());
    }
    public void ButtonRateStar3()
    {
        ButtonStarOn[0].SetActive(true);
        ButtonStarOn[1].SetActive(true);
        ButtonStarOn[2].SetActive(true);
        ButtonStarOn[3].SetActive(false);
        ButtonStarOn[4].SetActive(false);
        StartCoroutine(CloseRateMenu());
    }
    public void ButtonRateStar4()
    {
        ButtonStarOn[0].SetActive(true);
        ButtonStarOn[1].SetActive(true);
        ButtonStarOn[2].SetActive(true);
        ButtonStarOn[3].SetActive(true);
        ButtonStarOn[4].SetActive(false);
        // Only the four and five star ratings open the store page, and they do so before the menu
        // starts its timed close.
        Application.OpenURL(urlAppStore);
        StartCoroutine(CloseRateMenu());
    }
    public void ButtonRateStar5()
    {
        ButtonStarOn[0].SetActive(true);
        ButtonStarOn[1].SetActive(true);
        ButtonStarOn[2].SetActive(true);
        ButtonStarOn[3].SetActive(true);
        ButtonStarOn[4].SetActive(true);
        Application.OpenURL(urlAppStore);
        StartCoroutine(CloseRateMenu());
    }

    /// <summary>
    /// Closes at once without a rating; RateUs is still set to 1, the same flag a rating stores.
    /// </summary>
    public void ExitNemu()
    {
        PlayerPrefs.SetInt("RateUs", 1);
        gameObject.SetActive(false);
        EnableAllEnemy();
    }

    /// <summary>
    /// Runs after a star press: writes the same message to both text fields and stores RateUs
    /// before waiting, so the flag is saved whether or not the wait completes.
    /// </summary>
    IEnumerator CloseRateMenu()
    {
        textMessage[0].text = message;
        textMessage[1].text = message;
        PlayerPrefs.SetInt("RateUs", 1);

        // WaitForSeconds counts scaled game time, so at a timeScale of 2 this pause lasts one real
        // second.
        yield return new WaitForSeconds(2);

        // The menu is hidden before EnableAllEnemy runs, so the battle resumes only once the menu
        // is gone.
        gameObject.SetActive(false);
        EnableAllEnemy();
    }

    /// <summary>
    /// Reverses DisableAllEnemy step by step; it also sets Battle to 1 and restores Time.timeScale,
    /// which DisableAllEnemy leaves untouched.
    /// </summary>
    void EnableAllEnemy()
    {
        PlayerPrefs.SetInt("Battle", 1);

        // timeScale is set straight from the stored DoubleSpeed value, which StartMenu sets to 1
        // when missing; a stored 2 runs it at double speed.
        int speedGame = PlayerPrefs.GetInt("DoubleSpeed");
        Time.timeScale = speedGame;

        TreeGem.GetComponent<Collider2D>().enabled = true;
        ButtonMenu.GetComponent<Button>().enabled = true;
        ButtonSettingOpen.GetComponent<Button>().enabled = true;
        ButtonAchievement.GetComponent<Button>().enabled = true;

        // FindGameObjectsWithTag returns only active objects; the pause hides the enemies'
        // children rather than the enemies, so the same enemies are found again here.
        Enemies = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < Enemies.Length; i++)
        {
            // EnemyController and Collider2D are fetched without a null check and must exist on
            // every Enemy-tagged object; the path and rock-breaker scripts are optional and are
            // toggled only when present.
            Enemies[i].GetComponent<EnemyController>().enabled = true;
            Enemies[i].GetComponent<Collider2D>().enabled = true;

            if (Enemies[i].GetComponent<PathFollow>() != null)
            {
                Enemies[i].GetComponent<PathFollow>().enabled = true;
            }
            if (Enemies[i].GetComponent<PathFinderEnemyCommon>() != null)
            {
                Enemies[i].GetComponent<PathFinderEnemyCommon>().enabled = true;
            }
            if (Enemies[i].GetComponent<PathFinderEnemyRockBreaker>() != null)
            {
                Enemies[i].GetComponent<PathFinderEnemyRockBreaker>().enabled = true;
            }
            if (Enemies[i].GetComponent<EnemyRockBreaker>() != null)
            {
                Enemies[i].GetComponent<EnemyRockBreaker>().enabled = true;
            }
            if (Enemies[i].GetComponent<PathFinderEnemyThieve>() != null)
            {
                Enemies[i].GetComponent<PathFinderEnemyThieve>().enabled = true;
            }
            if (Enemies[i].GetComponent<PathFinderEnemyBossBuffDefense>() != null)
            {
                Enemies[i].GetComponent<PathFinderEnemyBossBuffDefense>().enabled = true;
            }

            // Only direct children are scanned; a child tagged SpineEnemy or named Canvas is shown
            // again, and deeper descendants are not touched.
            for (int j = 0; j < Enemies[i].transform.childCount; j++)
            {
                if (Enemies[i].transform.GetChild(j).tag == "SpineEnemy")
                {
                    Enemies[i].transform.GetChild(j).gameObject.SetActive(true);
                }
                if (Enemies[i].transform.GetChild(j).name == "Canvas")
                {
                    Enemies[i].transform.GetChild(j).gameObject.SetActive(true);
                }
            }
        }

        // On BuffDemage objects the SpriteRenderer and BuffDemage script are required and the
        // Animator is optional; FreezeSkill requires the Animator and makes BuffFreeze optional;
        // the two reduce debuffs require all three components.
        GameObject[] buffsDemage = GameObject.FindGameObjectsWithTag("BuffDemage");
        for (int i = 0; i < buffsDemage.Length; i++)
        {
            buffsDemage[i].GetComponent<SpriteRenderer>().enabled = true;
            buffsDemage[i].GetComponent<BuffDemage>().enabled = true;

            if (buffsDemage[i].GetComponent<Animator>() != null)
            {
                buffsDemage[i].GetComponent<Animator>().enabled = true;
            }
        }

        GameObject[] freezeSkill = GameObject.FindGameObjectsWithTag("FreezeSkill");
        for (int i = 0; i < freezeSkill.Length; i++)
        {
            freezeSkill[i].GetComponent<SpriteRenderer>().enabled = true;
            freezeSkill[i].GetComponent<Animator>().enabled = true;

            if (freezeSkill[i].GetComponent<BuffFreeze>() != null)
            {
                freezeSkill[i].GetComponent<BuffFreeze>().enabled = true;
            }
        }

        GameObject[] debuffReduceDefense = GameObject.FindGameObjectsWithTag("BuffReduceDefense");
        for (int i = 0; i < debuffReduceDefense.Length; i++)
        {
            debuffReduceDefense[i].GetComponent<SpriteRenderer>().enabled = true;
            debuffReduceDefense[i].GetComponent<Animator>().enabled = true;
            debuffReduceDefense[i].GetComponent<BuffReduceDefense>().enabled = true;
        }

        GameObject[] debuffReduceSpeed = GameObject.FindGameObjectsWithTag("BuffReduceSpeed");
        for (int i = 0; i < debuffReduceSpeed.Length; i++)
        {
            debuffReduceSpeed[i].GetComponent<SpriteRenderer>().enabled = true;
            debuffReduceSpeed[i].GetComponent<Animator>().enabled = true;
            debuffReduceSpeed[i].GetComponent<BuffReduceSpeed>().enabled = true;
        }
    }
    /// <summary>
    /// Pauses the scene for the menu: disables the tree's collider and the three buttons so they
    /// stop taking clicks, then turns off the same enemy and buff components that EnableAllEnemy
    /// turns back on.
    /// </summary>
    void DisableAllEnemy()
    {
        TreeGem.GetComponent<Collider2D>().enabled = false;
        ButtonMenu.GetComponent<Button>().enabled = false;
        ButtonSettingOpen.GetComponent<Button>().enabled = false;
        ButtonAchievement.GetComponent<Button>().enabled = false;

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
                // Deactivating these direct children hides the enemy's Spine visual and its canvas
                // while the enemy object itself stays active.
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
