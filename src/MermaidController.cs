/*
 * On start, looks up a tree gem and two menu buttons by name and turns off their input. It then
 * freezes every active object tagged as an enemy or as a buff or skill effect by disabling
 * scripts, colliders, renderers and animators and hiding some children. After that it fires the
 * "isCome" animation trigger. Update polls the public leave flag, which is set from elsewhere, and
 * fires "isLeave" once each time the flag is raised. Nothing in this class turns the disabled
 * parts back on.
 */
using UnityEngine;
using UnityEngine.UI;

public class MermaidController : MonoBehaviour
{
    GameObject[] Enemies;
    GameObject TreeGem;
    GameObject ButtonMenu;
    GameObject ButtonSettingOpen;
    Animator myAnim;

    /// <summary>
    /// Start sets come to true and nothing here reads it; leave is read and cleared by Update.
    /// </summary>
    public bool come, leave;

    // Start is called before the first frame update
    void Start()
    {
        TreeGem = GameObject.Find("TreeGem");
        ButtonMenu = GameObject.Find("ButtonMenu");
        ButtonSettingOpen = GameObject.Find("ButtonSettingOpen");
        
        // Must run after the three Find calls, because it uses those fields. If any named object
        // is absent, Find returns null and GetComponent throws.
        DisableAllEnemy();
        myAnim = GetComponent<Animator>();
        myAnim.SetTrigger("isCome");
        come = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(leave == true) {
            // Resetting the flag before the trigger means each raise of leave fires "isLeave"
            // exactly once, not every frame.
            leave = false;
            myAnim.SetTrigger("isLeave");
        }
    }

    void DisableAllEnemy()
    {
        TreeGem.GetComponent<Collider2D>().enabled = false;
        ButtonMenu.GetComponent<Button>().enabled = false;
        ButtonSettingOpen.GetComponent<Button>().enabled = false;
        
        // FindGameObjectsWithTag returns only active objects, so enemies activated or spawned
        // later keep running.
        Enemies = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < Enemies.Length; i++)
        {
            // EnemyController and Collider2D are fetched without a null check, so every
            // Enemy-tagged object must have them. The movement scripts below are optional, hence
            // their checks.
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

            // Each direct child is tested against both rules on its own. Children tagged
            // "SpineEnemy" and children named "Canvas" are deactivated, and deeper descendants are
            // not visited.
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
        
        // The effect groups differ in what may be missing. Only BuffDemage's Animator and
        // FreezeSkill's BuffFreeze are null-checked, and every other component is required.
        GameObject[] BuffDemages = GameObject.FindGameObjectsWithTag("BuffDemage");
        for(int i = 0; i < BuffDemages.Length; i++) {
            BuffDemages[i].GetComponent<SpriteRenderer>().enabled = false;
            BuffDemages[i].GetComponent<BuffDemage>().enabled = false;
            if (BuffDemages[i].GetComponent<Animator>() != null)
            {
                BuffDemages[i].GetComponent<Animator>().enabled = false;
            }
        }
        GameObject[] FreezeSkills = GameObject.FindGameObjectsWithTag("FreezeSkill");
        for (int i = 0; i < FreezeSkills.Length; i++)
        {
            FreezeSkills[i].GetComponent<SpriteRenderer>().enabled = false;
            FreezeSkills[i].GetComponent<Animator>().enabled = false;
            if (FreezeSkills[i].GetComponent<BuffFreeze>() != null)
            {
                FreezeSkills[i].GetComponent<BuffFreeze>().enabled = false;
            }
        }
        GameObject[] ReduceDefenseSkills = GameObject.FindGameObjectsWithTag("BuffReduceDefense");
        for (int i = 0; i < ReduceDefenseSkills.Length; i++)
        {
            ReduceDefenseSkills[i].GetComponent<SpriteRenderer>().enabled = false;
            ReduceDefenseSkills[i].GetComponent<Animator>().enabled = false;
            ReduceDefenseSkills[i].GetComponent<BuffReduceDefense>().enabled = false;
        }
        GameObject[] ReduceSpeedSkills = GameObject.FindGameObjectsWithTag("BuffReduceSpeed");
        for (int i = 0; i < ReduceSpeedSkills.Length; i++)
        {
            ReduceSpeedSkills[i].GetComponent<SpriteRenderer>().enabled = false;
            ReduceSpeedSkills[i].GetComponent<Animator>().enabled = false;
            ReduceSpeedSkills[i].GetComponent<BuffReduceSpeed>().enabled = false;
        }
    }
}
