/*
 * Tracks achievement progress and freezes the battle scene when the achievement panel opens. Every
 * frame Update copies thirteen progress counters from PlayerPrefs and shows the Notification
 * object while at least one counter has reached its threshold. OpenPanelAchievement, meant as the
 * button handler, plays the click sound, writes 0 to the "Battle" pref, shows the panel and calls
 * DisableAllEnemy. That method switches off scripts, colliders, renderers and animators on enemies
 * and skill effects in place, so the objects keep their state. It relies on Start having found
 * TreeGem and the AudioSource first.
 */
using UnityEngine;

public class ButtonAchievement : MonoBehaviour
{
    /// <summary>
    /// Taken from this GameObject in Start; OpenPanelAchievement plays it, so the object needs an
    /// AudioSource.
    /// </summary>
    AudioSource buttonSound;
    /// <summary>
    /// Update overwrites all of these from PlayerPrefs every frame, so values set in the Inspector
    /// do not last past the first frame.
    /// </summary>
    public float killEnemies100Enemies, killEnemies1000Enemies, complete50Wave, complete100Wave, summon10Pet, 
        summon25Pet, summon50Pet, useSkillMagic25x, useSkillMagic100x, useSkillMagic250x, watchAds10x, watchAds50x, watchAds100x;
    /// <summary>
    /// True while at least one counter has reached its threshold; recomputed every frame.
    /// </summary>
    public bool notification;

    public GameObject Notification, PanelAchievement;
    GameObject[] Enemies;
    /// <summary>
    /// Found by name once in Start; DisableAllEnemy needs it to exist and carry a Collider2D.
    /// </summary>
    GameObject TreeGem;

    // Start is called before the first frame update
    void Start()
    {
        buttonSound = GetComponent<AudioSource>();
        TreeGem = GameObject.Find("TreeGem");
    }

    // Update is called once per frame
    void Update()
    {
        // PlayerPrefs.GetFloat gives 0 for a key that was never saved, so with no saved progress
        // every achievement counts as unreached.
        killEnemies100Enemies = PlayerPrefs.GetFloat("Kill100Enemies");
        killEnemies1000Enemies = PlayerPrefs.GetFloat("Kill1000Enemies");
        complete50Wave = PlayerPrefs.GetFloat("Complete50Wave");
        complete100Wave = PlayerPrefs.GetFloat("Complete100Wave");
        summon10Pet = PlayerPrefs.GetFloat("Summon10Pet");
        summon25Pet = PlayerPrefs.GetFloat("Summon25Pet");
        summon50Pet = PlayerPrefs.GetFloat("Summon50Pet");
        useSkillMagic25x = PlayerPrefs.GetFloat("UseSkillMagic25x");
        useSkillMagic100x = PlayerPrefs.GetFloat("UseSkillMagic100x");
        useSkillMagic250x = PlayerPrefs.GetFloat("UseSkillMagic250x");
        watchAds10x = PlayerPrefs.GetFloat("WatchAds10x");
        watchAds50x = PlayerPrefs.GetFloat("WatchAds50x");
        watchAds100x = PlayerPrefs.GetFloat("WatchAds100x");
        
        // Each counter has its own threshold; the first one reached sets the flag and the rest are
        // skipped, which is enough because only the yes/no result is used. Example: with
        // Kill100Enemies through Summon10Pet below their thresholds and Summon25Pet at 30, the
        // summon25Pet branch sets the flag.
        if(killEnemies100Enemies >= 100)
        {
            notification = true;
        }
        else if(killEnemies1000Enemies >= 1000)
        {
            notification = true;
        }
        else if (complete50Wave >= 50)
        {
            notification = true;
        }
        else if (complete100Wave >= 100)
        {
            notification = true;
        }
        else if (summon10Pet >= 10)
        {
            notification = true;
        }
        else if (summon25Pet >= 25)
        {
            notification = true;
        }
        else if (summon50Pet >= 50)
        {
            notification = true;
        }
        else if (useSkillMagic25x >= 25)
        {
            notification = true;
        }
        else if (useSkillMagic100x >= 100)
        {
            notification = true;
        }
        else if (useSkillMagic250x >= 250)
        {
            notification = true;
        }
        else if (watchAds10x >= 10)
        {
            notification = true;
        }
        else if (watchAds50x >= 50)
        {
            notification = true;
        }
        else if (watchAds100x >= 100)
        {
            notification = true;
        }
        else
        {
            notification = false;
        }

        // The indicator follows the flag each frame, so it hides again as soon as no counter meets
        // its threshold.
        if (notification)
        {
            Notification.SetActive(true);
        }
        else
        {
            Notification.SetActive(false);
        }
    }

    /// <summary>
    /// Writes 0 to the "Battle" pref before the panel is shown, then freezes the scene beneath it.
    /// </summary>
    public void OpenPanelAchievement()
    {
        buttonSound.Play();
        PlayerPrefs.SetInt("Battle", 0);
        PanelAchievement.SetActive(true);
        DisableAllEnemy();
    }

    /// <summary>
    /// Nothing is destroyed here; components and child objects are only switched off.
    /// </summary>
    void DisableAllEnemy()
    {
        TreeGem.GetComponent<Collider2D>().enabled = false;

        // FindGameObjectsWithTag finds only active objects, so only enemies present at this moment
        // are frozen.
        Enemies = GameObject.FindGameObjectsWithTag("Enemy");
        // Loop this through all enemys
        for (int i = 0; i < Enemies.Length; i++)
        {
            // EnemyController and Collider2D are fetched without a null check, so every
            // Enemy-tagged object must carry both; the path and behaviour components below are
            // optional.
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
            if (Enemies[i].GetComponent<PathFinderEnemyBossAttackFreeze>() != null)
            {
                Enemies[i].GetComponent<PathFinderEnemyBossAttackFreeze>().enabled = false;
            }
            if (Enemies[i].GetComponent<PathFinderEnemyBossBuffSpeed>() != null)
            {
                Enemies[i].GetComponent<PathFinderEnemyBossBuffSpeed>().enabled = false;
            }
            // Hides visuals at the child level: children tagged SpineEnemy and children named
            // exactly "Canvas"; other children stay active.
            for (int a = 0; a < Enemies[i].transform.childCount; a++)
            {
                if (Enemies[i].transform.GetChild(a).tag == "SpineEnemy")
                {
                    Enemies[i].transform.GetChild(a).gameObject.SetActive(false);
                }
                if (Enemies[i].transform.GetChild(a).name == "Canvas")
                {
                    Enemies[i].transform.GetChild(a).gameObject.SetActive(false);
                }
            }
        }

        //Skill Demage
        GameObject[] BuffDemage;
        // Effects are handled by tag, one loop per kind; in each loop, components used without a
        // null check must be present on every object with that tag.
        BuffDemage = GameObject.FindGameObjectsWithTag("BuffDemage");
        for(var i = 0; i < BuffDemage.Length; i++)
        {
            BuffDemage[i].GetComponent<SpriteRenderer>().enabled = false;
            BuffDemage[i].GetComponent<BuffDemage>().enabled = false;
            if (BuffDemage[i].GetComponent<Animator>() != null)
            {
                BuffDemage[i].GetComponent<Animator>().enabled = false;
            }
        }
        //Freeze
        GameObject[] Freeze;
        Freeze = GameObject.FindGameObjectsWithTag("FreezeSkill");
        for (var i = 0; i < Freeze.Length; i++)
        {
            Freeze[i].GetComponent<SpriteRenderer>().enabled = false;
            Freeze[i].GetComponent<Animator>().enabled = false;
            if (Freeze[i].GetComponent<BuffFreeze>() != null)
            {
                Freeze[i].GetComponent<BuffFreeze>().enabled = false;
            }
        }

        //Debuff-ReduceDefense
        GameObject[] ReduceDefense;
        ReduceDefense = GameObject.FindGameObjectsWithTag("BuffReduceDefense");
        for (var i = 0; i < ReduceDefense.Length; i++)
        {
            ReduceDefense[i].GetComponent<SpriteRenderer>().enabled = false;
            ReduceDefense[i].GetComponent<Animator>().enabled = false;
            ReduceDefense[i].GetComponent<BuffReduceDefense>().enabled = false;
        }
        //Debuff-ReduceSpeed
        GameObject[] ReduceSpeed;
        ReduceSpeed = GameObject.FindGameObjectsWithTag("BuffReduceSpeed");
        for (var i = 0; i < ReduceSpeed.Length; i++)
        {
            ReduceSpeed[i].GetComponent<SpriteRenderer>().enabled = false;
            ReduceSpeed[i].GetComponent<Animator>().enabled = false;
            ReduceSpeed[i].GetComponent<BuffReduceSpeed>().enabled = false;
        }
        //AreaDemage
        GameObject[] DemageArea;
        DemageArea = GameObject.FindGameObjectsWithTag("DemageArea");
        for (var i = 0; i < DemageArea.Length; i++)
        {
            DemageArea[i].GetComponent<SpriteRenderer>().enabled = false;
            DemageArea[i].GetComponent<Animator>().enabled = false;
            DemageArea[i].GetComponent<BuffDemageArea>().enabled = false;
            // Area effects also lose their Collider2D, which the other effect kinds keep.
            DemageArea[i].GetComponent<Collider2D>().enabled = false;
        }
    }
}
