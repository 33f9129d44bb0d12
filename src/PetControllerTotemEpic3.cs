/*
 * Runs a totem pet that raises the attack-speed percentage of pets whose bodies touch its trigger,
 * and handles its level-up purchase and status display. Start loads level, price, attack power and
 * the base buff percentage from PlayerPrefs, and saves a default when a key is absent. Each frame
 * Update rebuilds percentageBuffSpeed from the saved base plus level and grade bonuses, runs the
 * charge timer during battle, and copies percentageBuffAttackSpeed to the last PetBody touched.
 * The trigger callbacks push the same value to every overlapping PetBody. ButtonLevelUp spends
 * saved coins, and ButtonStatus fills the shared status board outside battle.
 */
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class PetControllerTotemEpic3 : MonoBehaviour
{

    private AudioSource buttonSound;
	public GameObject SkillAura;
    public GameObject SkillAuraTotem;
    public GameObject totemEffect;


    private GameObject target;


    public float startAtkPower;
    public float AtkPower;
    public float lvUpAtkPower;
    public string keyPetPowerUp;

    public float attackSpeed;
    public float attackDelay;
    public float attackSkillSpeed;
    public float attackSkillDelay;

    /// <summary>
    /// Buff percentage including the level and grade bonuses; it is rebuilt every frame from the
    /// saved base, so a value assigned from outside lasts at most one frame.
    /// </summary>
    public float percentageBuffSpeed;
    /// <summary>
    /// Value actually handed to PetBody: equal to percentageBuffSpeed while charging, and that plus
    /// 5 during the 5 seconds after a charge fires.
    /// </summary>
    public float percentageBuffAttackSpeed;
    public float lvUpPercentageBuffSpeed;
    public string keyPercentageBuffSpeed;
    /// <summary>
    /// Seconds between charges; buffSkillDelay counts down from this and is reset to it each time
    /// the charge fires.
    /// </summary>
    public float startBuffSkillDelay;
    public float buffSkillDelay;
    public bool buffSkill;

    public int level = 1;
    /// <summary>
    /// Level the level bonus was last computed for; because it starts at 0, the first Update
    /// computes the bonus even at level 1.
    /// </summary>
    public int levelCurrently;
    public float levelPetBonusPercentage;
    public Text levelText;
    public string keyPetLevel;

    public int increasePriceLevelUp;
    public int priceLevelUp;
    public int startPriceLevelUp;
    public Text priceLevelUpText;
    public string keyPriceLevelUp;
    private float coin;
    /// <summary>
    /// Set at level 10; it blocks further purchases and shows MAX in place of the price.
    /// </summary>
    public bool maxLevel;

    public GameObject CharacterSpine;
    private SkeletonAnimation myAnim;

    public bool skill;
    public bool petTouched;
    public int battle;


    private float gradePetTemp;
    /// <summary>
    /// Grade from PetParameter that bonusPercentageGradePet was last computed for.
    /// </summary>
    private float gradePet;
    public float bonusPercentageGradePet;

    void Start()
    {
        buttonSound = GetComponent<AudioSource>();
        myAnim = GetComponentInChildren<SkeletonAnimation>();
        // Each stat follows one pattern: use the saved value if present, otherwise take the
        // inspector start value and save it, so later reads of the key, such as in ButtonLevelUp,
        // find it.
        if (PlayerPrefs.HasKey(keyPetPowerUp))
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
        }
        else
        {
            AtkPower = startAtkPower;
            PlayerPrefs.SetFloat(keyPetPowerUp, AtkPower);
        }

        if (PlayerPrefs.HasKey(keyPriceLevelUp))
        {
            priceLevelUp = PlayerPrefs.GetInt(keyPriceLevelUp);
        }
        else
        {
            priceLevelUp = startPriceLevelUp;
            PlayerPrefs.SetInt(keyPriceLevelUp, priceLevelUp);

        }
        if (PlayerPrefs.HasKey(keyPetLevel))
        {
            level = PlayerPrefs.GetInt(keyPetLevel);
        }
        else
        {
            level = 1;
            PlayerPrefs.SetInt(keyPetLevel, level);
        }
        // A saved level of 10 means no further upgrades are offered.
        if (level == 10)
        {
            maxLevel = true;
        }
        if (PlayerPrefs.HasKey(keyPercentageBuffSpeed))
        {
            percentageBuffSpeed = PlayerPrefs.GetFloat(keyPercentageBuffSpeed);
        }
        else
        {
            // Default base buff of 2 percent, used only when nothing was saved yet.
            percentageBuffSpeed = 2;
            PlayerPrefs.SetFloat(keyPercentageBuffSpeed, percentageBuffSpeed);
        }


        levelText.text = "Lv" + level;
        // The charge timer starts full on every load rather than resuming a saved remainder.
        buffSkillDelay = startBuffSkillDelay;

    }

    void Update()
    {
        // Runs first so the charge code below works with a percentage that reflects the current
        // level and grade.
        BonusPercentageBuffPet();



        if (maxLevel)
        {
            priceLevelUpText.text = "MAX";
        }
        else
        {
            priceLevelUpText.text = priceLevelUp.ToString("F0");
        }

        // The animation name is set every frame; it shows Skill for as long as PetSkillDelay keeps
        // skill true.
        if (skill)
        {
            myAnim.loop = true;
            myAnim.AnimationName = "Skill";
        }
        else
        {
            myAnim.loop = true;
            myAnim.AnimationName = "Idle";
        }

        // Battle state is read from PlayerPrefs every frame, and ButtonStatus relies on this
        // cached value.
        battle = PlayerPrefs.GetInt("Battle");

        // The countdown runs only in battle while the pet is not frozen, so freezing pauses it
        // without resetting it.
        if (battle > 0 && GetComponent<PetParameter>().attackFreeze == false)
        {
            // While a charge is active, buffSkill is true and the delay has been reset above 0, so
            // neither branch runs and the boosted value holds until PetSkillDelay clears
            // buffSkill. Example: with startBuffSkillDelay 10, the pet gives the base value for 10
            // s, then base + 5 for 5 s, then the countdown starts again.
            if (buffSkillDelay > 0 && buffSkill == false)
            {
                buffSkillDelay -= 1 * Time.deltaTime;
                percentageBuffAttackSpeed = percentageBuffSpeed;
            }
            else if(buffSkillDelay <= 0)
            {
                buffSkill = true;
                // Resetting buffSkillDelay below keeps this branch from firing again next frame,
                // provided startBuffSkillDelay is positive.
                StartCoroutine(PetSkillDelay());
                percentageBuffAttackSpeed = percentageBuffSpeed + 5;
                buffSkillDelay = startBuffSkillDelay;

            }
        }

        // target is the last PetBody seen by either trigger callback, and only that one gets this
        // per-frame update.
        if (target != null)
        {
            target.GetComponent<PetBody>().percentageBuffAttackSpeed = percentageBuffAttackSpeed;
        }

        // Disabling the SkeletonAnimation freezes the pose while attackFreeze is set.
        if (GetComponent<PetParameter>().attackFreeze)
        {
            myAnim.GetComponent<SkeletonAnimation>().enabled = false;
        }
        else
        {
            myAnim.GetComponent<SkeletonAnimation>().enabled = true;
        }
    }

    /// <summary>
    /// Called for every overlapping PetBody on each physics step; it flags the pet as buffed and
    /// syncs its percentage, so all adjacent pets get the value and not only target.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "PetBody")
        {
            target = other.gameObject;
            other.GetComponent<PetBody>().buffAttackSpeedUp = true;

            if(other.GetComponent<PetBody>().percentageBuffAttackSpeed != percentageBuffAttackSpeed)
            {
                other.GetComponent<PetBody>().percentageBuffAttackSpeed = percentageBuffAttackSpeed;
            }

        }

    }

    /// <summary>
    /// Spawns one effect per entering pet and gives it this totem through its Totem field.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "PetBody")
        {
            target = other.gameObject;
            GameObject InsTotemEffect = Instantiate(totemEffect, target.transform.position, Quaternion.identity);
            InsTotemEffect.GetComponent<TotemEffect>().Totem = this.gameObject;
        }

    }

    /// <summary>
    /// Keeps skill and buffSkill true for 5 seconds and removes the aura at the same moment; this
    /// sets how long the boosted percentage and the Skill animation last.
    /// </summary>
    IEnumerator PetSkillDelay()
    {
        skill = true;
        GameObject skillAura = Instantiate(SkillAuraTotem, transform.position, transform.rotation) as GameObject;
        Destroy(skillAura, 5.0f);
        yield return new WaitForSeconds(5);
        skill = false;
        buffSkill = false;
    }

    /// <summary>
    /// The price is reread from PlayerPrefs instead of using the field; Start has ensured the key
    /// exists.
    /// </summary>
    public void ButtonLevelUp()
    {
        priceLevelUp = PlayerPrefs.GetInt(keyPriceLevelUp);

        buttonSound.Play();
        // Without a Coin key, coin keeps its previous value, which starts at 0.
        if (PlayerPrefs.HasKey("Coin"))
        {
            coin = PlayerPrefs.GetFloat("Coin");
        }
        if (maxLevel == false)
        {
            // Example: coin 250, price 100 and increasePriceLevelUp 50 leave coin 150, one more
            // level and a next price of 150. The new level reaches the buff in the next Update
            // through BonusPercentageBuffPet.
            if (coin >= priceLevelUp)

            {
                level += 1;
                PlayerPrefs.SetInt(keyPetLevel, level);

                if (level >= 10)
                {
                    maxLevel = true;
                }
                levelText.text = "Lv" + level;
                coin -= priceLevelUp;
                PlayerPrefs.SetFloat("Coin", coin);
                priceLevelUp += increasePriceLevelUp;
                PlayerPrefs.SetInt(keyPriceLevelUp, priceLevelUp);
                // Short-lived level-up aura, removed after half a second.
                GameObject SkillAura1 = Instantiate(SkillAura, transform.position, transform.rotation) as GameObject;
                Destroy(SkillAura1, 0.5f);
            }
        }
    }

    public void ButtonStatus()
    {
        // battle is the value cached by the latest Update.
        if (battle == 0)
        {
            // StartCoroutine runs StatusDelay at once up to its yield, so every pet's range and
            // every upgrade canvas are hidden before the lines below show this pet's range again.
            StartCoroutine(StatusDelay());
            petTouched = true;
            StatusOnBoard();
        }
        // Runs in battle too, so this pet's range indicator appears whenever the button is
        // pressed.
        transform.Find("RangeOfAttack").gameObject.SetActive(true);
        transform.Find("RangeOfAttack").GetComponent<Animator>().enabled = true;

    }


    /// <summary>
    /// Hides the RangeOfAttack child of every Pet-tagged object and every upgrade canvas, then
    /// writes this pet's details to the board; nothing follows the 0.1 s wait.
    /// </summary>
    IEnumerator StatusDelay()
    {
        GameObject[] Pet = GameObject.FindGameObjectsWithTag("Pet");
        for (int i = 0; i < Pet.Length; i++)
        {
            Pet[i].transform.Find("RangeOfAttack").gameObject.SetActive(false);
            Pet[i].transform.Find("RangeOfAttack").GetComponent<Animator>().enabled = false;

        }
        GameObject[] CvUpgrade = GameObject.FindGameObjectsWithTag("CanvasUpgradePet");

        for (int i = 0; i < CvUpgrade.Length; i++)
        {
            CvUpgrade[i].gameObject.SetActive(false);

        }
        // Expects an object tagged BoardStatus to exist; StatusOnBoard writes these same fields
        // again.
        GameObject StatusBoard = GameObject.FindGameObjectWithTag("BoardStatus");
        StatusBoard.GetComponent<global::StatusBoard>().namePet = GetComponent<PetParameter>().namePet;
        StatusBoard.GetComponent<global::StatusBoard>().classPetNumb = GetComponent<PetParameter>().classPet;
        StatusBoard.GetComponent<global::StatusBoard>().levelPet = level;
        StatusBoard.GetComponent<global::StatusBoard>().gradePetNumb = GetComponent<PetParameter>().gradePet;
        StatusBoard.GetComponent<global::StatusBoard>().powerPet = AtkPower;
        StatusBoard.GetComponent<global::StatusBoard>().speedPet = attackSpeed;
        // The +5 in the text matches the boost added when the charge fires.
        StatusBoard.GetComponent<global::StatusBoard>().skillPet = "Boosts Speed adjacent Pets " + percentageBuffSpeed + "% and +" + 5 + "% when charged";

        yield return new WaitForSeconds(0.1f);

    }

	/// <summary>
	/// Writes this pet's details to the board and enables the Image and Text on each direct child
	/// of the board so the board becomes visible; in battle it does nothing.
	/// </summary>
	void StatusOnBoard()
    {
        GameObject StatusBoard = GameObject.FindGameObjectWithTag("BoardStatus");
        if (battle == 0)
        {
            StatusBoard.GetComponent<global::StatusBoard>().namePet = GetComponent<PetParameter>().namePet;
            StatusBoard.GetComponent<global::StatusBoard>().classPetNumb = GetComponent<PetParameter>().classPet;
            StatusBoard.GetComponent<global::StatusBoard>().levelPet = level;
            StatusBoard.GetComponent<global::StatusBoard>().gradePetNumb = GetComponent<PetParameter>().gradePet;
            StatusBoard.GetComponent<global::StatusBoard>().powerPet = AtkPower;
            StatusBoard.GetComponent<global::StatusBoard>().speedPet = attackSpeed;
            StatusBoard.GetComponent<global::StatusBoard>().skillPet = "Boosts Speed adjacent Pets " + percentageBuffSpeed + "% and +" + 5 + "% when charged";

            for (int i = 0; i < StatusBoard.transform.childCount; i++)
            {
                if (StatusBoard.transform.GetChild(i).GetComponent<Image>() != null)
                {
                    StatusBoard.transform.GetChild(i).GetComponent<Image>().enabled = true;
                }
                if (StatusBoard.transform.GetChild(i).GetComponent<Text>() != null)
                {
                    StatusBoard.transform.GetChild(i).GetComponent<Text>().enabled = true;
                }
            }
        }




    }

    /// <summary>
    /// Level bonus = (level - 1) * lvUpPercentageBuffSpeed; grade bonus = (level bonus + saved
    /// base) * (grade - 1) * 10 / 100; the result is saved base + both. Example: base 2, lvUp 0.5,
    /// level 3 and grade 2 give a level bonus of 1, a grade bonus of 0.3 and a total of 3.3. Grade
    /// 1 adds nothing.
    /// </summary>
    void BonusPercentageBuffPet()
    {
        if (level != levelCurrently)
        {
            levelCurrently = level;
            levelPetBonusPercentage = ((levelCurrently - 1) * lvUpPercentageBuffSpeed);
            // The grade bonus below is taken again with the new level bonus.
            gradePet = 0;

        }

        gradePetTemp = GetComponent<PetParameter>().gradePet;

        // The grade bonus is recomputed when the grade or the level changes.
        if (gradePetTemp != gradePet)
        {
            // The grade formula uses the saved base and not last frame's total.
            percentageBuffSpeed = PlayerPrefs.GetFloat(keyPercentageBuffSpeed);
            gradePet = gradePetTemp;
            bonusPercentageGradePet = ((levelPetBonusPercentage + percentageBuffSpeed) * ((gradePet - 1) * 10)) / 100;



        }

        // Rebuilt from the saved base every frame, so each bonus is added once and never piles up.
        percentageBuffSpeed = PlayerPrefs.GetFloat(keyPercentageBuffSpeed);
        percentageBuffSpeed = percentageBuffSpeed + levelPetBonusPercentage + bonusPercentageGradePet;

    }



}
