/*
 * Runs a pet turret that tracks tagged enemies inside its circular trigger, aims at and attacks
 * the live enemy with the lowest hp, and plays Spine animations chosen from a set of boolean
 * flags. Update ties everything together each frame: it rebuilds AtkPower from the stored base
 * power plus cached bonuses, picks the animation, rotates the aim, and, only while the stored
 * "Battle" value is above zero, counts down the normal and skill timers that start the attack
 * coroutines. The trigger callbacks maintain the enemy list and pick the target, which the
 * coroutines and PositionTurretToTarget read to choose a facing and animation. Level, level-up
 * price and base power persist in PlayerPrefs under inspector-set keys. The button handlers spend
 * "Coin" on levels or fill the status board.
 */
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Expects an AudioSource, a CircleCollider2D and a PetParameter on the same object and a
/// SkeletonAnimation in a child, all fetched with GetComponent calls below.
/// </summary>
public class PetControllerBuffSpeedNearbyEpic6 : MonoBehaviour
{
    AudioSource buttonSound;
    public GameObject SkillAura;
    /// <summary>
    /// Copied into the collider radius once in Start, so later changes do not resize the detection
    /// circle.
    /// </summary>
    public float shootingRange; //how far turret range can reach out to. Shootingrange
    public float fireRate; //turret fire rate
    public float rotateSpeed; //how fast the turret part rotates
    public GameObject TurretAim; //the part of the turret that rotates
    /// <summary>
    /// Created in Start and read every Update; holds the tagged enemies that entered the trigger
    /// and have not left it.
    /// </summary>
    List<GameObject> enemiesInRadius;
    GameObject target;
    /// <summary>
    /// Running lowest hp during target selection, despite its name.
    /// </summary>
    float hpEnemyMax;
    [Header("Atribut")]
    public float startAtkPower;
    /// <summary>
    /// Overwritten every frame by BonusAttackPet with stored base power plus all bonuses, so values
    /// written here from elsewhere last at most one frame.
    /// </summary>
    public float AtkPower;
    public float lvUpAtkPower;
    public string keyPetPowerUp;
    public float attackSpeed; //delay serangannya dalam hitungan detik
    /// <summary>
    /// Counts down from attackSpeed in seconds; a normal attack may start once it reaches zero or
    /// below.
    /// </summary>
    public float attackDelay;
    public float attackSkillSpeed; //delay serangan skill
    /// <summary>
    /// Counts down from attackSkillSpeed; when it expires, skill becomes true and stays true until
    /// the skill fires.
    /// </summary>
    public float attackSkillDelay;
    public bool attack;
    public Rigidbody2D Beam;
    public Transform ShootingPos;
    public Rigidbody2D BeamSkill;
    [Header("LevelMenu")]
    public int level = 1;
    /// <summary>
    /// Level whose bonus was last computed; it starts at 0, so the first BonusAttackPet call always
    /// computes the level bonus.
    /// </summary>
    public int levelCurrently;
    public float levelPetBonusAttack;
    public Text levelText;
    public string keyPetLevel;
    public int increasePriceLevelUp;
    public int priceLevelUp;
    public int startPriceLevelUp;
    public Text priceLevelUpText;
    public string keyPriceLevelUp;
    float coin;

    [Header("Animation & Sprite")]
    public GameObject CharacterSpine;
    SkeletonAnimation myAnim;
    /// <summary>
    /// Animation request flags, read by Update in a fixed priority: attack flags, then skill flags,
    /// then idle flags.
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
    /// <summary>
    /// While true, the normal attack countdown is paused, giving the pending skill priority.
    /// </summary>
    public bool skill;
    public bool faceright;

    public bool petTouched;

    [Header("BUFF PERCENTAGE MONSTER ATTACK")]
    public float percentageBuffDemage;
    public float timerBuff;

    public float percentageMonsterAttackBoost;
    /// <summary>
    /// Each Temp field holds the newest stored value, and is compared with the value last applied
    /// to decide whether a bonus must be recomputed.
    /// </summary>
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
    /// Base attack interval captured in Start before any speed buff; SpeedUpAttack always derives
    /// attackSpeed from it so buffs never compound.
    /// </summary>
    public float attackSpeedUpTemp;
    public float bonusBuffAttackBoostTotem;

    /// <summary>
    /// Refreshed from PlayerPrefs each Update; ButtonStatus uses the value from the latest frame.
    /// </summary>
    int battle;

    // Use this for initialization
    void Start()
    {
        buttonSound = GetComponent<AudioSource>();
        myAnim = GetComponentInChildren<SkeletonAnimation>();
        // Each stored value is seeded from its start value on first run, so later PlayerPrefs
        // reads of these keys always find a value.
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
        CircleCollider2D m_Collider = GetComponent<CircleCollider2D>();
        // The trigger radius becomes the attack range; enemies are only known through the trigger
        // callbacks.
        m_Collider.radius = shootingRange;
        // Both timers start full, so the first normal attack and the first skill each wait a whole
        // interval after battle begins.
        attackDelay = attackSpeed;
        attackSkillDelay = attackSkillSpeed;

        // Read once per scene start; BonusAttackPet consumes it at most once.
        bonustryAgain = PlayerPrefs.GetInt("BonusTryAgain");
        // Taken before SpeedUpAttack first runs, so it holds the unbuffed interval.
        attackSpeedUpTemp = attackSpeed;
    }

    // Update is called once per frame
    void Update()
    {

        // Runs first so any attack started later this frame carries the freshly summed AtkPower.
        BonusAttackPet();

        priceLevelUpText.text = priceLevelUp.ToString("F0");

        // First match wins, so an attack or skill flag overrides any idle flag still set. Attacks
        // play once and idles loop. With no flag set, "Idle kiri" is the fallback.
        if (attackBackKanan)
        {
            myAnim.loop = false;
            myAnim.AnimationName = "Attack back kanan";
        }
        else if (attackBackKiri)
        {
            myAnim.loop = false;
            myAnim.AnimationName = "Attack back kiri";
        }
        else if (attackKanan)
        {
            myAnim.loop = false;
            myAnim.AnimationName = "Attack kanan";
        }
        else if (attackKiri)
        {
            myAnim.loop = false;
            myAnim.AnimationName = "Attack kiri";
        }
        else if (attackSkill)
        {
            myAnim.loop = false;
            myAnim.AnimationName = "Skill";
        }
        else if (attackSkillBack)
        {
            myAnim.loop = false;
            myAnim.AnimationName = "Skill back";
        }
        else if (idleBackKanan)
        {
            myAnim.loop = true;
            myAnim.AnimationName = "Idle back kanan";
        }
        else if (idleBackKiri)
        {
            myAnim.loop = true;
            myAnim.AnimationName = "Idle back kiri";
        }
        else if (idleKanan)
        {
            myAnim.loop = true;
            myAnim.AnimationName = "Idle kanan";
        }
        else if (idleKiri)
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
            //yang mau di rotate-in, posisi targetnya
            float angle = Mathf.Atan2(TurretAim.transform.position.y - target.transform.position.y, TurretAim.transform.position.x - target.transform.position.x) * Mathf.Rad2Deg + 180f;
            // Turns at most rotateSpeed degrees per second toward the target, taking the shorter
            // way round.
            float gunZ = Mathf.MoveTowardsAngle(TurretAim.transform.localEulerAngles.z, angle, Time.deltaTime * rotateSpeed);
            TurretAim.transform.eulerAngles = new Vector3(0, 0, gunZ);
            PositionTurretToTarget();
        }


        // Outside battle both timers freeze at their current values and no attacks start.
        battle = PlayerPrefs.GetInt("Battle");
        if (battle > 0)
        {
            if (attackDelay > 0 && !skill)
            {
                attackDelay -= 1 * Time.deltaTime;
            }
            else if (attackDelay <= 0 && !skill && attack && target != null)
            {
                StartCoroutine(PetAttackDelay());
                attackDelay = attackSpeed;
            }

            if (attackSkillDelay > 0)
            {
                skill = false;
                attackSkillDelay -= 1 * Time.deltaTime;
            }
            else if (attackSkillDelay <= 0)
            {
                skill = true;
                if (attack && skill && target != null)
                {
                    // Firing the skill also restarts the normal timer, so a normal attack never
                    // follows the skill at once.
                    StartCoroutine(PetAttackSkillDelay());
                    attackSkillDelay = attackSkillSpeed;
                    attackDelay = attackSpeed;
                }
            }
        }

        // Runs whenever there is no target, including when the targeted object has been destroyed,
        // which Unity compares equal to null. The nested scan ends on the live enemy with the
        // lowest hp, and ties go to the later entry. Example: hp 30, 10, 10 gives max 30, then 10
        // at index 1, then 10 at index 2, so index 2 is chosen.
        if (enemiesInRadius.Count > 0 && target == null)
        {
            for (int i = 0; i < enemiesInRadius.Count; i++)
            {
                if (enemiesInRadius[i].gameObject != null && enemiesInRadius[i].GetComponent<EnemyController>().hp > 0)
                {
                    hpEnemyMax = enemiesInRadius[i].GetComponent<EnemyController>().hp;
                    for (int j = 0; j < enemiesInRadius.Count; j++)
                    {
                        if (enemiesInRadius[j].gameObject != null && enemiesInRadius[j].GetComponent<EnemyController>().hp > 0 && enemiesInRadius[j].GetComponent<EnemyController>().hp <= hpEnemyMax)
                        {
                            hpEnemyMax = enemiesInRadius[j].GetComponent<EnemyController>().hp;
                            target = enemiesInRadius[j];
                        }
                    }
                }
            }
        }

        // A freeze stops attacking and pauses the skeleton animation. Attacking resumes only when
        // the freeze ends and the list is not empty.
        if (GetComponent<PetParameter>().attackFreeze)
        {
            attack = false;
        }
        else if (!GetComponent<PetParameter>().attackFreeze && enemiesInRadius.Count > 0)
        {
            attack = true;
        }
        if (GetComponent<PetParameter>().attackFreeze)
        {
            myAnim.GetComponent<SkeletonAnimation>().enabled = false;
        }
        else
        {
            myAnim.GetComponent<SkeletonAnimation>().enabled = true;
        }

        // Runs last, so a speed buff changes attackSpeed for the next timer reset; a countdown
        // already running keeps its value.
        SpeedUpAttack();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            // Only the first enemy becomes the target at once, unless frozen. Later arrivals are
            // only listed, and Update or an exit picks among them.
            if (enemiesInRadius.Count == 0 && !GetComponent<PetParameter>().attackFreeze)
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
            // Any exit, even of a non-target, reselects among the remaining enemies with the same
            // lowest-hp rule used in Update.
            if (enemiesInRadius.Count > 0)
            {
                target = null;
                for (int i = 0; i < enemiesInRadius.Count; i++)
                {
                    if (enemiesInRadius[i].gameObject != null && enemiesInRadius[i].GetComponent<EnemyController>().hp > 0)
                    {
                        hpEnemyMax = enemiesInRadius[i].GetComponent<EnemyController>().hp;
                        for (int j = 0; j < enemiesInRadius.Count; j++)
                        {
                            if (enemiesInRadius[j].gameObject != null && enemiesInRadius[j].GetComponent<EnemyController>().hp > 0 && enemiesInRadius[j].GetComponent<EnemyController>().hp <= hpEnemyMax)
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
                // With no enemies left, the turret stops targeting and attacking.
                target = null;
                attack = false;
            }
        }
    }

    /// <summary>
    /// Picks the attack animation from the target's quadrant and the current facing, fires after
    /// 0.4 s to line up with the wind-up, and clears the flag 0.1 s later. Flip mirrors the sprite,
    /// so the "kiri" animations serve both sides. When none of the four cases match, such as a
    /// target at exactly the pet's height, the coroutine ends without firing.
    /// </summary>
    IEnumerator PetAttackDelay()
    {
        #region kanan bawah
        if (target.transform.position.x <= transform.position.x && target.transform.position.y < transform.position.y && !faceright)
        {
            attackKiri = true;
            yield return new WaitForSeconds(0.4f);
            PetAttack();
            yield return new WaitForSeconds(0.1f);
            attackKiri = false;

        }
        else if (target.transform.position.x > transform.position.x && target.transform.position.y < transform.position.y && faceright)
        {
            attackKiri = true;
            yield return new WaitForSeconds(0.4f);
            PetAttack();
            yield return new WaitForSeconds(0.1f);
            attackKiri = false;
        }
        #endregion

        #region kanan atas
        else if (target.transform.position.x <= transform.position.x && target.transform.position.y > transform.position.y && !faceright)
        {
            attackBackKiri = true;
            yield return new WaitForSeconds(0.4f);
            PetAttack();
            yield return new WaitForSeconds(0.1f);
            attackBackKiri = false;
        }
        else if (target.transform.position.x > transform.position.x && target.transform.position.y > transform.position.y && faceright)
        {
            attackBackKiri = true;
            yield return new WaitForSeconds(0.4f);
            PetAttack();
            yield return new WaitForSeconds(0.1f);
            attackBackKiri = false;
        }
        #endregion
    }

    /// <summary>
    /// Same quadrant choice as PetAttackDelay, but it spawns a 0.5 s SkillAura effect and fires
    /// after 0.5 s. When a case matches it clears skill, and the skill timer restarted by Update
    /// also makes skill false on the next frame.
    /// </summary>
    IEnumerator PetAttackSkillDelay()
    {
        #region kanan bawah
        if (target.transform.position.x <= transform.position.x && target.transform.position.y < transform.position.y && !faceright)
        {
            attackSkill = true;
            GameObject skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
            Destroy(skillAura, .5f);
            yield return new WaitForSeconds(0.5f);
            PetAttackSkill();
            yield return new WaitForSeconds(0.1f);
            attackSkill = false;
            skill = false;
        }
        else if (target.transform.position.x > transform.position.x && target.transform.position.y < transform.position.y && faceright)
        {
            attackSkill = true;
            GameObject skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
            Destroy(skillAura, .5f);
            yield return new WaitForSeconds(0.5f);
            PetAttackSkill();
            yield return new WaitForSeconds(0.1f);
            attackSkill = false;
            skill = false;
        }
        #endregion
        #region kanan atas
        else if (target.transform.position.x <= transform.position.x && target.transform.position.y > transform.position.y && !faceright)
        {
            attackSkillBack = true;
            GameObject skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
            Destroy(skillAura, .5f);
            yield return new WaitForSeconds(0.5f);
            PetAttackSkill();
            yield return new WaitForSeconds(0.1f);
            attackSkillBack = false;
            skill = false;
        }
        else if (target.transform.position.x > transform.position.x && target.transform.position.y > transform.position.y && faceright)
        {
            attackSkillBack = true;
            GameObject skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
            Destroy(skillAura, .5f);
            yield return new WaitForSeconds(0.5f);
            PetAttackSkill();
            yield return new WaitForSeconds(0.1f);
            attackSkillBack = false;
            skill = false;
        }
        #endregion
    }

    void PetAttack()
    {
        // Copies the current AtkPower into the beam, so it carries every bonus summed this frame,
        // and pushes the beam along ShootingPos.right with force 200. The beam is destroyed after
        // 0.5 s whether or not it hits.
        Rigidbody2D bearClone = Instantiate(Beam, ShootingPos.position, ShootingPos.rotation);
        bearClone.GetComponent<BeamManager>().atkBeam = AtkPower;
        bearClone.AddForce(ShootingPos.right * 200);
        Destroy(bearClone.gameObject, .5f);
    }

    void PetAttackSkill()
    {
        // Spawned at the pet's centre with no force applied. It receives the buff duration and
        // percentage and is destroyed after 0.5 s.
        Rigidbody2D bearClone = Instantiate(BeamSkill, transform.position, ShootingPos.rotation);
        bearClone.GetComponent<ExplosionBuffReduceSpeedNearby>().buffCount = timerBuff;
        bearClone.GetComponent<ExplosionBuffReduceSpeedNearby>().percentageBuff = percentageBuffDemage;
        Destroy(bearClone.gameObject, .5f);
    }

    /// <summary>
    /// Below the pet, the target gets idleKiri; above, idleBackKiri. The sprite flips when the
    /// target is on the side opposite the facing. Flip already toggles faceright, and the
    /// assignment that follows sets the same value. A target at exactly equal x or y matches no
    /// case, leaving the flags as they were.
    /// </summary>
    void PositionTurretToTarget()
    {
        if (target.transform.position.x < transform.position.x && target.transform.position.y < transform.position.y && faceright)
        {
            idleKiri = true;
            Flip();
            faceright = false;
            idleBackKiri = false;
        }
        else if (target.transform.position.x < transform.position.x && target.transform.position.y < transform.position.y && !faceright)
        {
            idleKiri = true;
            idleBackKiri = false;
        }
        else if (target.transform.position.x > transform.position.x && target.transform.position.y < transform.position.y && !faceright)
        {
            idleKiri = true;
            Flip();
            faceright = true;
            idleBackKiri = false;
        }
        else if (target.transform.position.x > transform.position.x && target.transform.position.y < transform.position.y && faceright)
        {
            idleKiri = true;
            idleBackKiri = false;
        }

        else if (target.transform.position.x < transform.position.x && target.transform.position.y > transform.position.y && !faceright)
        {
            idleBackKiri = true;
            idleKiri = false;
        }
        else if (target.transform.position.x < transform.position.x && target.transform.position.y > transform.position.y && faceright)
        {
            idleBackKiri = true;
            Flip();
            faceright = false;
            idleKiri = false;
        }
        else if (target.transform.position.x > transform.position.x && target.transform.position.y > transform.position.y && faceright)
        {
            idleBackKiri = true;
            idleKiri = false;
        }
        else if (target.transform.position.x > transform.position.x && target.transform.position.y > transform.position.y && !faceright)
        {
            idleBackKiri = true;
            Flip();
            faceright = true;
            idleKiri = false;
        }
    }

    /// <summary>
    /// Mirrors only the Spine child's x scale; the collider and TurretAim are left alone.
    /// </summary>
    void Flip()
    {
        faceright = !faceright;
        Vector3 localScale = CharacterSpine.transform.localScale;
        localScale.x *= -1;
        CharacterSpine.transform.localScale = localScale;
    }

    public void ButtonLevelUp()
    {
        // Reloads the price from PlayerPrefs so it matches the stored value. If "Coin" is missing,
        // the cached coin is used, which starts at 0.
        priceLevelUp = PlayerPrefs.GetInt(keyPriceLevelUp);
        buttonSound.Play();
        if (PlayerPrefs.HasKey("Coin"))
        {
            coin = PlayerPrefs.GetFloat("Coin");
        }

        // Price grows linearly: with start 100 and increase 50, successive levels cost 100, 150,
        // 200. The stored base power is untouched; the new level bonus reaches AtkPower on the
        // next Update through BonusAttackPet.
        if (coin >= priceLevelUp)
        {
            level++;
            PlayerPrefs.SetInt(keyPetLevel, level);
            levelText.text = "Lv" + level;
            coin -= priceLevelUp;
            PlayerPrefs.SetFloat("Coin", coin);
            priceLevelUp += increasePriceLevelUp;
            PlayerPrefs.SetInt(keyPriceLevelUp, priceLevelUp);

            GameObject effectLevelUp = Instantiate(SkillAura, transform.position, transform.rotation);
            Destroy(effectLevelUp, .5f);
        }
    }

    public void ButtonStatus()
    {
        // Only outside battle, judged by the battle value from the latest Update. StartCoroutine
        // runs StatusDelay up to its first yield right away, so every pet's range indicator is
        // hidden before this pet's is shown again below.
        if (battle == 0)
        {
            StartCoroutine(StatusDelay());
            petTouched = true;
            StatusOnBoard();
        }
        transform.Find("RangeOfAttack").gameObject.SetActive(true);
        transform.Find("RangeOfAttack").GetComponent<Animator>().enabled = true;
    }

    IEnumerator StatusDelay()
    {
        // FindGameObjectsWithTag returns only active objects, so canvases already hidden are not
        // found again.
        GameObject[] Pet = GameObject.FindGameObjectsWithTag("Pet");
        for (int j = 0; j < Pet.Length; j++)
        {
            Pet[j].transform.Find("RangeOfAttack").gameObject.SetActive(false);
            Pet[j].transform.Find("RangeOfAttack").GetComponent<Animator>().enabled = false;
        }
        GameObject[] CvUpgrade = GameObject.FindGameObjectsWithTag("CanvasUpgradePet");
        for (int i = 0; i < CvUpgrade.Length; i++)
        {
            CvUpgrade[i].gameObject.SetActive(false);
        }
        GameObject StatusBoard = GameObject.FindGameObjectWithTag("BoardStatus");
        StatusBoard.GetComponent<StatusBoard>().namePet = GetComponent<PetParameter>().namePet;
        StatusBoard.GetComponent<StatusBoard>().classPetNumb = GetComponent<PetParameter>().classPet;
        StatusBoard.GetComponent<StatusBoard>().levelPet = level;
        StatusBoard.GetComponent<StatusBoard>().gradePetNumb = GetComponent<PetParameter>().gradePet;
        StatusBoard.GetComponent<StatusBoard>().powerPet = AtkPower;
        StatusBoard.GetComponent<StatusBoard>().speedPet = attackSpeed;
        StatusBoard.GetComponent<StatusBoard>().skillPet = GetComponent<PetParameter>().skillInfo;
        yield return new WaitForSeconds(.1f);
    }

    /// <summary>
    /// Repeats the board fields, then enables every Image and Text on the board's direct children
    /// only; deeper descendants are left alone.
    /// </summary>
    void StatusOnBoard()
    {
        GameObject StatusBoard = GameObject.FindGameObjectWithTag("BoardStatus");

        if (battle == 0)
        {
            StatusBoard.GetComponent<StatusBoard>().namePet = GetComponent<PetParameter>().namePet;
            StatusBoard.GetComponent<StatusBoard>().classPetNumb = GetComponent<PetParameter>().classPet;
            StatusBoard.GetComponent<StatusBoard>().levelPet = level;
            StatusBoard.GetComponent<StatusBoard>().gradePetNumb = GetComponent<PetParameter>().gradePet;
            StatusBoard.GetComponent<StatusBoard>().powerPet = AtkPower;
            StatusBoard.GetComponent<StatusBoard>().speedPet = attackSpeed;
            StatusBoard.GetComponent<StatusBoard>().skillPet = GetComponent<PetParameter>().skillInfo;

            for (int child = 0; child < StatusBoard.transform.childCount; child++)
            {
                if (StatusBoard.transform.GetChild(child).GetComponent<Image>() != null)
                {
                    StatusBoard.transform.GetChild(child).GetComponent<Image>().enabled = true;
                }
                if (StatusBoard.transform.GetChild(child).GetComponent<Text>() != null)
                {
                    StatusBoard.transform.GetChild(child).GetComponent<Text>().enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// AtkPower = stored base + level bonus + grade bonus + percentage bonuses + buffs. Most
    /// bonuses are cached and recomputed only when their input changes. Each formula first reloads
    /// AtkPower from PlayerPrefs, so bonuses scale the base value and not last frame's total.
    /// </summary>
    void BonusAttackPet()
    {
        if (level != levelCurrently)
        {
            levelCurrently = level;
            // Example: level 3 with lvUpAtkPower 5 gives (3 - 1) * 5 = 10; level 1 gives 0.
            levelPetBonusAttack = (levelCurrently - 1) * lvUpAtkPower;
            // The grade and boost bonuses below are taken again with the new level bonus.
            gradePet = percentageMonsterAttackBoost = percentageMonsterAttackBoostWithGem = 0;
        }

        gradePetTemp = GetComponent<PetParameter>().gradePet;
        if (gradePetTemp != gradePet)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            gradePet = gradePetTemp;
            // Grade adds 50% of base plus level bonus per grade above 1. Example: base 20, level
            // bonus 10, grade 3 gives 30 * 100 / 100 = 30; grade 1 gives 0.
            gradePetBonusAttack = ((levelPetBonusAttack + AtkPower) * ((gradePet - 1) * 50) / 100);
        }

        if (bonustryAgain == 1 && !bonusAttcakTryAgain)
        {
            // Clearing the stored flag and setting bonusAttcakTryAgain makes this bonus apply once
            // per flag set. Because bonustryAgain is read only in Start, it is picked up at most
            // once per scene start.
            PlayerPrefs.SetInt("BonusTryAgain", 0);
            bonusAttcakTryAgain = true;
            percentageTryAgainTepm = PlayerPrefs.GetFloat("PercentageMonsterAttackTryAgain");
            if (percentageTryAgainTepm != percentageTryAgain)
            {
                AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
                percentageTryAgain = percentageTryAgainTepm;
                tryAgainBonusAttack = (((AtkPower + levelPetBonusAttack) * percentageTryAgain)) / 100;
            }
        }

        percentageMonsterAttackBoostTemp = PlayerPrefs.GetFloat("PercentageMonsterAttackBoost");
        // These boost bonuses are recomputed when the stored percentage or the level changes. A
        // percentage of 0 gives a bonus of 0.
        if (percentageMonsterAttackBoostTemp != percentageMonsterAttackBoost)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            percentageMonsterAttackBoost = percentageMonsterAttackBoostTemp;
            skillboostBonusAttack = ((AtkPower + levelPetBonusAttack) * percentageMonsterAttackBoostTemp) / 100;
        }

        percentageMonsterAttackBoostWithGemTemp = PlayerPrefs.GetFloat("PercentageMonsterAttackBoostWithGem");
        if (percentageMonsterAttackBoostWithGemTemp != percentageMonsterAttackBoostWithGem)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            percentageMonsterAttackBoostWithGem = percentageMonsterAttackBoostWithGemTemp;
            skillboostWithGemBonusAttack = (((AtkPower + levelPetBonusAttack) * percentageMonsterAttackBoostWithGemTemp)) / 100;
        }

        doubleAttackActive = PlayerPrefs.GetFloat("ActiveDoubleAttack");
        if (doubleAttackActive == 1 && !doubleAttack)
        {
            doubleAttack = true;
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            // Adds twice base plus level bonus, so that part counts three times in the total.
            // Example: base 20 and level bonus 10 add 60.
            doubleAttackBonusAttack = ((AtkPower + levelPetBonusAttack) * 2);
        }

        attackBoost = PlayerPrefs.GetFloat("AttackBoostBuff");
        // A 50% bonus is fixed when the stored buff turns positive and is cleared to 0 once it
        // drops to zero or below.
        if (attackBoost > 0 && !buffAttackBoost)
        {
            buffAttackBoost = true;
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            bonusBuffAttackBoost = (((AtkPower + levelPetBonusAttack) * 50) / 100);
        }
        else if (attackBoost <= 0)
        {
            buffAttackBoost = false;
            bonusBuffAttackBoost = 0;
        }

        // Recomputed every frame while the PetParameter flag is set, using its percentage.
        if (GetComponent<PetParameter>().buffBoostAttack)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            bonusBuffAttackBoostTotem = (((AtkPower + levelPetBonusAttack) * GetComponent<PetParameter>().percentageBuffBoostAttack) / 100);
        }
        else
        {
            bonusBuffAttackBoostTotem = 0;
        }

        // Example: base 20, level bonus 10, grade bonus 30 and an attack boost of 15 give 75, with
        // the other bonuses at 0.
        AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
        AtkPower = AtkPower + levelPetBonusAttack + gradePetBonusAttack
        + skillboostBonusAttack + skillboostWithGemBonusAttack + tryAgainBonusAttack + bonusBuffAttackBoost + doubleAttackBonusAttack + bonusBuffAttackBoostTotem;
    }

    void SpeedUpAttack()
    {
        if (GetComponent<PetParameter>().buffAttackSpeedUp)
        {
            // Shortens the interval by a percentage of the unbuffed base. Example: a base of 2 s
            // with a 25% buff gives 2 - 0.5 = 1.5 s. The status board reports this buffed value.
            attackSpeed = attackSpeedUpTemp - (((attackSpeedUpTemp) * GetComponent<PetParameter>().percentageBuffAttackSpeed) / 100);
        }
        else
        {
            attackSpeed = attackSpeedUpTemp;
        }
    }



}
