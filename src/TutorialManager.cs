/*
 * Runs a step-based tutorial whose progress lives in the PlayerPrefs key "Tutorial", with the
 * "Wave" key choosing which wave's steps apply. Start loads or creates the step and moves a saved
 * step back to a restart point. Update then rereads the step every frame and switches hint hands,
 * panels, buttons, colliders and enemy pathfinding to match it, so other scripts move the tutorial
 * on just by writing the key. Three coroutines run timed chat-balloon sequences and check the step
 * again after their waits. Later blocks in Update can override earlier ones in the same frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour
{
    public GameObject ButtonAchievement;
    public GameObject PanelSummon;
    public GameObject ExitButtonPanelSummon;
    public GameObject ButtonSummonCommonToEpic;
    public GameObject ButtonUseSelectPetCommon1;
    public GameObject PanelSelectPet;
    public GameObject PanelScrollSelectPet;
    public GameObject ButtonCloseSelectPet;
    public GameObject ChatBalloon;
    public GameObject BattleStart;
    public GameObject TreeGem;
    public GameObject ButtonMenu;
    public GameObject ButtonSettingOpen;
    public GameObject ButtonSettingClose;
    /// <summary>
    /// Hint pointers indexed by step; Update uses indices 0 through 9, so the array needs at least
    /// ten entries.
    /// </summary>
    public GameObject[] HandTutorial;
    /// <summary>
    /// Nine pet-choice buttons (indices 0 to 8); only index 4 opens at step 4, and only index 7 at
    /// step 14 on wave 3.
    /// </summary>
    public Button[] ButtonSelectPet;
    public GameObject SkillPlayer;
    /// <summary>
    /// Three skill buttons, disabled by TutorialSecondSummon and enabled again at step 15 on wave
    /// 3.
    /// </summary>
    public GameObject[] ButtonSkill;
    public int wave;
    public int tutorial;
    /// <summary>
    /// Makes the wave-2 level-up coroutine start once per instance, even though its condition holds
    /// for many frames.
    /// </summary>
    public bool tutorWave2;

    void Start()
    {
        // A missing key means a new player, who starts at step 1; the value is saved at once so
        // every later read agrees.
        if (PlayerPrefs.HasKey("Tutorial"))
        {
            tutorial = PlayerPrefs.GetInt("Tutorial");
        }
        else
        {
            tutorial = 1;
            PlayerPrefs.SetInt("Tutorial", tutorial);
        }
        // The int is promoted to float here, so this behaves like tutorial <= 1.
        if (tutorial <= 1f)
        {
            StartCoroutine(TutorialFirstSummon());
        }
        else if (tutorial > 1 && tutorial <= 5)
        {
            // Steps 2 to 5 all reload at 4; for example a saved 3 becomes 4, skipping the summon
            // hints and resuming at pet selection.
            tutorial = 4;
            PlayerPrefs.SetInt("Tutorial", tutorial); 
        }
        wave = PlayerPrefs.GetInt("Wave");
        // Wave-tied reload points: on wave 2, steps 6–7 go to 6 and 8–9 go to 9; on wave 3, 9–10
        // go to 9 and 11–14 go to 13, so a saved 11 on wave 3 is stored as 13.
        if (tutorial >= 6 && tutorial <= 7 && wave == 2)
        {
            tutorial = 6;
            PlayerPrefs.SetInt("Tutorial", tutorial);
        }
        else if (tutorial >= 8 && tutorial <= 9 && wave == 2)
        {
            tutorial = 9;
            PlayerPrefs.SetInt("Tutorial", tutorial);
        }
        if (tutorial >= 9 && tutorial <= 10 && wave == 3)
        {
            tutorial = 9;
            PlayerPrefs.SetInt("Tutorial", tutorial);
        }
        if (tutorial >= 11 && tutorial <= 14 && wave == 3)
        {
            tutorial = 13;
            PlayerPrefs.SetInt("Tutorial", tutorial);
        }
    }

    void Update()
    {
        // Rereading each frame lets other scripts advance the tutorial and keeps the field current
        // for the coroutines' later checks.
        tutorial = PlayerPrefs.GetInt("Tutorial");
        if (tutorial == 3)
        {
            HandTutorial[0].gameObject.SetActive(false);
        }
        // && binds tighter than ||, so this means step 1 with the summon panel open, or step 10
        // with it open on wave 3; the exit stays locked until the step-3/12 block below reopens
        // it.
        if (tutorial == 1 && PanelSummon.activeSelf || tutorial == 10 && PanelSummon.activeSelf && wave == 3)
        {
            ExitButtonPanelSummon.GetComponent<Button>().enabled = false;
            HandTutorial[1].gameObject.SetActive(true);
            HandTutorial[0].gameObject.SetActive(false);
        }
        if (tutorial == 2 && PanelSummon.activeSelf || tutorial == 11 && PanelSummon.activeSelf)
        {
            HandTutorial[1].gameObject.SetActive(false);
        }
        // The else hides hand 2 on every other step, so this pointer shows only while the summon
        // panel is open at step 3 or 12.
        if (tutorial == 3 && PanelSummon.activeSelf || tutorial == 12 && PanelSummon.activeSelf)
        {
            HandTutorial[2].gameObject.SetActive(true);
            ButtonSummonCommonToEpic.GetComponent<Button>().enabled = false;
        }
        else
        {
            HandTutorial[2].gameObject.SetActive(false);
        }
        if (tutorial == 4 && !PanelSelectPet.activeSelf)
        {
            HandTutorial[3].gameObject.SetActive(true);
        }
        // At step 4, hand 3 points while the pet panel is closed, and hand 4 takes over once it
        // opens; the else hides hand 4 on every other step.
        if (tutorial == 4 && PanelSelectPet.activeSelf)
        {
            HandTutorial[3].gameObject.SetActive(false);
            HandTutorial[4].gameObject.SetActive(true);
        }
        else
        {
            HandTutorial[4].gameObject.SetActive(false);
        }
        // Steps above 5 leave the battle start control as it was last set.
        if (tutorial == 5)
        {
            BattleStart.SetActive(true);
            HandTutorial[5].gameObject.SetActive(true);
        }
        else if (tutorial < 5)
        {
            BattleStart.SetActive(false);
        }
        wave = PlayerPrefs.GetInt("Wave");
        // Fires once thanks to tutorWave2; the coroutine checks the step again after its waits.
        if (tutorial == 6 && wave == 2 && tutorWave2 == false)
        {
            tutorWave2 = true;
            StartCoroutine(TutorialLevelUpDelay());
        }
        if (tutorial >= 9 && tutorial <= 10 && wave == 3)
        {
            StartCoroutine(TutorialSecondSummon());
        }
        // Step 7 swaps hand 6 for hand 7 and locks the settings close button; every other step
        // hides hand 7.
        if (tutorial == 7)
        {
            HandTutorial[6].gameObject.SetActive(false);
            HandTutorial[7].gameObject.SetActive(true);
            ButtonSettingClose.GetComponent<Button>().enabled = false;
        }
        else
        {
            HandTutorial[7].gameObject.SetActive(false);
        }
        if (tutorial == 6 && wave < 2)
        {
            ButtonSettingOpen.SetActive(false);
            ButtonMenu.SetActive(false);
        }
        // Forced hidden through step 7; from step 8 on, this script leaves it alone.
        if (tutorial < 8)
        {
            SkillPlayer.SetActive(false);
        }
        // From step 4 through 9 before wave 3, the tree, the pet list scroll and the pet panel
        // close button are locked, so taps follow the pointers.
        if (tutorial > 3 && tutorial < 10 && wave < 3)
        {
            TreeGem.GetComponent<Collider2D>().enabled = false;
            PanelScrollSelectPet.GetComponent<ScrollRect>().enabled = false;
            ButtonCloseSelectPet.GetComponent<Button>().enabled = false;
        }
        // Comes after the step-1 lock above, so at step 3 or 12 the summon exit works again in the
        // same frame.
        if (tutorial == 3 || tutorial == 12)
        {
            ExitButtonPanelSummon.GetComponent<Button>().enabled = true;
        }
        // Step 4 fails both tests of the first branch and lands in the else, where only pet button
        // 4 accepts taps; steps 5, 6 and above 7 keep whatever was last set.
        if (tutorial < 4 || tutorial == 7)
        {
            ButtonSelectPet[0].interactable = false;
            ButtonSelectPet[1].interactable = false;
            ButtonSelectPet[2].interactable = false;
            ButtonSelectPet[3].interactable = false;
            ButtonSelectPet[4].interactable = false;
            ButtonSelectPet[5].interactable = false;
            ButtonSelectPet[6].interactable = false;
            ButtonSelectPet[7].interactable = false;
            ButtonSelectPet[8].interactable = false;
        }
        else if (tutorial == 4)
        {
            ButtonSelectPet[0].interactable = false;
            ButtonSelectPet[1].interactable = false;
            ButtonSelectPet[2].interactable = false;
            ButtonSelectPet[3].interactable = false;
            ButtonSelectPet[4].interactable = true;
            ButtonSelectPet[5].interactable = false;
            ButtonSelectPet[6].interactable = false;
            ButtonSelectPet[7].interactable = false;
            ButtonSelectPet[8].interactable = false;
        }
        // Steps 8 and 9 on wave 2 show and then hide hand 6; step 8 unlocks the settings close
        // button that step 7 locked.
        if (tutorial == 8 && wave == 2)
        {
            HandTutorial[6].gameObject.SetActive(true);
            ButtonSettingClose.GetComponent<Button>().enabled = true;
        }
        if (tutorial == 9 && wave == 2)
        {
            HandTutorial[6].gameObject.SetActive(false);
        }
        if (tutorial == 9 && wave == 3)
        {
            ButtonMenu.GetComponent<Button>().enabled = false;
            ButtonSettingOpen.GetComponent<Button>().enabled = false;
        }
        // Runs every frame, so enemies spawned later are frozen too; each "Enemy"-tagged object
        // needs a PathFinderEnemyCommon component, or GetComponent returns null and the line below
        // throws.
        if (tutorial == 13 && wave == 3)
        {
            HandTutorial[0].gameObject.SetActive(false);
            HandTutorial[6].gameObject.SetActive(true);
            var Enemy = GameObject.FindGameObjectsWithTag("Enemy");
            for (var i = 0; i < Enemy.Length; i++)
            {
                Enemy[i].GetComponent<PathFinderEnemyCommon>().enabled = false;
            }
            ButtonSettingOpen.GetComponent<Button>().enabled = true;
            TreeGem.GetComponent<Collider2D>().enabled = false;
        }
        // Needs the settings close button visible; the else hides hand 8 on every other frame.
        if (tutorial == 14 && wave == 3 && ButtonSettingClose.activeSelf)
        {
            HandTutorial[6].gameObject.SetActive(false);
            HandTutorial[8].gameObject.SetActive(true);
            ButtonSettingClose.GetComponent<Button>().enabled = false;
            ButtonSelectPet[0].interactable = false;
            ButtonSelectPet[1].interactable = false;
            ButtonSelectPet[2].interactable = false;
            ButtonSelectPet[3].interactable = false;
            ButtonSelectPet[4].interactable = false;
            ButtonSelectPet[5].interactable = false;
            ButtonSelectPet[6].interactable = false;
            ButtonSelectPet[7].interactable = true;
            ButtonSelectPet[8].interactable = false;
        }
        else
        {
            HandTutorial[8].gameObject.SetActive(false);
        }
        // Runs after the block above, so if the pet panel is also open, hand 8 is switched off
        // again and hand 9 wins; the panel's scroll, close and use controls are locked.
        if (tutorial == 14 && wave == 3 && PanelSelectPet.activeSelf)
        {
            HandTutorial[8].gameObject.SetActive(false);
            HandTutorial[9].gameObject.SetActive(true);
            PanelScrollSelectPet.GetComponent<ScrollRect>().enabled = false;
            ButtonCloseSelectPet.GetComponent<Button>().enabled = false;
            ButtonUseSelectPetCommon1.GetComponent<Button>().enabled = false;
        }
        // Once the pet panel is closed at step 15, this re-enables the buttons that steps 9 and 14
        // and TutorialSecondSummon disabled.
        if (tutorial == 15 && wave == 3 && !PanelSelectPet.activeSelf)
        {
            HandTutorial[9].gameObject.SetActive(false);
            HandTutorial[6].gameObject.SetActive(true);
            ButtonSettingClose.GetComponent<Button>().enabled = true;
            ButtonMenu.GetComponent<Button>().enabled = true;
            ButtonSkill[0].GetComponent<Button>().enabled = true;
            ButtonSkill[1].GetComponent<Button>().enabled = true;
            ButtonSkill[2].GetComponent<Button>().enabled = true;
        }
        if (tutorial == 16 && wave == 3 && !PanelSelectPet.activeSelf)
        {
            HandTutorial[6].gameObject.SetActive(false);
        }
        // Both tests must hold, so step 16 on wave 2 already leaves the achievement button alone.
        if (tutorial <= 15 && wave <= 3)
        {
            ButtonAchievement.SetActive(false);
        }
    }

    /// <summary>
    /// Runs only at step 1 or lower, and checks the step once: it blocks the tree, fires chat
    /// triggers at 2 s and 7 s, then at 10 s unblocks the tree and shows hand 0.
    /// </summary>
    System.Collections.IEnumerator TutorialFirstSummon()
    {
        if (tutorial <= 1f)
        {
            TreeGem.GetComponent<Collider2D>().enabled = false;
            yield return new WaitForSeconds(2f);
            ChatBalloon.GetComponent<Animator>().SetTrigger("isChatBalloonEnemy1");
            yield return new WaitForSeconds(5f);
            ChatBalloon.GetComponent<Animator>().SetTrigger("isChatBalloonCrystal");
            yield return new WaitForSeconds(3f);
            TreeGem.GetComponent<Collider2D>().enabled = true;
            HandTutorial[0].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Locks the menu, and also the settings opener unless hand 6 already shows; fires a chat
    /// trigger at 10 s and, at 13 s if still on step 6, shows hand 6, hides the balloon and reopens
    /// settings.
    /// </summary>
    System.Collections.IEnumerator TutorialLevelUpDelay()
    {
        ButtonMenu.GetComponent<Button>().interactable = false;
        if (!HandTutorial[6].gameObject.activeSelf)
        {
            ButtonSettingOpen.GetComponent<Button>().interactable = false;
        }
        yield return new WaitForSeconds(9f);
        // Update refreshes the field, so a step advanced during the 9 s wait skips the enemy
        // freeze.
        if (tutorial == 6)
        {
            var Enemy = GameObject.FindGameObjectsWithTag("Enemy");
            for (var i = 0; i < Enemy.Length; i++)
            {
                Enemy[i].GetComponent<PathFinderEnemyCommon>().enabled = false;
            }
        }
        yield return new WaitForSeconds(1f);
        ChatBalloon.GetComponent<Animator>().SetTrigger("isChatBalloonEnemy3");
        yield return new WaitForSeconds(3f);
        if (tutorial == 6)
        {
            HandTutorial[6].gameObject.SetActive(true);
            ChatBalloon.gameObject.SetActive(false);
            if (HandTutorial[6].gameObject.activeSelf)
            {
                ButtonSettingOpen.GetComponent<Button>().interactable = true;
            }
        }
    }

    /// <summary>
    /// Disables the skill buttons and the tree at once; after 7 s, only if still on step 9, it
    /// freezes enemies, and 2 s later points at the tree and re-enables it unless the summon panel
    /// is already open.
    /// </summary>
    System.Collections.IEnumerator TutorialSecondSummon()
    {
        ButtonSkill[0].GetComponent<Button>().enabled = false;
        ButtonSkill[1].GetComponent<Button>().enabled = false;
        ButtonSkill[2].GetComponent<Button>().enabled = false;
        TreeGem.GetComponent<Collider2D>().enabled = false;
        yield return new WaitForSeconds(7f);
        if (tutorial == 9)
        {
            var Enemy = GameObject.FindGameObjectsWithTag("Enemy");
            for (var i = 0; i < Enemy.Length; i++)
            {
                Enemy[i].GetComponent<PathFinderEnemyCommon>().enabled = false;
            }
            yield return new WaitForSeconds(2f);
            if (!PanelSummon.activeSelf)
            {
                HandTutorial[0].gameObject.SetActive(true);
                TreeGem.GetComponent<Collider2D>().enabled = true;
            }
        }
    }
}
