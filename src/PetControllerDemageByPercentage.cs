/*
 * Drives a pet that aims at and fires percentage-damage beams at an enemy inside its trigger
 * circle: the first enemy to enter, or else the living enemy with the lowest HP. Start loads the
 * stored base power, level and level-up price from PlayerPrefs. Each Update then rebuilds the
 * total power from that base plus level, grade and buff bonuses, picks a Spine animation from the
 * flag fields and turns TurretAim toward the target. While the stored Battle value is above zero,
 * Update also counts down to the next shot. The trigger callbacks keep the enemy list and the
 * target current, and the button handlers spend coins on levels and fill the shared status board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;

public class PetControllerDemageByPercentage : MonoBehaviour
{
    /// <summary>
    /// Played by ButtonLevelUp on every press, whether or not the level-up is affordable.
    /// </summary>
    private AudioSource buttonSound;

    public GameObject SkillAura;

    /// <summary>
    /// Copied into the CircleCollider2D radius at Start, so changing it later does not change the
    /// detection range.
    /// </summary>
    public float shootingRange;

    public float fireRate;

    /// <summary>
    /// Degrees per second that TurretAim may turn toward the target.
    /// </summary>
    public float rotateSpeed;
    public GameObject TurretAim;

    /// <summary>
    /// Enemies whose colliders are inside the trigger circle; each enter adds one entry and each
    /// exit removes one.
    /// </summary>
    List<GameObject> enemiesInRadius;
    GameObject target;
    /// <summary>
    /// Running lowest HP seen while searching for a target.
    /// </summary>
    float hpEnemyMax;

    /// <summary>
    /// Seeds the stored base power under keyPetPowerUp on first run only.
    /// </summary>
    public float startAtkPower;
    /// <summary>
    /// Rebuilt every frame from the stored base plus all bonuses; beams receive it as their damage
    /// percentage and the status board shows it with a percent sign.
    /// </summary>
    public float AtkPower;
    public float lvUpAtkPower;
    public string keyPetPowerUp;
    /// <summary>
    /// Seconds between shots; SpeedUpAttack may shorten it from attackSpeedUpTemp.
    /// </summary>
    public float attackSpeed;
    /// <summary>
    /// Countdown in seconds to the next shot, refilled from attackSpeed after each shot starts.
    /// </summary>
    public float attackDelay;
    public bool attack;

    public Rigidbody2D Beam;
    public Transform ShootingPos;

    /// <summary>
    /// Level that levelPetBonusAttack was last computed for; a mismatch with level makes
    /// BonusAttackPet recompute it.
    /// </summary>
    public int levelCurrently;
    public float levelPetBonusAttack;

    public int level = 1;
    public Text levelText;
    public string keyPetLevel;

    public int increasePriceLevelUp;
    public int priceLevelUp;
    public int startPriceLevelUp;
    public Text priceLevelUpText;
    public string keyPriceLevelUp;

    /// <summary>
    /// Coin balance as last read from PlayerPrefs by ButtonLevelUp.
    /// </summary>
    float coin;

    public GameObject CharacterSpine;
    SkeletonAnimation myAnim;
    /// <summary>
    /// Animation flags read by Update in a fixed priority; in this class only attackKiri,
    /// attackBackKiri, idleKiri and idleBackKiri are set.
    /// </summary>
    public bool attackBackKanan;
    public bool attackBackKiri;
    public bool attackKanan;
    public bool attackKiri;
    public bool idleBackKanan;
    public bool idleBackKiri;
    public bool idleKanan;
    public bool idleKiri;
    public bool attackSkill;
    public bool attackSkillBack;
    public bool skill;
    /// <summary>
    /// Tracks which way the mirrored scale of CharacterSpine faces; Flip toggles it.
    /// </summary>
    public bool faceright;
    public bool petTouched;

    /// <summary>
    /// In each bonus group, the Temp field holds the value just read from PlayerPrefs, and the
    /// plain field holds the value the bonus was last computed from.
    /// </summary>
    public float percentageMonsterAttackBoost;
    public float percentageMonsterAttackBoostTemp;
    public float skillboostBonusAttack;

    public float percentageMonsterAttackBoostWithGem;
    public float percentageMonsterAttackBoostWithGemTemp;
    public float skillboostWithGemBonusAttack;

    public float doubleAttackActive;
    public float doubleAttackBonusAttack;
    public bool doubleAttack;

    public float percentageTryAgain;
    public float percentageTryAgainTepm;
    public float tryAgainBonusAttack;

    public float gradePet;
    public float gradePetTemp;
    public float gradePetBonusAttack;

    public float attackBoost;
    public float bonusBuffAttackBoost;
    public bool buffAttackBoost;
    public int bonustryAgain;
    public bool bonusAttcakTryAgain;

    /// <summary>
    /// Unbuffed attackSpeed captured at Start, the base that SpeedUpAttack scales from.
    /// </summary>
    public float attackSpeedUpTemp;

    public float bonusBuffAttackBoostTotem;

    /// <summary>
    /// Cached PlayerPrefs Battle value, refreshed every Update, so ButtonStatus sees the value from
    /// the last frame.
    /// </summary>
    int battle;

    private void Start()
    {
        buttonSound = GetComponent<AudioSource>();
        myAnim = GetComponentInChildren<SkeletonAnimation>();

        // Each stored value is seeded on first run so that later reads of the same key, such as
        // those in BonusAttackPet and ButtonLevelUp, find it.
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
        levelText.text = "Lv" + level;

        enemiesInRadius = new List<GameObject>();
        CircleCollider2D circleCollider2D = GetComponent<CircleCollider2D>();
        // The trigger circle doubles as the detection range for the enemy list.
        circleCollider2D.radius = shootingRange;
        // Starting the countdown full means the first shot waits one whole interval.
        attackDelay = attackSpeed;
        // Read once here; BonusAttackPet applies it at most once per load and clears the stored
        // flag.
        bonustryAgain = PlayerPrefs.GetInt("BonusTryAgain");

        attackSpeedUpTemp = attackSpeed;
    }

    private void Update()
    {
        // Runs first so that the power and the level bonus are current before any shot this frame.
        BonusAttackPet();
        priceLevelUpText.text = priceLevelUp.ToString("F0");
        // The first true flag wins: attack animations, then skill, then idle, with Idle kiri as
        // the fallback; attack animations play once and idles loop.
        if (attackBackKanan == true)
        {
            myAnim.loop = false;
            myAnim.AnimationName = "Attack back kanan";
        }
        else if (attackBackKiri == true)
        {
            myAnim.loop = false;
            myAnim.AnimationName = "Attack back kiri";
        }
        else if (attackKanan == true)
        {
            myAnim.loop = false;
            myAnim.AnimationName = "Attack kanan";
        }
        else if (attackKiri == true)
        {
            myAnim.loop = false;
            myAnim.AnimationName = "Attack kiri";
        }
        else if (attackSkill == true)
        {
            myAnim.loop = false;
            myAnim.AnimationName = "Skill";
        }
        else if (attackSkillBack == true)
        {
            myAnim.loop = false;
            myAnim.AnimationName = "Skill back";
        }
        else if (idleBackKanan == true)
        {
            myAnim.loop = true;
            myAnim.AnimationName = "Idle back kanan";
        }
        else if (idleBackKiri == true)
        {
            myAnim.loop = true;
            myAnim.AnimationName = "Idle back kiri";
        }
        else if (idleKanan == true)
        {
            myAnim.loop = true;
            myAnim.AnimationName = "Idle kanan";
        }
        else if (idleKiri == true)
        {
            myAnim.loop = true;
            myAnim.AnimationName = "Idle kiri";
        }
        else
        {
            myAnim.loop = true;
            myAnim.AnimationName = "Idle kiri";
        }

            if (enemiesInRadius.Count > 0 && target != null)
        {

            // The vector runs from the target to TurretAim, and the added 180 degrees turns it
            // back toward the target: for a target straight to the right, Atan2 gives pi, so 180 +
            // 180 = 360, which points right.
            float AngleRad = Mathf.Atan2(TurretAim.transform.position.y - target.transform.position.y, TurretAim.transform.position.x - target.transform.position.x);

            float angle = (180 / Mathf.PI) * AngleRad + 180;

            // MoveTowardsAngle takes the short way around, so going from 350 to 10 turns through
            // 20 degrees, limited to rotateSpeed degrees per second.
            float r = Mathf.MoveTowardsAngle(TurretAim.transform.localEulerAngles.z, angle, Time.deltaTime * rotateSpeed);
            TurretAim.transform.eulerAngles = new Vector3(0.0f, 0.0f, r);

            // Runs before the countdown below, so the facing flags that PetAttackDelay tests are
            // already set for this frame.
            PositionTurretToTarget();
        }
        battle = PlayerPrefs.GetInt("Battle");
        if (battle > 0)
        {
            // The countdown pauses while skill is set. With attack false or no target it stays at
            // or below zero, so a shot fires on the first frame both are there.
            if (attackDelay > 0f && skill == false)
            {
                attackDelay -= 1 * Time.deltaTime;
            }
            else if (attackDelay <= 0f && skill == false && attack == true && target != null)
            {
                StartCoroutine(PetAttackDelay());
                // The countdown restarts at once, so the interval is measured from the start of
                // the 0.4 s wind-up, not from the shot.
                attackDelay = attackSpeed;
            }
        }

        // Picks the living enemy with the lowest HP, taking the later one in the list on ties:
        // with HP 30, 10 and 10 the third becomes the target. Every outer pass ends on the same
        // result, because the inner pass always reaches the overall minimum.
        if (enemiesInRadius.Count > 0 && target == null)
        {
            for (int i = 0; i < enemiesInRadius.Count; i++)
            {
                if (enemiesInRadius[i].gameObject != null && enemiesInRadius[i].GetComponent<EnemyController>().hp > 0f)
                {
                    hpEnemyMax = enemiesInRadius[i].GetComponent<EnemyController>().hp;
                    for (int j = 0; j < enemiesInRadius.Count; j++)
                    {
                        if (enemiesInRadius[j].gameObject != null && enemiesInRadius[j].GetComponent<EnemyController>().hp > 0f && enemiesInRadius[j].GetComponent<EnemyController>().hp <= hpEnemyMax)
                        {
                            hpEnemyMax = enemiesInRadius[j].GetComponent<EnemyController>().hp;
                            target = enemiesInRadius[j];
                        }
                    }
                }
            }
        }

        // While frozen, attack is forced off; after the freeze it comes back only if enemies
        // remain in range.
        if (GetComponent<PetParameter>().attackFreeze == true)
        {
            attack = false;
        }
        else if (GetComponent<PetParameter>().attackFreeze == false)
        {
            if (enemiesInRadius.Count > 0)
            {
                attack = true;
            }
        }

        if (GetComponent<PetParameter>().attackFreeze == true)
        {
            // Disabling SkeletonAnimation halts the pet's animation for as long as the freeze
            // lasts.
            myAnim.GetComponent<SkeletonAnimation>().enabled =false;
        }
        else
        {
            myAnim.GetComponent<SkeletonAnimation>().enabled = true;
        }

        // Runs last, so a changed attackSpeed takes effect at the next countdown refill.
        SpeedUpAttack();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            // Only the first enemy into an empty circle becomes the target at once. Later ones are
            // only listed, and while frozen even the first is not targeted here; the search in
            // Update picks a target whenever target is null.
            if (enemiesInRadius.Count == 0 && GetComponent<PetParameter>().attackFreeze == false)
            {
                target = other.gameObject;
                attack = true;
            }
            enemiesInRadius.Add(other.gameObject);
        }

    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            enemiesInRadius.Remove(other.gameObject);
            if (enemiesInRadius.Count > 0)
            {
                // The target is cleared and searched again on every exit, even when the enemy
                // leaving was not the target. If no remaining enemy has HP above zero, target
                // stays null.
                target = null;
                for (int i = 0; i < enemiesInRadius.Count; i++)
                {
                    if (enemiesInRadius[i].gameObject != null && enemiesInRadius[i].GetComponent<EnemyController>().hp > 0f)
                    {
                        hpEnemyMax = enemiesInRadius[i].GetComponent<EnemyController>().hp;
                        for (int j = 0; j < enemiesInRadius.Count; j++)
                        {
                            if (enemiesInRadius[j].gameObject != null && enemiesInRadius[j].GetComponent<EnemyController>().hp > 0f && enemiesInRadius[j].GetComponent<EnemyController>().hp <= hpEnemyMax)
                            {
                                hpEnemyMax = enemiesInRadius[j].GetComponent<EnemyController>().hp;
                                target = enemiesInRadius[j];
                            }
                        }
                    }
                }
            }
            else
            {
                target = null;
                attack = false;
            }
        }
    }

    /// <summary>
    /// Picks the attack animation from where the target is: Attack kiri for a target below and
    /// Attack back kiri for one above, with the right side relying on the mirrored scale from Flip.
    /// Each branch shows the aura, fires after 0.4 s and clears its flag 0.1 s later. Facing must
    /// agree with the target's side, which PositionTurretToTarget arranges. If no branch matches,
    /// for example a target level with the pet, nothing fires, although the countdown has already
    /// been refilled.
    /// </summary>
    IEnumerator PetAttackDelay()
    {
        // The target's position is read only here, before the wait, so the branch does not change
        // if the target moves during the wind-up.
        if (target.transform.position.x <= transform.position.x && target.transform.position.y < transform.position.y && faceright == false)
        {
            attackKiri = true;
            GameObject skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
            Destroy(skillAura, 0.5f);
            yield return new WaitForSeconds(0.4f);
            PetAttack();
            yield return new WaitForSeconds(0.1f);
            attackKiri = false;
            yield break;
        }
        if (target.transform.position.x > transform.position.x && target.transform.position.y < transform.position.y && faceright == true)
        {
            attackKiri = true;
            GameObject skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
            Destroy(skillAura, 0.5f);
            yield return new WaitForSeconds(0.4f);
            PetAttack();
            yield return new WaitForSeconds(0.1f);
            attackKiri = false;
            yield break;
        }
        // Attack Back 
        if (target.transform.position.x <= transform.position.x && target.transform.position.y > transform.position.y && faceright == false)
        {
            attackBackKiri = true;
            GameObject skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
            Destroy(skillAura, 0.5f);
            yield return new WaitForSeconds(0.4f);
            PetAttack();
            yield return new WaitForSeconds(0.1f);
            attackBackKiri = false;
            yield break;
        }
        if (target.transform.position.x > transform.position.x && target.transform.position.y > transform.position.y && faceright == true)
        {
            attackBackKiri = true;
            GameObject skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
            Destroy(skillAura, 0.5f);
            yield return new WaitForSeconds(0.4f);
            PetAttack();
            yield return new WaitForSeconds(0.1f);
            attackBackKiri = false;
        }
    }

    private void PetAttack()
    {
        Rigidbody2D Beams = Instantiate(Beam, ShootingPos.position, ShootingPos.rotation);
        // Passes the current total power to the beam, which treats it as a percentage of enemy HP.
        Beams.GetComponent<BeamDemagePercentage>().percentageAttackDemage = AtkPower;
        // A force of 200 along ShootingPos.right pushes the beam along that transform's local x
        // axis.
        Beams.AddForce(ShootingPos.right * 200f);
        // The beam is removed after 0.5 s, which limits its reach.
        Destroy(Beams.gameObject, 0.5f);
    }
    /// <summary>
    /// Sets idleKiri for a target below and idleBackKiri for one above, clearing the other, and
    /// flips the sprite when the target's side differs from faceright. Flip already toggles
    /// faceright, so the assignment after each Flip restates the same value. A target exactly level
    /// with the pet, or straight above or below it, matches no branch and leaves the flags and
    /// facing unchanged.
    /// </summary>
    private void PositionTurretToTarget()
    {
        if (target.transform.position.x < transform.position.x && target.transform.position.y < transform.position.y && faceright == true)
        {
            idleKiri = true;
            Flip();
            faceright = false;
            idleBackKiri = false;
        }
        else if (target.transform.position.x < transform.position.x && target.transform.position.y < transform.position.y && faceright == false)
        {
            idleKiri = true;
            idleBackKiri = false;
        }
        else if (target.transform.position.x > transform.position.x && target.transform.position.y < transform.position.y && faceright == false)
        {
            idleKiri = true;
            Flip();
            faceright = true;
            idleBackKiri = false;
        }
        else if (target.transform.position.x > transform.position.x && target.transform.position.y < transform.position.y && faceright == true)
        {
            idleKiri = true;
            idleBackKiri = false;
        }
        // Even Back Pet Gameplay
        else if (target.transform.position.x < transform.position.x && target.transform.position.y > transform.position.y && faceright == false)
        {
            idleBackKiri = true;
            idleKiri = false;
        }
        else if (target.transform.position.x < transform.position.x && target.transform.position.y > transform.position.y && faceright == true)
        {
            idleBackKiri = true;
            Flip();
            faceright = false;
            idleKiri = false;
        }
        else if (target.transform.position.x > transform.position.x && target.transform.position.y > transform.position.y && faceright == true)
        {
            idleBackKiri = true;
            idleKiri = false;
        }
        else if (target.transform.position.x > transform.position.x && target.transform.position.y > transform.position.y && faceright == false)
        {
            idleBackKiri = true;
            Flip();
            faceright = true;
            idleKiri = false;
        }
    }

    void Flip()
    {
        faceright = !faceright;
        Vector3 theScale = CharacterSpine.transform.localScale;
        // Negating the x scale mirrors the Spine character without touching TurretAim.
        theScale.x *= -1;
        CharacterSpine.transform.localScale = theScale;
    }

    public void ButtonLevelUp()
    {
        // Reloads the price from PlayerPrefs rather than trusting the field.
        priceLevelUp = PlayerPrefs.GetInt(keyPriceLevelUp);

        buttonSound.Play();

        // Coin
        if (PlayerPrefs.HasKey("Coin"))
        {
            // Without a stored Coin key, coin keeps what it held from the last press, starting at
            // zero.
            coin = PlayerPrefs.GetFloat("Coin");
        }

        // With 500 coins, price 100 and increase 50, the pet gains a level, 400 coins remain and
        // the next price is 150; the new level reaches the attack power through BonusAttackPet on
        // the next Update.
        if (coin >= priceLevelUp)
        {
            level += 1;
            PlayerPrefs.SetInt(keyPetLevel, level);
            levelText.text = "Lv" + level;

            coin -= priceLevelUp;
            PlayerPrefs.SetFloat("Coin", coin);

            priceLevelUp += increasePriceLevelUp;
            PlayerPrefs.SetInt(keyPriceLevelUp, priceLevelUp);

            // PS
            GameObject skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
            Destroy(skillAura, 0.5f);
        }
    }

    public void ButtonStatus()
    {
        // battle here is the value cached by the last Update, so the board is filled only outside
        // battle.
        if (battle == 0)
        {
            // StartCoroutine runs StatusDelay up to its yield at once, so every pet's
            // RangeOfAttack is hidden before this pet's own is shown below.
            StartCoroutine(StatusDelay());
            petTouched = true;
            StatusOnBoard();
        }
        // Shown even during battle, when the board itself is left untouched.
        transform.Find("RangeOfAttack").gameObject.SetActive(true);
        transform.Find("RangeOfAttack").GetComponent<Animator>().enabled = true;
    }

    /// <summary>
    /// Hides the range display of every active Pet-tagged object and every active upgrade canvas,
    /// then fills the status board; powerPet is always 0, and the skill text shows AtkPower as a
    /// percentage.
    /// </summary>
    IEnumerator StatusDelay()
    {
        GameObject[] Pet = GameObject.FindGameObjectsWithTag("Pet");
        for (int i = 0; i < Pet.Length; i++)
        {
            Pet[i].transform.Find("RangeOfAttack").gameObject.SetActive(false);
            Pet[i].transform.Find("RangeOfAttack").GetComponent<Animator>().enabled = false;
        }

        GameObject[] canvUpgrade = GameObject.FindGameObjectsWithTag("CanvasUpgradePet");
        for (int i = 0; i < canvUpgrade.Length; i++)
        {
            canvUpgrade[i].gameObject.SetActive(false);
        }

        GameObject StatusBoard = GameObject.FindGameObjectWithTag("BoardStatus");
        StatusBoard.GetComponent<StatusBoard>().namePet = GetComponent<PetParameter>().namePet;
        StatusBoard.GetComponent<StatusBoard>().classPetNumb = GetComponent<PetParameter>().classPet;
        StatusBoard.GetComponent<StatusBoard>().levelPet = level;
        StatusBoard.GetComponent<StatusBoard>().gradePetNumb = GetComponent<PetParameter>().gradePet;
        StatusBoard.GetComponent<StatusBoard>().powerPet = 0f;
        StatusBoard.GetComponent<StatusBoard>().speedPet = attackSpeed;
        StatusBoard.GetComponent<StatusBoard>().skillPet = "Reduce an enemy's HP by " + AtkPower + "%";
        yield return new WaitForSeconds(0.1f);
    }

    void StatusOnBoard()
    {
        GameObject StatusBoard = GameObject.FindGameObjectWithTag("BoardStatus");
        if (battle == 0)
        {
            StatusBoard.GetComponent<StatusBoard>().namePet = GetComponent<PetParameter>().namePet;
            StatusBoard.GetComponent<StatusBoard>().classPetNumb = GetComponent<PetParameter>().classPet;
            StatusBoard.GetComponent<StatusBoard>().levelPet = level;
            StatusBoard.GetComponent<StatusBoard>().gradePetNumb = GetComponent<PetParameter>().gradePet;
            StatusBoard.GetComponent<StatusBoard>().powerPet = 0f;
            StatusBoard.GetComponent<StatusBoard>().speedPet = attackSpeed;
            StatusBoard.GetComponent<StatusBoard>().skillPet = "Reduce an enemy's HP by " + AtkPower + "%";

            // Only the board's direct children get their Image and Text enabled; deeper
            // descendants are left as they are.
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
    /// AtkPower holds the total from the last frame, so each bonus formula first reloads the stored
    /// base from keyPetPowerUp; otherwise the bonuses would compound on one another frame after
    /// frame.
    /// </summary>
    void BonusAttackPet()
    {
        if (level != levelCurrently)
        {
            levelCurrently = level;
            // Level 3 with lvUpAtkPower 0.5 gives a bonus of (3 - 1) × 0.5 = 1.
            levelPetBonusAttack = (levelCurrently - 1) * lvUpAtkPower;
            // The boost bonuses below are taken again with the new level bonus.
            percentageMonsterAttackBoost = percentageMonsterAttackBoostWithGem = 0;
        }

        gradePetTemp = GetComponent<PetParameter>().gradePet;
        if (gradePetTemp != gradePet)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            gradePet = gradePetTemp;
            // Grade gives a flat bonus of the grade minus one, so grade 1 adds nothing.
            gradePetBonusAttack = gradePet - 1;
        }

        if (bonustryAgain == 1 && bonusAttcakTryAgain == false)
        {
            // Clearing the stored flag at once keeps the bonus from applying again on the next
            // load; the bonus is not recomputed on later level changes.
            PlayerPrefs.SetInt("BonusTryAgain", 0);
            bonusAttcakTryAgain = true;
            percentageTryAgainTepm = PlayerPrefs.GetFloat("PercentageMonsterAttackTryAgain");
            if (percentageTryAgainTepm != percentageTryAgain)
            {
                AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
                percentageTryAgain = percentageTryAgainTepm;
                tryAgainBonusAttack = (AtkPower + levelPetBonusAttack) * percentageTryAgain / 100;
            }
        }

        // Percentage bonuses are recalculated when the stored percentage or the level changes, using
        // base plus level bonus. With base 10, level bonus 2 and 20 %, the bonus is 2.4.
        percentageMonsterAttackBoostTemp = PlayerPrefs.GetFloat("PercentageMonsterAttackBoost");
        if (percentageMonsterAttackBoostTemp != percentageMonsterAttackBoost)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            percentageMonsterAttackBoost = percentageMonsterAttackBoostTemp;
            skillboostBonusAttack = (AtkPower + levelPetBonusAttack) * percentageMonsterAttackBoostTemp / 100;
        }

        percentageMonsterAttackBoostWithGemTemp = PlayerPrefs.GetFloat("PercentageMonsterAttackBoostWithGem");
        if (percentageMonsterAttackBoostWithGemTemp != percentageMonsterAttackBoostWithGem)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            percentageMonsterAttackBoostWithGem = percentageMonsterAttackBoostWithGemTemp;
            skillboostWithGemBonusAttack = (AtkPower + levelPetBonusAttack) * percentageMonsterAttackBoostWithGemTemp / 100;
        }

        doubleAttackActive = PlayerPrefs.GetFloat("ActiveDoubleAttack");
        if (doubleAttackActive == 1f && doubleAttack == false)
        {
            doubleAttack = true;
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            // Latched once per load: adding twice base plus level makes that part of the total
            // three times its size.
            doubleAttackBonusAttack = (AtkPower + levelPetBonusAttack) * 2;
        }
        attackBoost = PlayerPrefs.GetFloat("AttackBoostBuff");
        if (attackBoost > 0f && buffAttackBoost == false)
        {
            buffAttackBoost = true;
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            // Computed once while AttackBoostBuff stays above zero and dropped when it reaches
            // zero; base 10 with a level bonus of 2 gives 6.
            bonusBuffAttackBoost = (AtkPower + levelPetBonusAttack) * 50 / 100;
        }
        else if (attackBoost <= 0)
        {
            buffAttackBoost = false;
            bonusBuffAttackBoost = 0;
        }
        if (GetComponent<PetParameter>().buffBoostAttack ==true)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            // Recomputed every frame from the percentage in PetParameter while that buff is on.
            bonusBuffAttackBoostTotem = (AtkPower + levelPetBonusAttack) * GetComponent<PetParameter>().percentageBuffBoostAttack / 100;
        }
        else
        {
            bonusBuffAttackBoostTotem = 0;
        }

        AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);

        // With base 10, level bonus 2, grade 3 and a 20% boost, the total is 10 + 2 + 2 + 2.4 =
        // 16.4.
        AtkPower = AtkPower + levelPetBonusAttack + gradePetBonusAttack + skillboostBonusAttack + skillboostWithGemBonusAttack + tryAgainBonusAttack + bonusBuffAttackBoost + doubleAttackBonusAttack + bonusBuffAttackBoostTotem;
    }

    void SpeedUpAttack()
    {
        if (GetComponent<PetParameter>().buffAttackSpeedUp == true)
        {
            // attackSpeed is a delay, so the buff shortens it: 2 s with a 25% buff becomes 1.5 s.
            // At 100% the delay is zero, and a new shot starts on every frame that the firing
            // conditions hold.
            attackSpeed = attackSpeedUpTemp - attackSpeedUpTemp * GetComponent<PetParameter>().percentageBuffAttackSpeed /100;
        }
        else
        {
            attackSpeed = attackSpeedUpTemp;
        }
    }
}
