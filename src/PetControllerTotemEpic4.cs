/*
 * Runs a totem pet that raises the attack-boost percentage of pets whose bodies touch its trigger,
 * and handles its level-up purchase and status display. Start loads saved stats or saves defaults.
 * Each frame Update rebuilds percentageBuffAttack from the saved base plus level and grade
 * bonuses, runs the charge timer during battle, and copies percentageBuffBoostAttack to the last
 * touched PetBody. The trigger callbacks push it to every overlapping PetBody. ButtonLevelUp
 * spends saved coins, and ButtonStatus fills the shared status board outside battle.
 */
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class PetControllerTotemEpic4 : MonoBehaviour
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
    /// Boost percentage with the level and grade bonuses; it is recomputed from the saved base
    /// every frame.
    /// </summary>
    public float percentageBuffAttack;
    /// <summary>
    /// Value handed to PetBody: percentageBuffAttack while charging, and 5 more during the 5
    /// seconds after a charge fires.
    /// </summary>
    public float percentageBuffBoostAttack;
    public float lvUpPercentageBuffAttack;
    public string keyPercentageBuffAttack;
    /// <summary>
    /// Seconds between charges; buffSkillDelay counts down from it and is reset to it when a charge
    /// fires.
    /// </summary>
    public float startBuffSkillDelay;
    public float buffSkillDelay;
    public bool buffSkill;

    public int level = 1;
    /// <summary>
    /// Starts at 0, so the first Update computes the level bonus even at level 1.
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

    public GameObject CharacterSpine;
    private SkeletonAnimation myAnim;

    public bool skill;
    public bool petTouched;
    public int battle;


    private float gradePetTemp;
    /// <summary>
    /// Grade from PetParameter that the grade bonus was last computed for.
    /// </summary>
    private float gradePet;
    public float bonusPercentageGradePet;

    void Start()
    {
        buttonSound = GetComponent<AudioSource>();
        myAnim = GetComponentInChildren<SkeletonAnimation>();
        // Saved values win; when a key is missing, the start value is used and saved so that later
        // reads of the key find it.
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
        if (PlayerPrefs.HasKey(keyPercentageBuffAttack))
        {
            percentageBuffAttack = PlayerPrefs.GetFloat(keyPercentageBuffAttack);
        }
        else
        {
            // Default base boost of 15 percent, used only when nothing was saved yet.
            percentageBuffAttack = 15;
            PlayerPrefs.SetFloat(keyPercentageBuffAttack, percentageBuffAttack);
        }


        levelText.text = "Lv" + level;
        // The charge countdown starts full on every load.
        buffSkillDelay = startBuffSkillDelay;

    }

    void Update()
    {
        // Runs first so the charge code below sees the percentage for the current level and grade.
        BonusPercentageBuffPet();


        priceLevelUpText.text = priceLevelUp.ToString("F0");

        // Shows the Skill animation while PetSkillDelay keeps skill true, and Idle otherwise.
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

        // Battle state comes from PlayerPrefs every frame; ButtonStatus uses this cached value.
        battle = PlayerPrefs.GetInt("Battle");

        // Freezing pauses the countdown without resetting it.
        if (battle > 0 && GetComponent<PetParameter>().attackFreeze == false)
        {
            // While a charge is active, buffSkill is true and the delay is above 0, so neither
            // branch runs and the boosted value stays until PetSkillDelay ends. Example:
            // startBuffSkillDelay 8 gives 8 s at the base value, then 5 s at base + 5.
            if (buffSkillDelay > 0 && buffSkill == false)
            {
                buffSkillDelay -= 1 * Time.deltaTime;
                percentageBuffBoostAttack = percentageBuffAttack;
            }
            else if(buffSkillDelay <= 0)
            {
                buffSkill = true;
                StartCoroutine(PetSkillDelay());
                percentageBuffBoostAttack = percentageBuffAttack + 5;
                // Resetting the delay keeps the charge from firing again next frame when
                // startBuffSkillDelay is positive.
                buffSkillDelay = startBuffSkillDelay;

            }
        }

        // Only the last PetBody seen by a trigger callback is updated here.
        if (target != null)
        {
            target.GetComponent<PetBody>().percentageBuffBoostAttack = percentageBuffBoostAttack;
        }

        // The pose stops while attackFreeze is set because the skeleton component is disabled.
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
    /// Called for each overlapping PetBody on every physics step, so all adjacent pets are flagged
    /// and synced, not just target.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "PetBody")
        {
            target = other.gameObject;
            other.GetComponent<PetBody>().buffBoostAttack = true;

            if(other.GetComponent<PetBody>().percentageBuffBoostAttack != percentageBuffBoostAttack)
            {
                other.GetComponent<PetBody>().percentageBuffBoostAttack = percentageBuffBoostAttack;
            }

        }

    }

    /// <summary>
    /// One effect is spawned per entering pet and told which totem it belongs to.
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
    /// The 5-second wait sets how long the boost and the Skill animation last; the aura is
    /// destroyed at the same time.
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
    /// The price is reread from PlayerPrefs; Start has ensured the key exists.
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
        // Each purchase adds one level; this method checks no upper limit. Example: coin 300,
        // price 120 and increase 40 leave coin 180 and a next price of 160. The new level reaches
        // the boost in the next Update.
        if (coin >= priceLevelUp)

        {
            level += 1;
            PlayerPrefs.SetInt(keyPetLevel, level);
            levelText.text = "Lv" + level;
            coin -= priceLevelUp;
            PlayerPrefs.SetFloat("Coin", coin);
            priceLevelUp += increasePriceLevelUp;
            PlayerPrefs.SetInt(keyPriceLevelUp, priceLevelUp);
            // Level-up aura, destroyed after half a second.
            GameObject SkillAura1 = Instantiate(SkillAura, transform.position, transform.rotation) as GameObject;
            Destroy(SkillAura1, 0.5f);
        }
    }
    public void ButtonStatus()
    {
        // Uses the battle value cached by the latest Update.
        if (battle == 0)
        {
            // StatusDelay runs at once up to its yield, hiding every pet's range before this pet's
            // range is shown again below.
            StartCoroutine(StatusDelay());
            petTouched = true;
            StatusOnBoard();
        }
        // Runs in battle too, so the range indicator appears on every press.
        transform.Find("RangeOfAttack").gameObject.SetActive(true);
        transform.Find("RangeOfAttack").GetComponent<Animator>().enabled = true;

    }

    /// <summary>
    /// Hides the RangeOfAttack child of every Pet-tagged object and every upgrade canvas, then
    /// writes this pet's details to the BoardStatus object; nothing follows the wait.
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
        GameObject StatusBoard = GameObject.FindGameObjectWithTag("BoardStatus");
        StatusBoard.GetComponent<global::StatusBoard>().namePet = GetComponent<PetParameter>().namePet;
        StatusBoard.GetComponent<global::StatusBoard>().classPetNumb = GetComponent<PetParameter>().classPet;
        StatusBoard.GetComponent<global::StatusBoard>().levelPet = level;
        StatusBoard.GetComponent<global::StatusBoard>().gradePetNumb = GetComponent<PetParameter>().gradePet;
        StatusBoard.GetComponent<global::StatusBoard>().powerPet = AtkPower;
        StatusBoard.GetComponent<global::StatusBoard>().speedPet = attackSpeed;
        // The +5 in the text matches the boost added when the charge fires.
        StatusBoard.GetComponent<global::StatusBoard>().skillPet = "Boosts Attack adjacent Pets " + percentageBuffAttack + "% and +" + 5 + "% when charged";

        yield return new WaitForSeconds(0.1f);

    }

	/// <summary>
	/// Outside battle, writes this pet's details and enables the Image and Text of each direct
	/// child of the board to show it.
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
            StatusBoard.GetComponent<global::StatusBoard>().skillPet = "Boosts Attack adjacent Pets " + percentageBuffAttack + "% and +" + 5 + "% when charged";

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
	    /// Level bonus = (level - 1) * lvUpPercentageBuffAttack; grade bonus = (level bonus + saved
	    /// base) * (grade - 1) * 10 / 100; the result is saved base + both. Example: base 15, lvUp
	    /// 1, level 4 and grade 3 give 3, (3 + 15) * 20 / 100 = 3.6 and a total of 21.6.
	    /// </summary>
	    void BonusPercentageBuffPet()
    {
        if (level != levelCurrently)
        {
            levelCurrently = level;
            levelPetBonusPercentage = ((levelCurrently - 1) * lvUpPercentageBuffAttack);
            // The grade bonus below is taken again with the new level bonus.
            gradePet = 0;

        }

        gradePetTemp = GetComponent<PetParameter>().gradePet;

        // The grade bonus is recomputed when the grade or the level changes.
        if (gradePetTemp != gradePet)
        {
            // The grade formula uses the saved base, not last frame's total.
            percentageBuffAttack = PlayerPrefs.GetFloat(keyPercentageBuffAttack);
            gradePet = gradePetTemp;
            bonusPercentageGradePet = ((levelPetBonusPercentage + percentageBuffAttack) * ((gradePet - 1) * 10)) / 100;



        }

        // Restarting from the saved base every frame keeps the bonuses from piling up.
        percentageBuffAttack = PlayerPrefs.GetFloat(keyPercentageBuffAttack);
        percentageBuffAttack = percentageBuffAttack + levelPetBonusPercentage + bonusPercentageGradePet;

    }

}
