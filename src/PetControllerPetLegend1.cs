/*
 * Runs a pet turret that targets and shoots enemies, and rebuilds its attack power every frame.
 * Start loads the saved attack power, level-up price and level from PlayerPrefs, sizes the
 * CircleCollider2D to shootingRange and fills both attack timers. The trigger callbacks keep
 * enemiesInRadius up to date and choose the lowest-hp enemy as target. Each Update first
 * recomputes AtkPower in BonusAttackPet, then plays the Spine animation chosen by the direction
 * flags, turns TurretAim toward the target and, while the "Battle" pref is above zero, starts a
 * normal or skill attack coroutine when its timer runs out. The button handlers level the pet up
 * for coins and copy its stats onto the status board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class PetControllerPetLegend1 : MonoBehaviour
{
    /// <summary>
    /// Fetched in Start from this object and played on every level-up press, whether or not the
    /// purchase succeeds.
    /// </summary>
    private AudioSource buttonSound;

    /// <summary>
    /// Replaced in Start by the value saved under keyPetLevel, or by 1 when that key is missing.
    /// </summary>
    public int level = 1;

    public GameObject SkillAura;

    /// <summary>
    /// Copied into the CircleCollider2D radius only in Start, so changing it afterwards does not
    /// change which enemies are detected.
    /// </summary>
    public float shootingRange;
    public float fireRate;
    public float rotateSpeed;
    public GameObject TurretAim;
    /// <summary>
    /// Enemy-tagged objects that have entered the trigger and not yet left it. Entries are checked
    /// for null and for hp above 0 before they are used.
    /// </summary>
    private List<GameObject> enemiesInRadius;
    private GameObject target;
    /// <summary>
    /// During target selection this holds the lowest hp found so far, not a maximum.
    /// </summary>
    private float hpEnemyMax;

    public float startAtkPower;
    /// <summary>
    /// Rebuilt every frame by BonusAttackPet from the base stored under keyPetPowerUp plus every
    /// bonus, so a value written here from elsewhere lasts one frame at most.
    /// </summary>
    public float AtkPower;
    /// <summary>
    /// Attack added for each level above 1. For example, level 5 with 2 per level gives a level
    /// bonus of 8.
    /// </summary>
    public float lvUpAtkPower;
    public string keyPetPowerUp;

    /// <summary>
    /// Seconds between normal shots, counted down in attackDelay. SpeedUpAttack overwrites it every
    /// frame from attackSpeedUpTemp.
    /// </summary>
    public float attackSpeed;
    public float attackDelay;
    /// <summary>
    /// Seconds between skill shots, counted down in attackSkillDelay.
    /// </summary>
    public float attackSkillSpeed;
    public float attackSkillDelay;
    /// <summary>
    /// True while enemies are in range and PetParameter.attackFreeze is off. No shot starts while
    /// it is false.
    /// </summary>
    public bool attack;
    /// <summary>
    /// True while the skill timer has run out and the skill shot is still waiting for a target. The
    /// normal timer pauses while it is set.
    /// </summary>
    public bool attackSkill;

    public Rigidbody2D Beam;
    public Transform ShootingPos;
    public Rigidbody2D BeamSkill;

    /// <summary>
    /// The level that levelPetBonusAttack was last computed for. Unless the inspector sets it, it
    /// starts at 0, so the first BonusAttackPet call always computes the level bonus.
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
    /// <summary>
    /// Read from the "Coin" pref in ButtonLevelUp. If that key is missing, the last value read is
    /// kept, and it starts at 0.
    /// </summary>
    private float coin;

    public GameObject CharacterSpine;
    private SkeletonAnimation myAnim;
    /// <summary>
    /// Update plays the first flag that is set, checking them in the order declared here. The
    /// coroutines raise the attack flags for about 0.5 s, and PositionTurretToTarget sets the idle
    /// flags.
    /// </summary>
    public bool attackBackKanan;
    public bool attackBackKiri;
    public bool attackKanan;
    public bool attackKiri;
    public bool idleBackKanan;
    public bool idleBackKiri;
    public bool idleKanan;
    public bool idleKiri;
    /// <summary>
    /// Tracks whether CharacterSpine is mirrored by Flip. The code uses false when the target is to
    /// the left and true when it is to the right.
    /// </summary>
    public bool faceright;

    public bool petTouched;



    /// <summary>
    /// Sent only to skill beams, in PetAttackSkill.
    /// </summary>
    public float percentageIncreaseDemage;
    /// <summary>
    /// Both are overwritten before each shot: 50 and 2 for a normal beam, 100 and 3 for a skill
    /// beam.
    /// </summary>
    public float percentageBuffDemage;
    public float timerBuff;

    /// <summary>
    /// The percentages without the Temp suffix cache the last value read from PlayerPrefs. The Temp
    /// fields hold the fresh read, and a bonus is recomputed only when the two differ.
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

    /// <summary>
    /// The grade bonus is (base + level bonus) × (grade − 1) × 50 / 100. Grade 3 with base 10 and
    /// level bonus 4 gives 14 × 100 / 100 = 14.
    /// </summary>
    public float gradePet;
    public float gradePetTemp;
    public float gradePetBonusAttack;

    public float attackBoost;
    public float bonusBuffAttackBoost;
    public bool buffAttackBoost;
    /// <summary>
    /// Read once in Start. Changes to the "BonusTryAgain" pref after that are not seen by this
    /// component.
    /// </summary>
    public int bonustryAgain;
    public bool bonusAttcakTryAgain;

    /// <summary>
    /// The unbuffed attack interval saved in Start. The speed buff is always taken from this value,
    /// so it never compounds.
    /// </summary>
    public float attackSpeedUpTemp;

    public float bonusBuffAttackBoostTotem;


    /// <summary>
    /// Copied from the "Battle" pref at every Update. ButtonStatus uses the value from the last
    /// frame.
    /// </summary>
    private int battle;

    void Start()
    {
        buttonSound = GetComponent<AudioSource>();
        myAnim = GetComponentInChildren<SkeletonAnimation>();

        // Each saved value is either loaded or seeded with its default. Seeding matters because
        // BonusAttackPet rereads keyPetPowerUp every frame, and a missing key would read back as
        // 0.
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

        // This object must have a CircleCollider2D. Its radius decides when OnTriggerEnter2D and
        // OnTriggerExit2D fire for enemies.
        CircleCollider2D cc = GetComponent<CircleCollider2D>();
        cc.radius = shootingRange;

        // Both timers start full, so the first normal and skill shots wait one whole interval
        // after Start.
        attackDelay = attackSpeed;
        attackSkillDelay = attackSkillSpeed;

        bonustryAgain = PlayerPrefs.GetInt("BonusTryAgain");

        attackSpeedUpTemp = attackSpeed;
    }

    void Update()
    {
        // Runs first so that any beam fired later in this frame carries the current AtkPower.
        BonusAttackPet();

        priceLevelUpText.text = priceLevelUp.ToString("F0");
        // Attack flags come before idle flags, so an attack animation overrides the idle pose for
        // as long as its coroutine holds the flag. When no flag is set, the final branch plays
        // "Idle kiri".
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

        // posTur points from the target to the turret, so adding 180 to its angle gives the angle
        // from the turret to the target. For a target straight to the right, posTur is (−1, 0),
        // atan2 gives 180, and adding 180 gives 360, which is the same as 0. MoveTowardsAngle
        // limits the turn to rotateSpeed degrees per second.
        if (enemiesInRadius.Count > 0 && target != null)
        {
            Vector3 posTur = TurretAim.transform.position - target.transform.position;
            float rz = Mathf.Atan2(posTur.y, posTur.x) * Mathf.Rad2Deg + 180;

            float rotZ = Mathf.MoveTowardsAngle(TurretAim.transform.localEulerAngles.z, rz, Time.deltaTime * rotateSpeed);
            TurretAim.transform.eulerAngles = new Vector3(0, 0, rotZ);
            PositionTurretToTarget();
        }

        // Combat timers run only while this pref is above zero. Outside battle, neither timer
        // moves and no shots fire.
        battle = PlayerPrefs.GetInt("Battle");
        if (battle > 0)
        {
            // The normal timer stops counting while a skill shot is pending. When it reaches zero
            // with attack on and a target, one attack coroutine starts and the timer refills.
            // Without a target it stays at zero and fires as soon as a target appears.
            if (attackDelay > 0 && attackSkill == false)
            {
                attackDelay -= 1 * Time.deltaTime;
            }
            else if (attackDelay <= 0 && attackSkill == false && attack == true && target != null)
            {
                StartCoroutine(PetAttackDelay());
                attackDelay = attackSpeed;
            }

            // The skill timer always counts down during battle. When it runs out, attackSkill
            // stays true until a target is available. Firing the skill also refills the normal
            // timer, so a normal shot does not follow right after it.
            if (attackSkillDelay > 0)
            {
                attackSkill = false;
                attackSkillDelay -= 1 * Time.deltaTime;
            }
            else if (attackSkillDelay <= 0)
            {
                attackSkill = true;
                if (attack == true && attackSkill == true && target != null)
                {
                    StartCoroutine(PetAttackSkillDelay());
                    attackSkillDelay = attackSkillSpeed;
                    attackDelay = attackSpeed;
                }
            }
        }

        // Picks the enemy with the lowest hp above 0, preferring the later list entry on a tie
        // because the test is <=. With hp values [30, 10, 10] the target becomes index 2. If every
        // entry is dead or null, the target stays null. Each entry must carry an EnemyController.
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

        // A freeze clears attack, which stops new shots, and disables the SkeletonAnimation, which
        // stops its animation. attack is turned back on only while enemies are in range.
        if (GetComponent<PetParameter>().attackFreeze == true)
        {
            attack = false;
        }
        else if (GetComponent<PetParameter>().attackFreeze == false && enemiesInRadius.Count > 0)
        {
            attack = true;
        }

        if (GetComponent<PetParameter>().attackFreeze == true)
        {
            myAnim.GetComponent<SkeletonAnimation>().enabled = false;
        }
        else
        {
            myAnim.GetComponent<SkeletonAnimation>().enabled = true;
        }

        // Runs last, so a new attackSpeed only takes effect the next time a timer refills.
        SpeedUpAttack();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            // Only the first enemy to enter an empty list becomes the target right away, and only
            // if the pet is not frozen. Later arrivals wait for Update or an exit to trigger
            // reselection.
            if (enemiesInRadius.Count == 0 && GetComponent<PetParameter>().attackFreeze == false)
            {
                target = other.gameObject;
                attack = true;
            }

            enemiesInRadius.Add(other.gameObject);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            // Removing any enemy clears and reselects the target from the remaining ones, using
            // the same lowest-hp rule as Update, even if the departing enemy was not the target.
            // An empty list stops attacking.
            enemiesInRadius.Remove(other.gameObject);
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
                target = null;
                attack = false;
            }
        }
    }

    /// <summary>
    /// Picks an attack flag from the target's side and the current facing. A target below the pet
    /// uses attackKiri and one above uses attackBackKiri. Flip mirrors CharacterSpine, so the same
    /// flag serves both left and right. The flag is raised, the beam spawns after a 0.4 s wind-up,
    /// and the flag drops 0.1 s later. Each case needs faceright to match the target's side, which
    /// PositionTurretToTarget keeps in step.
    /// </summary>
    IEnumerator PetAttackDelay()
    {
        if (target.transform.position.x <= transform.position.x)
        {
            if (target.transform.position.y < transform.position.y && faceright == false)
            {
                attackKiri = true;
                yield return new WaitForSeconds(0.4f);
                PetAttack();
                yield return new WaitForSeconds(0.1f);
                attackKiri = false;
                yield break;
            }
        }

        if (target.transform.position.x > transform.position.x)
        {
            if (target.transform.position.y < transform.position.y && faceright == true)
            {
                attackKiri = true;
                yield return new WaitForSeconds(0.4f);
                PetAttack();
                yield return new WaitForSeconds(0.1f);
                attackKiri = false;
                yield break;
            }
        }

        if (target.transform.position.x <= transform.position.x)
        {
            if (target.transform.position.y > transform.position.y && faceright == false)
            {
                attackBackKiri = true;
                yield return new WaitForSeconds(0.4f);
                PetAttack();
                yield return new WaitForSeconds(0.1f);
                attackBackKiri = false;
                yield break;
            }
        }

        if (target.transform.position.x > transform.position.x)
        {
            if (target.transform.position.y > transform.position.y && faceright == true)
            {
                attackBackKiri = true;
                yield return new WaitForSeconds(0.4f);
                PetAttack();
                yield return new WaitForSeconds(0.1f);
                attackBackKiri = false;
            }
        }
    }

    /// <summary>
    /// Uses the same case choice as PetAttackDelay, but also spawns SkillAura at the pet for 0.5 s
    /// and fires PetAttackSkill instead of PetAttack.
    /// </summary>
    IEnumerator PetAttackSkillDelay()
    {
        if (target.transform.position.x <= transform.position.x)
        {
            if (target.transform.position.y < transform.position.y && faceright == false)
            {
                attackKiri = true;
                GameObject skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
                Destroy(skillAura, 0.5f);
                yield return new WaitForSeconds(0.4f);
                PetAttackSkill();
                yield return new WaitForSeconds(0.1f);
                attackKiri = false;
                yield break;
            }
        }

        if (target.transform.position.x > transform.position.x)
        {
            if (target.transform.position.y < transform.position.y && faceright == true)
            {
                attackKiri = true;
                GameObject skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
                Destroy(skillAura, 0.5f);
                yield return new WaitForSeconds(0.4f);
                PetAttackSkill();
                yield return new WaitForSeconds(0.1f);
                attackKiri = false;
                yield break;
            }
        }

        if (target.transform.position.x <= transform.position.x)
        {
            if (target.transform.position.y > transform.position.y && faceright == false)
            {
                attackBackKiri = true;
                GameObject skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
                Destroy(skillAura, 0.5f);
                yield return new WaitForSeconds(0.4f);
                PetAttackSkill();
                yield return new WaitForSeconds(0.1f);
                attackBackKiri = false;
                yield break;
            }
        }

        if (target.transform.position.x > transform.position.x)
        {
            if (target.transform.position.y > transform.position.y && faceright == true)
            {
                attackBackKiri = true;
                GameObject skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
                Destroy(skillAura, 0.5f);
                yield return new WaitForSeconds(0.4f);
                PetAttackSkill();
                yield return new WaitForSeconds(0.1f);
                attackBackKiri = false;
            }
        }
    }

    /// <summary>
    /// The beam takes AtkPower as it stands when it spawns, 0.4 s after the coroutine started, so
    /// bonuses applied during the wind-up are included. It is pushed with force 300 along
    /// ShootingPos.right and removed after 0.5 s.
    /// </summary>
    void PetAttack()
    {

        percentageBuffDemage = 50;
        timerBuff = 2;
        Rigidbody2D beam2 = Instantiate(Beam, ShootingPos.position, ShootingPos.rotation);
        beam2.GetComponent<BeamManager>().atkBeam = AtkPower;
        beam2.GetComponent<BeamManager>().percentageBuff = percentageBuffDemage;
        beam2.GetComponent<BeamManager>().timer = timerBuff;
        beam2.AddForce(ShootingPos.right * 300);
        Destroy(beam2.gameObject, 0.5f);
    }
    /// <summary>
    /// The skill beam also receives percentageIncreaseDemage and a destroyDelay of 1.8. Its
    /// movement and removal are handed to BeamManager and the BeamSkill prefab.
    /// </summary>
    void PetAttackSkill()
    {

        percentageBuffDemage = 100;
        timerBuff = 3;
        Rigidbody2D beam2 = Instantiate(BeamSkill, ShootingPos.position, ShootingPos.rotation);
        beam2.GetComponent<BeamManager>().atkBeam = AtkPower;
        beam2.GetComponent<BeamManager>().percentageIncreaseDemage = percentageIncreaseDemage;
        beam2.GetComponent<BeamManager>().percentageBuff = percentageBuffDemage;
        beam2.GetComponent<BeamManager>().timer = timerBuff;
        beam2.GetComponent<BeamManager>().destroyDelay = 1.8f;
    }

    /// <summary>
    /// Sets idleKiri for a target below the pet and idleBackKiri for one above, clearing the other
    /// flag. It calls Flip when the facing does not match the target's side: left wants faceright
    /// false, right wants true. A target level with the pet on either axis matches no case, and the
    /// flags stay as they were.
    /// </summary>
    void PositionTurretToTarget()
    {
        if (target.transform.position.x < this.transform.position.x)
        {
            if (target.transform.position.y < this.transform.position.y && faceright == true)
            {
                idleKiri = true;
                Flip();
                faceright = false;
                idleBackKiri = false;
                return;
            }
        }

        if (target.transform.position.x < this.transform.position.x)
        {
            if (target.transform.position.y < this.transform.position.y && faceright == false)
            {
                idleKiri = true;
                idleBackKiri = false;
                return;
            }
        }

        if (target.transform.position.x > this.transform.position.x)
        {
            if (target.transform.position.y < this.transform.position.y && faceright == false)
            {
                idleKiri = true;
                Flip();
                faceright = true;
                idleBackKiri = false;
                return;
            }
        }

        if (target.transform.position.x > this.transform.position.x)
        {
            if (target.transform.position.y < this.transform.position.y && faceright == true)
            {
                idleKiri = true;
                idleBackKiri = false;
                return;
            }
        }

        if (target.transform.position.x < this.transform.position.x)
        {
            if (target.transform.position.y > this.transform.position.y && faceright == false)
            {
                idleBackKiri = true;
                idleKiri = false;
                return;
            }
        }

        if (target.transform.position.x < this.transform.position.x)
        {
            if (target.transform.position.y > this.transform.position.y && faceright == true)
            {
                idleBackKiri = true;
                Flip();
                faceright = false;
                idleKiri = false;
                return;
            }
        }

        if (target.transform.position.x > this.transform.position.x)
        {
            if (target.transform.position.y > this.transform.position.y && faceright == true)
            {
                idleBackKiri = true;
                idleKiri = false;
                return;
            }
        }

        if (target.transform.position.x > this.transform.position.x)
        {
            if (target.transform.position.y > this.transform.position.y && faceright == false)
            {
                idleBackKiri = true;
                Flip();
                faceright = true;
                idleKiri = false;
            }
        }
    }

    /// <summary>
    /// Only CharacterSpine's x scale is negated. Callers set faceright to its final value after
    /// calling this.
    /// </summary>
    void Flip()
    {
        faceright = !faceright;
        Vector3 scaleKnight = CharacterSpine.transform.localScale;
        scaleKnight.x *= -1;
        CharacterSpine.transform.localScale = scaleKnight;
    }

    public void ButtonLevelUp()
    {

        // The price is reread from PlayerPrefs, so a value saved elsewhere under keyPriceLevelUp
        // takes precedence over the field.
        priceLevelUp = PlayerPrefs.GetInt(keyPriceLevelUp);
        buttonSound.Play();
        if (PlayerPrefs.HasKey("Coin"))
        {
            coin = PlayerPrefs.GetFloat("Coin");
        }

        // On success the level, coins and next price are all saved. With price 100, increase 50
        // and 250 coins, the pet gains a level, coins drop to 150 and the next price becomes 150.
        // The higher AtkPower appears on the next frame, when BonusAttackPet sees that level has
        // changed.
        if (coin >= priceLevelUp)
        {
            level++;
            PlayerPrefs.SetInt(keyPetLevel, level);

            levelText.text = "Lv" + level;

            coin -= priceLevelUp;
            PlayerPrefs.SetFloat("Coin", coin);
            priceLevelUp += increasePriceLevelUp;
            PlayerPrefs.SetInt(keyPriceLevelUp, priceLevelUp);

            GameObject skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
            Destroy(skillAura, 0.5f);

        }
    }

    public void ButtonStatus()
    {
        // The status board is filled only outside battle, but the range indicator below is shown
        // either way.
        if (battle == 0)
        {
            // StartCoroutine runs StatusDelay up to its first yield straight away. Every pet's
            // range indicator is therefore hidden before the last two lines turn this pet's
            // indicator back on.
            StartCoroutine(StatusDelay());
            petTouched = true;
            StatusOnBoard();
        }

        // A child named "RangeOfAttack" with an Animator must exist here and on every Pet-tagged
        // object.
        transform.Find("RangeOfAttack").gameObject.SetActive(true);
        transform.Find("RangeOfAttack").GetComponent<Animator>().enabled = true;
    }

    IEnumerator StatusDelay()
    {
        // FindGameObjectsWithTag returns only active objects, so upgrade canvases that are already
        // hidden are skipped.
        GameObject[] Pet = GameObject.FindGameObjectsWithTag("Pet");
        for (int i = 0; i < Pet.Length; i++)
        {
            Pet[i].transform.Find("RangeOfAttack").gameObject.SetActive(false);
            Pet[i].transform.Find("RangeOfAttack").GetComponent<Animator>().enabled = false;
        }

        GameObject[] CvUpgrade = GameObject.FindGameObjectsWithTag("CanvasUpgradePet");
        for (int a = 0; a < CvUpgrade.Length; a++)
        {
            CvUpgrade[a].gameObject.SetActive(false);
        }

        // The status fields are written here and again by StatusOnBoard in the same call. The 0.1
        // s wait that follows only ends the coroutine.
        GameObject StatusBoard = GameObject.FindGameObjectWithTag("BoardStatus");
        StatusBoard.GetComponent<global::StatusBoard>().namePet = GetComponent<PetParameter>().namePet;
        StatusBoard.GetComponent<global::StatusBoard>().classPetNumb = GetComponent<PetParameter>().classPet;
        StatusBoard.GetComponent<global::StatusBoard>().levelPet = level;
        StatusBoard.GetComponent<global::StatusBoard>().gradePetNumb = GetComponent<PetParameter>().gradePet;
        StatusBoard.GetComponent<global::StatusBoard>().powerPet = AtkPower;
        StatusBoard.GetComponent<global::StatusBoard>().speedPet = attackSpeed;
        StatusBoard.GetComponent<global::StatusBoard>().skillPet = GetComponent<PetParameter>().skillInfo;

        yield return new WaitForSeconds(0.1f);
    }

    void StatusOnBoard()
    {
        // Needs exactly one active object tagged BoardStatus that carries a StatusBoard component.
        GameObject StatusBoard = GameObject.FindGameObjectWithTag("BoardStatus");
        if (battle == 0)
        {
            StatusBoard.GetComponent<global::StatusBoard>().namePet = GetComponent<PetParameter>().namePet;
            StatusBoard.GetComponent<global::StatusBoard>().classPetNumb = GetComponent<PetParameter>().classPet;
            StatusBoard.GetComponent<global::StatusBoard>().levelPet = level;
            StatusBoard.GetComponent<global::StatusBoard>().gradePetNumb = GetComponent<PetParameter>().gradePet;
            StatusBoard.GetComponent<global::StatusBoard>().powerPet = AtkPower;
            StatusBoard.GetComponent<global::StatusBoard>().speedPet = attackSpeed;
            StatusBoard.GetComponent<global::StatusBoard>().skillPet = GetComponent<PetParameter>().skillInfo;
            // Turns on the Image and Text of each direct child so the board shows. Deeper children
            // are not changed.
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
    /// Each bonus below is cached and recomputed only when its source value or the level changes,
    /// or its flag turns on. Every bonus is a share of the stored base plus the level bonus, never
    /// of the already boosted AtkPower.
    /// </summary>
    void BonusAttackPet()
    {
        if (level != levelCurrently)
        {
            levelCurrently = level;
            // Worked example: level 5 with lvUpAtkPower 2 gives a level bonus of 8. Level 1 gives
            // 0.
            levelPetBonusAttack = (levelCurrently - 1) * lvUpAtkPower;
            // The grade and boost bonuses below are taken again with the new level bonus.
            gradePet = percentageMonsterAttackBoost = percentageMonsterAttackBoostWithGem = 0;
        }

        // The grade comes from PetParameter and is compared with the cached value, so the bonus is
        // recomputed only after a grade or level change.
        gradePetTemp = GetComponent<PetParameter>().gradePet;
        if (gradePetTemp != gradePet)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            gradePet = gradePetTemp;
            gradePetBonusAttack = (levelPetBonusAttack + AtkPower) * ((gradePet - 1) * 50) / 100;
        }

        // Applies at most once for each instance. The pref is set back to 0 at once, so instances
        // started afterwards read 0 in Start and do not apply it again.
        if (bonustryAgain == 1 && bonusAttcakTryAgain == false)
        {
            PlayerPrefs.SetInt("BonusTryAgain", 0);
            bonusAttcakTryAgain = true;

            percentageTryAgainTepm = PlayerPrefs.GetFloat("PercentageMonsterAttackTryAgain");
            if (percentageTryAgainTepm != percentageTryAgain)
            {
                AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
                percentageTryAgain = percentageTryAgainTepm;

                tryAgainBonusAttack = ((AtkPower + levelPetBonusAttack) * percentageTryAgain) / 100;
            }
        }

        // Recomputed only when the saved percentage differs from the cached one, which a level
        // change forces by resetting the cache to 0.
        percentageMonsterAttackBoostTemp = PlayerPrefs.GetFloat("PercentageMonsterAttackBoost");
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

            skillboostWithGemBonusAttack = ((AtkPower + levelPetBonusAttack) * percentageMonsterAttackBoostWithGemTemp) / 100;
        }

        // The bonus is twice (base + level bonus), so the total triples that part. Base 10 with
        // level bonus 4 gives 14 + 28 = 42 before the other bonuses.
        doubleAttackActive = PlayerPrefs.GetFloat("ActiveDoubleAttack");
        if (doubleAttackActive == 1 && doubleAttack == false)
        {
            doubleAttack = true;

            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);

            doubleAttackBonusAttack = (AtkPower + levelPetBonusAttack) * 2;
        }

        attackBoost = PlayerPrefs.GetFloat("AttackBoostBuff");
        if (attackBoost > 0 && buffAttackBoost == false)
        {
            // Latched on the first frame the buff is seen, so the 50% bonus is computed once per buff.
            buffAttackBoost = true;

            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);

            bonusBuffAttackBoost = ((AtkPower + levelPetBonusAttack) * 50) / 100; // add 50%

        }
        else if (attackBoost <= 0)
        {
            buffAttackBoost = false;
            bonusBuffAttackBoost = 0;
        }

        // The totem bonus is recomputed every frame while PetParameter reports the buff as active,
        // so a change in its percentage takes effect at once.
        if (GetComponent<PetParameter>().buffBoostAttack)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);

            bonusBuffAttackBoostTotem = (((AtkPower + levelPetBonusAttack) * GetComponent<PetParameter>().percentageBuffBoostAttack)) / 100; // add by totem
        }
        else
        {
            bonusBuffAttackBoostTotem = 0;
        }


        // Starting again from the stored base each frame keeps the bonuses from compounding. Base
        // 10, level bonus 4, grade 2 (7) and attack boost (7) give 10 + 4 + 7 + 7 = 28.
        AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);

        AtkPower = AtkPower + levelPetBonusAttack + gradePetBonusAttack + skillboostBonusAttack + skillboostWithGemBonusAttack + tryAgainBonusAttack + bonusBuffAttackBoost + doubleAttackBonusAttack + bonusBuffAttackBoostTotem;

    }

    /// <summary>
    /// Shortens the interval by the buff percentage. 2 s with 25% gives 1.5 s. Turning the buff off
    /// restores the saved interval. The status board then shows whichever value is current.
    /// </summary>
    void SpeedUpAttack()
    {
        if (GetComponent<PetParameter>().buffAttackSpeedUp)
        {
            attackSpeed = attackSpeedUpTemp - ((attackSpeedUpTemp * GetComponent<PetParameter>().percentageBuffAttackSpeed) / 100);
        }
        else
        {
            attackSpeed = attackSpeedUpTemp;
        }
    }
}
