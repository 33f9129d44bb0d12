/*
 * Toggles a settings menu that freezes and unfreezes the battle scene. MenuSettingOpen and
 * MenuSettingClose mirror each other: one disables and the other re-enables enemy scripts,
 * colliders and child objects, skill effect objects and the HUD buttons. Both write the "Battle"
 * flag and advance the "Tutorial" counter in PlayerPrefs. The menuSetting field, set by these two
 * methods, makes Update call PetOnFloor every frame while the menu is open, so each floor's Canvas
 * shows only where no pet stands. Objects are found by tag at call time, so each call acts on the
 * scene as it is at that moment.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Spine.Unity;

public class ButtonSetting : MonoBehaviour
{

    /// <summary>
    /// HUD buttons that are hidden while the menu is open and shown again on close, like
    /// SkillPlayer and ButtonMenu below.
    /// </summary>
    public GameObject ButtonDoubleSpeed;
    public GameObject ButtonAchievement;

    /// <summary>
    /// SettingOpen and SettingClose swap visibility, so only the button for the next action is
    /// shown.
    /// </summary>
    public GameObject SettingOpen;
    public GameObject SettingClose;
    /// <summary>
    /// ButtonWorldMap, ButtonCredit and the Image on ButtonSound are shown on open only once the
    /// tutorial counter is past 15, and are hidden on every close.
    /// </summary>
    public GameObject ButtonWorldMap;
    public GameObject ButtonSound;
    public GameObject ButtonCredit;
    /// <summary>
    /// Active for exactly as long as the menu is open.
    /// </summary>
    public GameObject BlackScreen;
    public GameObject SkillPlayer;
    public GameObject ButtonMenu;

    /// <summary>
    /// Taken from this GameObject in Start and played first in both menu methods, so Start must
    /// have run before either is called.
    /// </summary>
    private AudioSource buttonSound;

    private SkeletonAnimation[] enemySkeleton;

    /// <summary>
    /// True between MenuSettingOpen and MenuSettingClose; Update runs PetOnFloor only while it is
    /// set.
    /// </summary>
    public bool menuSetting;

    /// <summary>
    /// Filled in Start and refilled in each menu method, so an enemy destroyed since the last
    /// search is not touched.
    /// </summary>
    private GameObject[] Enemies;
    /// <summary>
    /// Cached in Start and refreshed by PetOnFloor every frame while the menu is open; both menu
    /// methods use whichever array was stored last.
    /// </summary>
    private GameObject[] Floor;
    private GameObject[] Pet;
    /// <summary>
    /// MenuSettingClose re-enables the Collider2D of this object, while MenuSettingOpen finds the
    /// object to disable by the name "TreeGem".
    /// </summary>
    public GameObject TreeGem;

    void Start()
    {
        buttonSound = GetComponent<AudioSource>();
        menuSetting = false;
        Enemies = GameObject.FindGameObjectsWithTag("Enemy");
        Floor = GameObject.FindGameObjectsWithTag("Floor");
    }

    void Update()
    {
        if (menuSetting) 
        {
            PetOnFloor();
        }
    }
    /// <summary>
    /// Resumes the battle by undoing MenuSettingOpen, and also hides pet range objects and upgrade
    /// canvases, which MenuSettingOpen does not touch.
    /// </summary>
    public void MenuSettingClose()
    {
        buttonSound.Play();

        // "Battle" is 1 while the battle runs, and 0 while the menu is open or after DeadManager
        // ends the battle.
        PlayerPrefs.SetInt("Battle", 1);
        // Closing advances the tutorial only at steps 8 and 15, e.g. 8 becomes 9; any other value,
        // including 0 when the key is missing, is left as it is.
        int Check = PlayerPrefs.GetInt("Tutorial");
        if (Check == 8)
        {
            PlayerPrefs.SetInt("Tutorial", 9);
        }
        else if (Check == 15)
        {
            PlayerPrefs.SetInt("Tutorial", 16);
        }

        menuSetting = false;
        BlackScreen.SetActive(false);
        SkillPlayer.SetActive(true);
        ButtonMenu.SetActive(true);
        ButtonAchievement.SetActive(true);
        ButtonDoubleSpeed.SetActive(true);
        TreeGem.GetComponent<Collider2D>().enabled = true;

        // Pets are searched fresh here instead of read from the Pet field, which only PetOnFloor
        // fills.
        GameObject[] Pets = GameObject.FindGameObjectsWithTag("Pet");
        Enemies = GameObject.FindGameObjectsWithTag("Enemy");

        // Only direct children named RangeOfAttack are hidden and have their Animator stopped;
        // deeper descendants are not scanned.
        for (int i = 0; i < Pets.Length; i++)
        {
            for (int children = 0; children < Pets[i].transform.childCount; children++)
            {
                if (Pets[i].transform.GetChild(children).name == "RangeOfAttack")
                {
                    Pets[i].transform.GetChild(children).gameObject.SetActive(false);
                    Pets[i].transform.GetChild(children).GetComponent<Animator>().enabled = false;
                }
            }
        }

        // FindGameObjectsWithTag returns only active objects, so upgrade canvases deactivated here
        // are not found by later tag searches.
        GameObject[] UpgradePets = GameObject.FindGameObjectsWithTag("CanvasUpgradePet");
        for (int i = 0; i < UpgradePets.Length; i++)
        {
            UpgradePets[i].gameObject.SetActive(false);
        }

        GameObject[] CanvasPets = GameObject.FindGameObjectsWithTag("Canvas Pet");

        ///set off upgrade button
        for (int i = 0; i < CanvasPets.Length; i++)
        {
            // This reverses the scan in MenuSettingOpen: the level-up button's Image, its
            // clickability and its label Text, plus LevelText, are disabled without deactivating
            // any object.
            for (int children = 0; children < CanvasPets[i].transform.childCount; children++)
            {
                if (CanvasPets[i].transform.GetChild(children).name == "ButtonLevelUp")
                {
                    CanvasPets[i].transform.GetChild(children).GetComponent<Image>().enabled = false;
                    CanvasPets[i].transform.GetChild(children).GetComponent<Button>().interactable = false;
                    CanvasPets[i].transform.GetChild(children).GetComponentInChildren<Text>().enabled = false;
                }
                if (CanvasPets[i].transform.GetChild(children).name == "LevelText")
                {
                    CanvasPets[i].transform.GetChild(children).GetComponent<Text>().enabled = false;
                }
            }
        }

        // Transform.Find looks for a direct child named Canvas, so every floor needs one or the
        // SetActive call throws.
        for (int i = 0; i < Floor.Length; i++)
        {
            Floor[i].transform.Find("Canvas").gameObject.SetActive(false);
        }

        // Turns the controller and collider back on, plus whichever movement components the enemy
        // carries; the null checks let one loop serve enemy kinds that carry different subsets.
        for (int i = 0; i < Enemies.Length; i++)
        {
            Enemies[i].GetComponent<EnemyController>().enabled = true;
            Enemies[i].GetComponent<Collider2D>().enabled = true;
            if (Enemies [i].GetComponent<PathFollow>() != null)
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
            if (Enemies[i].GetComponent<PathFinderEnemyBossAttackFreeze>() != null)
            {
                Enemies[i].GetComponent<PathFinderEnemyBossAttackFreeze>().enabled = true;
            }
            if (Enemies[i].GetComponent<PathFinderEnemyBossBuffSpeed>() != null)
            {
                Enemies[i].GetComponent<PathFinderEnemyBossBuffSpeed>().enabled = true;
            }

            // Reactivates the children tagged SpineEnemy and the child named Canvas that
            // MenuSettingOpen deactivated; the enemy object itself stayed active throughout.
            for (int children = 0; children < Enemies[i].transform.childCount; children++)
            {
                if (Enemies[i].transform.GetChild(children).tag == "SpineEnemy")
                {
                    Enemies[i].transform.GetChild(children).gameObject.SetActive(true);
                }
                if (Enemies[i].transform.GetChild(children).name == "Canvas")
                {
                    Enemies[i].transform.GetChild(children).gameObject.SetActive(true);
                }
            }
        }

        // Effect objects are re-enabled component by component rather than reactivated, because
        // they were never deactivated; that is what keeps them findable by tag here.
        GameObject[] BuffDemages = GameObject.FindGameObjectsWithTag("BuffDemage");
        for (int i = 0; i < BuffDemages.Length; i++)
        {
            BuffDemages[i].GetComponent<SpriteRenderer>().enabled = true;
            BuffDemages[i].GetComponent<BuffDemage>().enabled = true;
            // BuffDemage objects may lack an Animator, and FreezeSkill objects may lack
            // BuffFreeze; the other groups require every listed component.
            if (BuffDemages[i].GetComponent<Animator>() != null)
            {
                BuffDemages[i].GetComponent<Animator>().enabled = true;
            }
        }

        GameObject[] FreezeSkills = GameObject.FindGameObjectsWithTag("FreezeSkill");
        for (int i = 0; i < FreezeSkills.Length; i++)
        {
            FreezeSkills[i].GetComponent<SpriteRenderer>().enabled = true;
            FreezeSkills[i].GetComponent<Animator>().enabled = true;
            if (FreezeSkills[i].GetComponent<BuffFreeze>() != null)
            {
                FreezeSkills[i].GetComponent<BuffFreeze>().enabled = true;
            }
        }

        GameObject[] BuffReduceDefenses = GameObject.FindGameObjectsWithTag("BuffReduceDefense");
        for (int i = 0; i < BuffReduceDefenses.Length; i++)
        {
            BuffReduceDefenses[i].GetComponent<SpriteRenderer>().enabled = true;
            BuffReduceDefenses[i].GetComponent<Animator>().enabled = true;
            BuffReduceDefenses[i].GetComponent<BuffReduceDefense>().enabled = true;
        }

        GameObject[] BuffReduceSpeeds = GameObject.FindGameObjectsWithTag("BuffReduceSpeed");
        for (int i = 0; i < BuffReduceSpeeds.Length; i++)
        {
            BuffReduceSpeeds[i].GetComponent<SpriteRenderer>().enabled = true;
            BuffReduceSpeeds[i].GetComponent<Animator>().enabled = true;
            BuffReduceSpeeds[i].GetComponent<BuffReduceSpeed>().enabled = true;
        }

        // Damage areas also get their Collider2D back, so they can register overlaps again.
        GameObject[] DemageAreas = GameObject.FindGameObjectsWithTag("DemageArea");
        for (int i = 0; i < DemageAreas.Length; i++)
        {
            DemageAreas[i].GetComponent<SpriteRenderer>().enabled = true;
            DemageAreas[i].GetComponent<Animator>().enabled = true;
            DemageAreas[i].GetComponent<BuffDemageArea>().enabled = true;
            DemageAreas[i].GetComponent<Collider2D>().enabled = true;
        }

        // Returns the HUD to the closed layout, in which the world map, credit and sound buttons
        // are hidden at every tutorial step.
        SettingOpen.SetActive(true);
        SettingClose.SetActive(false);
        ButtonCredit.SetActive(false);
        ButtonWorldMap.SetActive(false);
        ButtonSound.GetComponent<Image>().enabled = false;
    }

    /// <summary>
    /// Pauses the battle and shows the menu; the tutorial counter is read a second time at the end,
    /// after this method may have changed it.
    /// </summary>
    public void MenuSettingOpen()
    {
        buttonSound.Play();

        PlayerPrefs.SetInt("Battle", 0);
        // Opening advances the tutorial only at steps 6 and 13, e.g. 13 becomes 14.
        int Check = PlayerPrefs.GetInt("Tutorial");
        if (Check == 6)
        {
            PlayerPrefs.SetInt("Tutorial", 7);
        }
        if (Check == 13)
        {
            PlayerPrefs.SetInt("Tutorial", 14);
        }

        menuSetting = true;
        BlackScreen.SetActive(true);
        SkillPlayer.SetActive(false);
        ButtonMenu.SetActive(false);
        ButtonAchievement.SetActive(false);
        ButtonDoubleSpeed.SetActive(false);
        // GameObject.Find returns only an active object with exactly this name; if there is none,
        // the next line throws.
        GameObject GemTree = GameObject.Find("TreeGem");
        GemTree.GetComponent<Collider2D>().enabled = false;

        //control for dead enemy
        Enemies = GameObject.FindGameObjectsWithTag("Enemy");

        ///set on upgrade button
        GameObject[] CanvasPets = GameObject.FindGameObjectsWithTag("Canvas Pet");
        // Uses the same child-name scan as MenuSettingClose, with every flag set to true so the
        // pet level-up controls become visible and clickable.
        for (int i = 0; i < CanvasPets.Length; i++)
        {
            for (int children = 0; children < CanvasPets[i].transform.childCount; children++)
            {
                if (CanvasPets[i].transform.GetChild(children).name == "ButtonLevelUp")
                {
                    CanvasPets[i].transform.GetChild(children).GetComponent<Image>().enabled = true;
                    CanvasPets[i].transform.GetChild(children).GetComponent<Button>().interactable = true;
                    CanvasPets[i].transform.GetChild(children).GetComponentInChildren<Text>().enabled = true;
                }
                if (CanvasPets[i].transform.GetChild(children).name == "LevelText")
                {
                    CanvasPets[i].transform.GetChild(children).GetComponent<Text>().enabled = true;
                }
            }
        }

        // Shows every cached floor canvas; from the next Update on, PetOnFloor hides the canvas of
        // any floor a pet stands on.
        for (int i = 0; i < Floor.Length; i++)
        {
            Floor[i].transform.Find("Canvas").gameObject.SetActive(true);
        }

        // Enemies are frozen by disabling scripts and the collider instead of deactivating the
        // enemy, so the tag search in MenuSettingClose can still find them.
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
            if (Enemies[i].GetComponent<PathFinderEnemyBossAttackFreeze>() != null)
            {
                Enemies[i].GetComponent<PathFinderEnemyBossAttackFreeze>().enabled = false;
            }
            if (Enemies[i].GetComponent<PathFinderEnemyBossBuffSpeed>() != null)
            {
                Enemies[i].GetComponent<PathFinderEnemyBossBuffSpeed>().enabled = false;
            }

            for (int children = 0; children < Enemies[i].transform.childCount; children++)
            {
                if (Enemies[i].transform.GetChild(children).tag == "SpineEnemy")
                {
                    Enemies[i].transform.GetChild(children).gameObject.SetActive(false);
                }
                if (Enemies[i].transform.GetChild(children).name == "Canvas")
                {
                    Enemies[i].transform.GetChild(children).gameObject.SetActive(false);
                }
            }
        }

        // Effect objects stay active but lose their renderer, animation and behaviour, which keeps
        // them findable by tag when the menu closes.
        GameObject[] BuffDemages = GameObject.FindGameObjectsWithTag("BuffDemage");
        for (int i = 0; i < BuffDemages.Length; i++)
        {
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

        GameObject[] BuffReduceDefenses = GameObject.FindGameObjectsWithTag("BuffReduceDefense");
        for (int i = 0; i < BuffReduceDefenses.Length; i++)
        {
            BuffReduceDefenses[i].GetComponent<SpriteRenderer>().enabled = false;
            BuffReduceDefenses[i].GetComponent<Animator>().enabled = false;
            BuffReduceDefenses[i].GetComponent<BuffReduceDefense>().enabled = false;
        }

        GameObject[] BuffReduceSpeeds = GameObject.FindGameObjectsWithTag("BuffReduceSpeed");
        for (int i = 0; i < BuffReduceSpeeds.Length; i++)
        {
            BuffReduceSpeeds[i].GetComponent<SpriteRenderer>().enabled = false;
            BuffReduceSpeeds[i].GetComponent<Animator>().enabled = false;
            BuffReduceSpeeds[i].GetComponent<BuffReduceSpeed>().enabled = false;
        }

        // With the Collider2D disabled, damage areas stop registering overlaps while the menu is
        // open.
        GameObject[] DemageAreas = GameObject.FindGameObjectsWithTag("DemageArea");
        for (int i = 0; i < DemageAreas.Length; i++)
        {
            DemageAreas[i].GetComponent<SpriteRenderer>().enabled = false;
            DemageAreas[i].GetComponent<Animator>().enabled = false;
            DemageAreas[i].GetComponent<BuffDemageArea>().enabled = false;
            DemageAreas[i].GetComponent<Collider2D>().enabled = false;
        }

        SettingOpen.SetActive(false);
        SettingClose.SetActive(true);

        // The counter is read after this method's own update, e.g. at Tutorial 15 these buttons
        // stay hidden, closing sets 16, and the next open shows them.
        Check = PlayerPrefs.GetInt("Tutorial");
        if (Check > 15)
        {
            ButtonCredit.SetActive(true);
            ButtonWorldMap.SetActive(true);
            ButtonSound.GetComponent<Image>().enabled = true;
        }
    }
    /// <summary>
    /// For each floor, hides its Canvas when a pet's position equals the floor's position and shows
    /// it otherwise; Vector3 == allows only a tiny tolerance, so a pet must sit on the floor's
    /// exact position.
    /// </summary>
    void PetOnFloor()
    {
        Pet = GameObject.FindGameObjectsWithTag("Pet");
        Floor = GameObject.FindGameObjectsWithTag("Floor");

        for (int i = 0; i < Floor.Length; i++)
        {
            for (int j = 0; j < Pet.Length; j++)
            {
                if (Floor[i].transform.position == Pet[j].transform.position)
                {
                    Floor[i].transform.Find("Canvas").gameObject.SetActive(false);
                    // Pushing j past the end stops the pet scan at the first match, so a later pet
                    // that does not match cannot show the canvas again. With no pets the inner
                    // loop never runs and the canvas keeps its previous state.
                    j = Pet.Length;
                }
                else
                {
                    Floor[i].transform.Find("Canvas").gameObject.SetActive(true);
                }
            }
        }
    }
}
