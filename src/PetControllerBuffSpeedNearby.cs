/*
 * Drives a pet turret in a 2D scene: it keeps a list of enemy objects inside its circular trigger,
 * targets the living one with the lowest hp, turns an aim object toward it and, while the stored
 * Battle value is positive, fires a damage beam on one timer and a skill projectile on a second
 * timer. Each frame BonusAttackPet rebuilds AtkPower from the stored base power plus level, grade
 * and boost bonuses, and SpeedUpAttack shortens the shot interval while a buff is on. Boolean
 * flags set by the aiming and attack code choose the Spine animation in Update. Public button
 * handlers buy level-ups with stored coins and fill the status board outside battle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;

/// <summary>
/// Expects a CircleCollider2D, an AudioSource and a PetParameter on the same object and a
/// SkeletonAnimation in a child, all fetched with GetComponent.
/// </summary>
public class PetControllerBuffSpeedNearby : MonoBehaviour
{

    private AudioSource buttonSound;
    public GameObject SkillAura;
    /// <summary>
    /// Start copies this radius onto the CircleCollider2D once, so changing it afterwards does not
    /// resize the trigger.
    /// </summary>
    public float shootingRange;
    public float fireRate;
    public float rotateSpeed;
    public GameObject TurretAim;
    /// <summary>
    /// Enemy objects that entered the trigger and have not left. Add does not check for duplicates
    /// and Remove drops only the first match. Entries can be destroyed objects, which the selection
    /// loops test for.
    /// </summary>
    private List<GameObject> enemiesInRadius;
    /// <summary>
    /// Current enemy to aim at and attack. While it is null, Update picks a new one from
    /// enemiesInRadius.
    /// </summary>
    private GameObject target;
    /// <summary>
    /// Scratch value for target selection: the lowest hp found so far in the scan.
    /// </summary>
    private float hpEnemyMax;
    public float startAtkPower;
    /// <summary>
    /// Effective power. Start loads the stored base, then BonusAttackPet overwrites it every frame
    /// with base plus all bonuses. Only Start writes the keyPetPowerUp key, and only when it is
    /// missing.
    /// </summary>
    public float AtkPower;
    public float lvUpAtkPower;
    public string keyPetPowerUp;
    /// <summary>
    /// Seconds between normal shots. The value at Start becomes the base in attackSpeedUpTemp, and
    /// SpeedUpAttack rewrites this field from that base every frame.
    /// </summary>
    public float attackSpeed;
    /// <summary>
    /// Countdown to the next normal shot. It is reset to attackSpeed after each shot and after each
    /// skill.
    /// </summary>
    public float attackDelay;
    public float attackSkillSpeed;
    /// <summary>
    /// Countdown to the next skill. While it is above zero, attackSkill is forced false.
    /// </summary>
    public float attackSkillDelay;
    /// <summary>
    /// True while enemies are in range and the pet is not frozen. Neither timer fires without it.
    /// </summary>
    public bool attack;
    public bool attackSkill;
    public Rigidbody2D Beam;
    public Transform ShootingPos;
    public Rigidbody2D BeamSkill;
    /// <summary>
    /// Loaded from keyPetLevel in Start and raised by ButtonLevelUp. BonusAttackPet notices a
    /// change by comparing it with levelCurrently.
    /// </summary>
    public int level = 1;
    /// <summary>
    /// Level the current level bonus was built for. A mismatch with level makes BonusAttackPet
    /// recompute the bonus.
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
    private float coin;
    public GameObject CharacterSpine;

    private SkeletonAnimation myAnim;
    /// <summary>
    /// Animation request flags, checked in Update in the order declared here. Attack flags win over
    /// idle flags, and when none is set the idle left animation loops.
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
    /// Whether CharacterSpine is currently mirrored. Flip toggles it together with the x scale, and
    /// the attack coroutines fire only when it matches the target's side.
    /// </summary>
    public bool faceright;

    public bool petTouched;
    /// <summary>
    /// Passed to each skill projectile as its percentageBuff, with timerBuff as its buffCount.
    /// </summary>
    public float percentageBuffDemage;
    public float timerBuff;
    public float percentageMonsterAttackBoost;
    public float percentageMonsterAttackBoostTemp;
    public float skillboostBonusAttack;
    public float percentageMonsterAttackBoostWithGem;
    public float percentageMonsterAttackBoostWithGemTemp;
    public float skillboostWithGemBonusAttack;
    /// <summary>
    /// Read from the ActiveDoubleAttack key. BonusAttackPet adds its bonus once the value is 1.
    /// </summary>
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
    /// <summary>
    /// Value of the BonusTryAgain key captured in Start. A value of 1 grants the one-time try-again
    /// bonus.
    /// </summary>
    public int bonustryAgain;
    public bool bonusAttcakTryAgain;
    /// <summary>
    /// Base shot interval captured from attackSpeed in Start. SpeedUpAttack derives attackSpeed
    /// from it.
    /// </summary>
    public float attackSpeedUpTemp;
    public float bonusBuffAttackBoostTotem;
    /// <summary>
    /// Stored Battle value, refreshed each Update. ButtonStatus uses the last value read.
    /// </summary>
    private int battle;





    // Use this for initialization
    void Start()
    {
        buttonSound = GetComponent<AudioSource>();
        myAnim = GetComponentInChildren<SkeletonAnimation>();

        // Each of these three blocks loads a saved value or, on first run, writes the default so
        // later reads find the key.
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
        // The trigger radius is the attack range that drives OnTriggerEnter2D and OnTriggerExit2D.
        CircleCollider2D RadiusOfcircleAttack = GetComponent<CircleCollider2D>();
        RadiusOfcircleAttack.radius = shootingRange;
        // Both timers start full, so once battle begins the first shot waits attackSpeed seconds
        // and the first skill waits attackSkillSpeed seconds.
        attackDelay = attackSpeed; //untuk fire rate
        attackSkillDelay = attackSkillSpeed;//untuk skill rate
        // Read only once here. BonusAttackPet clears the stored key after granting the bonus, so a
        // pet whose Start runs after that reads 0.
        bonustryAgain = PlayerPrefs.GetInt("BonusTryAgain");
        attackSpeedUpTemp = attackSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        // Runs first so that shots fired later in this frame use this frame's AtkPower.
        BonusAttackPet();
        priceLevelUpText.text = priceLevelUp.ToString("F0");


        //============================== Animation Pet ============================
        if (attackBackKanan)
        {
            // Attack animations play once; idle ones loop.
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

        //============================== Animation Pet End ============================
        if (enemiesInRadius.Count > 0 && target != null)
        {
            // Atan2 of (aim minus target) plus 180 gives the angle from the aim to the target. For
            // a target straight to the right, atan2(0, negative) is 180, and adding 180 gives 360,
            // which is 0 degrees, pointing right.
            float angel = Mathf.Atan2(TurretAim.transform.position.y - target.transform.position.y, TurretAim.transform.position.x - target.transform.position.x) * Mathf.Rad2Deg + 180f;
            // MoveTowardsAngle takes the shorter way round and turns at most rotateSpeed degrees
            // per second.
            float move = Mathf.MoveTowardsAngle(TurretAim.transform.localEulerAngles.z, angel, Time.deltaTime * rotateSpeed);
            TurretAim.transform.eulerAngles = new Vector3(0f, 0f, move);
            // Facing is updated here, before the timers below. An attack started this frame
            // therefore usually finds faceright already matching the target's side.
            PositionTurretToTarget();
        }

        // The timers run only while the stored Battle value is positive. Otherwise they keep their
        // current values.
        battle = PlayerPrefs.GetInt("Battle");
        if (battle > 0)
        {
            // The normal shot timer pauses while a skill is due. Once it reaches zero it waits for
            // attack and a target, so the shot fires as soon as both are there.
            if (attackDelay > 0f && !attackSkill)
            {
                attackDelay -= 1 * Time.deltaTime;
            }
            else if (attackDelay <= 0f && !attackSkill && attack && target != null)
            {
                StartCoroutine(PetAttackDelay());
                attackDelay = attackSpeed;
            }

            if (attackSkillDelay > 0f)
            {
                attackSkill = false;
                attackSkillDelay -= 1 * Time.deltaTime;
            }
            else if (attackSkillDelay <= 0f)
            {
                // At zero the skill takes priority: attackSkill pauses the normal timer until the
                // skill fires. Without attack or a target the skill simply stays due.
                attackSkill = true;
                if (attack && attackSkill && target != null)
                {
                    // Both timers restart after the skill, so a normal shot cannot follow it
                    // straight away.
                    StartCoroutine(PetAttackSkillDelay());
                    attackSkillDelay = attackSkillSpeed;
                    attackDelay = attackSpeed;
                }
            }
        }

        // Picks the living enemy with the lowest hp, and because of <= the last one in the list
        // wins ties. For hp 30, 10, 10 the target becomes the third entry. Enemies with hp 0 or
        // less are skipped, so target stays null if none is alive.
        if (enemiesInRadius.Count > 0 && target == null)
        {
            for (int i = 0; i < enemiesInRadius.Count; i++)
            {
                if (enemiesInRadius[i].gameObject != null)
                {
                    if (enemiesInRadius[i].GetComponent<EnemyController>().hp > 0)
                    {
                        hpEnemyMax = enemiesInRadius[i].GetComponent<EnemyController>().hp;
                        for (int j = 0; j < enemiesInRadius.Count; j++)
                        {
                            if (enemiesInRadius[j].gameObject != null && enemiesInRadius[j].GetComponent<EnemyController>().hp > 0 && enemiesInRadius[j].GetComponent<EnemyController>().hp <= hpEnemyMax)
                            {
                                hpEnemyMax = enemiesInRadius[j].GetComponent<EnemyController>().hp;
                                target = (enemiesInRadius[j]);
                            }
                        }
                    }
                }
            }
        }


        // attackFreeze from PetParameter stops attacking and disables the SkeletonAnimation so it
        // no longer updates. Lifting the freeze restores attack only if enemies are still in
        // range.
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

        // Runs last, so a new attackSpeed takes effect only when a timer is next reset to it.
        SpeedUpAttack();
    }

    /// <summary>
    /// Only colliders tagged Enemy count. The first enemy to enter becomes the target at once
    /// unless the pet is frozen. Later ones only join the list and are chosen by hp once the
    /// current target is cleared.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {

            if (enemiesInRadius.Count == 0 && GetComponent<PetParameter>().attackFreeze == false)
            {
                target = other.gameObject;
                attack = true;
            }
            enemiesInRadius.Add(other.gameObject);
        }
    }


    /// <summary>
    /// Any enemy leaving clears the target and reselects by lowest hp among those still in range,
    /// even if the one leaving was not the target. With nobody left, the pet stops attacking.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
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
                                target = (enemiesInRadius[j]);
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
    /// Plays an attack animation, fires after 0.4 s and clears the flag 0.1 s later. A target below
    /// the pet uses the attack left animation and one above uses the attack back left animation.
    /// The side check passes only when faceright matches the target's side, with equal x counting
    /// as left. If no branch matches, for example when the target is level with the pet, no shot is
    /// fired.
    /// </summary>
    IEnumerator PetAttackDelay()
    {
        // The target is read only here. The beam follows ShootingPos, so a target that dies during
        // the 0.4 s wait does not stop the shot.
        if (target.transform.position.x <= this.transform.position.x)
        {
            if (target.transform.position.y < this.transform.position.y && !faceright)
            {
                attackKiri = true;
                yield return new WaitForSeconds(0.4f);
                PetAttack();
                yield return new WaitForSeconds(0.1f);
                attackKiri = false;
                yield break;
            }
        }
        else if (target.transform.position.x > this.transform.position.x)
        {
            if (target.transform.position.y < this.transform.position.y && faceright)
            {
                attackKiri = true;
                yield return new WaitForSeconds(0.4f);
                PetAttack();
                yield return new WaitForSeconds(0.1f);
                attackKiri = false;
                yield break;
            }
        }

        if (target.transform.position.x <= this.transform.position.x)
        {
            if (target.transform.position.y > this.transform.position.y && !faceright)
            {
                attackBackKiri = true;
                yield return new WaitForSeconds(0.4f);
                PetAttack();
                yield return new WaitForSeconds(0.1f);
                attackBackKiri = false;
                yield break;
            }
        }
        else if (target.transform.position.x > this.transform.position.x)
        {
            if (target.transform.position.y > this.transform.position.y && faceright)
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
    /// Uses the same animation choice and side check as PetAttackDelay. It also spawns a SkillAura
    /// effect at the pet, destroyed after 0.5 s, and fires the skill projectile after 0.4 s.
    /// </summary>
    IEnumerator PetAttackSkillDelay()
    {
        if (target.transform.position.x <= this.transform.position.x)
        {
            if (target.transform.position.y < this.transform.position.y && !faceright)
            {
                attackKiri = true;

                GameObject skillAura = Instantiate(SkillAura, this.transform.position, this.transform.rotation);
                Destroy(skillAura, 0.5f);

                yield return new WaitForSeconds(0.4f);
                PetAttackSkill();
                yield return new WaitForSeconds(0.1f);
                attackKiri = false;
                yield break;
            }
        }
        else if (target.transform.position.x > this.transform.position.x)
        {
            if (target.transform.position.y < this.transform.position.y && faceright)
            {
                attackKiri = true;

                GameObject skillAura = Instantiate(SkillAura, this.transform.position, this.transform.rotation);
                Destroy(skillAura, 0.5f);

                yield return new WaitForSeconds(0.4f);
                PetAttackSkill();
                yield return new WaitForSeconds(0.1f);
                attackKiri = false;
                yield break;
            }
        }

        if (target.transform.position.x <= this.transform.position.x)
        {
            if (target.transform.position.y > this.transform.position.y && !faceright)
            {
                attackBackKiri = true;

                GameObject skillAura = Instantiate(SkillAura, this.transform.position, this.transform.rotation);
                Destroy(skillAura, 0.5f);

                yield return new WaitForSeconds(0.4f);
                PetAttackSkill();
                yield return new WaitForSeconds(0.1f);
                attackBackKiri = false;
                yield break;
            }
        }
        else if (target.transform.position.x > this.transform.position.x)
        {
            if (target.transform.position.y > this.transform.position.y && faceright)
            {
                attackBackKiri = true;

                GameObject skillAura = Instantiate(SkillAura, this.transform.position, this.transform.rotation);
                Destroy(skillAura, 0.5f);

                yield return new WaitForSeconds(0.4f);
                PetAttackSkill();
                yield return new WaitForSeconds(0.1f);
                attackBackKiri = false;
            }
        }
    }

    /// <summary>
    /// Spawns a beam at ShootingPos carrying this frame's AtkPower as its damage. It pushes the
    /// beam with a force of 200 along ShootingPos.right and destroys it after 0.5 s, which limits
    /// its reach.
    /// </summary>
    void PetAttack()
    {
        Rigidbody2D bulletClone = Instantiate(Beam, ShootingPos.position, ShootingPos.rotation);
        bulletClone.GetComponent<BeamManager>().atkBeam = AtkPower;
        bulletClone.AddForce(ShootingPos.right * 200);
        Destroy(bulletClone.gameObject, 0.5f);
    }
    /// <summary>
    /// Spawns the skill projectile at the pet's own position with no force. It hands the projectile
    /// the buff duration and percentage and destroys it after 0.5 s.
    /// </summary>
    void PetAttackSkill()
    {
        Rigidbody2D bulletClone = Instantiate(BeamSkill, this.transform.position, ShootingPos.rotation);
        bulletClone.GetComponent<ExplosionBuffReduceSpeedNearby>().buffCount = timerBuff;
        bulletClone.GetComponent<ExplosionBuffReduceSpeedNearby>().percentageBuff = percentageBuffDemage;
        Destroy(bulletClone.gameObject, 0.5f);
    }


    /// <summary>
    /// Sets the idle pose and facing from the target's quadrant. A target below gives idleKiri and
    /// one above gives idleBackKiri. The pet flips when faceright does not match the side the
    /// target is on. The numbered blocks are the eight side, height and facing combinations. A
    /// target with equal x or equal y matches none of them, and nothing changes.
    /// </summary>
    void PositionTurretToTarget()
    {
        //4
        if (target.transform.position.x < this.transform.position.x)
        {
            if (target.transform.position.y < this.transform.position.y && faceright)
            {
                idleKiri = true;
                // Flip already toggles faceright; the assignment after it sets the same value.
                Flip();
                faceright = false;

                idleBackKiri = false;
                return;
            }
        }
        //1
        if (target.transform.position.x < this.transform.position.x)
        {
            if (target.transform.position.y < this.transform.position.y && !faceright)
            {
                idleKiri = true;

                idleBackKiri = false;
                return;
            }
        }

        //3 
        if (target.transform.position.x > this.transform.position.x)
        {
            if (target.transform.position.y < this.transform.position.y && !faceright)
            {
                idleKiri = true;
                Flip();
                faceright = true;

                idleBackKiri = false;
                return;
            }

        }

        //2
        if (target.transform.position.x > this.transform.position.x)
        {
            if (target.transform.position.y < this.transform.position.y && faceright)
            {
                idleKiri = true;

                idleBackKiri = false;
                return;
            }
        }

        //5
        if (target.transform.position.x < this.transform.position.x)
        {
            if (target.transform.position.y > this.transform.position.y && !faceright)
            {
                idleBackKiri = true;
                idleKiri = false;
                return;
            }
        }

        //8
        if (target.transform.position.x < this.transform.position.x)
        {
            if (target.transform.position.y > this.transform.position.y && faceright)
            {
                idleBackKiri = true;
                Flip();
                faceright = false;

                idleKiri = false;
                return;
            }
        }

        //6
        if (target.transform.position.x > this.transform.position.x)
        {
            if (target.transform.position.y > this.transform.position.y && faceright)
            {
                idleBackKiri = true;

                idleKiri = false;
                return;
            }
        }

        //7
        if (target.transform.position.x > this.transform.position.x)
        {
            if (target.transform.position.y > this.transform.position.y && !faceright)
            {
                idleBackKiri = true;
                Flip();
                faceright = true;

                idleKiri = false;
            }
        }
    }

    /// <summary>
    /// Negates CharacterSpine's x scale, so two calls restore the original look. faceright is
    /// toggled alongside so the two stay in step.
    /// </summary>
    void Flip()
    {
        faceright = !faceright;

        Vector3 theScale = CharacterSpine.transform.localScale;
        theScale.x *= -1;
        CharacterSpine.transform.localScale = theScale;
    }

    /// <summary>
    /// Reads the price and coins from storage rather than the fields, so changes made by other
    /// scripts are seen. If the Coin key is missing, coin keeps its previous value, which starts at
    /// 0. Example: 500 coins, price 100 and increase 50 give one level, 400 coins and a price of
    /// 150. BonusAttackPet applies the attack bonus for the new level on the next Update.
    /// </summary>
    public void ButtonLevelUp()
    {
        priceLevelUp = PlayerPrefs.GetInt(keyPriceLevelUp);
        buttonSound.Play();
        if (PlayerPrefs.HasKey("Coin"))
        {
            coin = PlayerPrefs.GetFloat("Coin");
        }

        if (coin >= priceLevelUp)
        {
            level++;
            PlayerPrefs.SetInt(keyPetLevel, level);//Prefs untuk level
            levelText.text = "Lv" + level;
            coin = coin - priceLevelUp;
            PlayerPrefs.SetFloat("Coin", coin);
            priceLevelUp += increasePriceLevelUp;
            PlayerPrefs.SetInt(keyPriceLevelUp, priceLevelUp);

            GameObject skillAura = Instantiate(SkillAura, this.transform.position, this.transform.rotation);
            Destroy(skillAura, 0.5f);
        }
    }
    /// <summary>
    /// When the last battle value read is 0, StatusDelay runs synchronously up to its yield, so
    /// every pet's range indicator is hidden before the last two lines show this pet's. Those two
    /// lines also run during battle, when other pets' indicators are left as they are.
    /// </summary>
    public void ButtonStatus()
    {
        if (battle == 0)
        {
            StartCoroutine(StatusDelay());
            petTouched = true;
            StatusOnBoard();
        }

        transform.Find("RangeOfAttack").gameObject.SetActive(true);
        transform.Find("RangeOfAttack").GetComponent<Animator>().enabled = true;
    }
    /// <summary>
    /// Hides every Pet-tagged range indicator and every upgrade canvas. It then copies this pet's
    /// name, class, level, grade, power, speed and skill info to the StatusBoard.
    /// FindGameObjectsWithTag finds only active objects.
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
        StatusBoard.GetComponent<StatusBoard>().namePet = this.GetComponent<PetParameter>().namePet;
        StatusBoard.GetComponent<StatusBoard>().classPetNumb = this.GetComponent<PetParameter>().classPet;
        StatusBoard.GetComponent<StatusBoard>().levelPet = this.level;
        StatusBoard.GetComponent<StatusBoard>().gradePetNumb = this.GetComponent<PetParameter>().gradePet;
        StatusBoard.GetComponent<StatusBoard>().powerPet = this.AtkPower;
        StatusBoard.GetComponent<StatusBoard>().speedPet = this.attackSpeed;
        StatusBoard.GetComponent<StatusBoard>().skillPet = this.GetComponent<PetParameter>().skillInfo;

        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Writes the same values to the board and enables every Image and Text on its direct children,
    /// which shows the board. Deeper descendants are not touched.
    /// </summary>
    void StatusOnBoard()
    {
        GameObject StatusBoard = GameObject.FindGameObjectWithTag("BoardStatus");
        if (battle == 0)
        {
            StatusBoard.GetComponent<StatusBoard>().namePet = this.GetComponent<PetParameter>().namePet;
            StatusBoard.GetComponent<StatusBoard>().classPetNumb = this.GetComponent<PetParameter>().classPet;
            StatusBoard.GetComponent<StatusBoard>().levelPet = this.level;
            StatusBoard.GetComponent<StatusBoard>().gradePetNumb = this.GetComponent<PetParameter>().gradePet;
            StatusBoard.GetComponent<StatusBoard>().powerPet = this.AtkPower;
            StatusBoard.GetComponent<StatusBoard>().speedPet = this.attackSpeed;
            StatusBoard.GetComponent<StatusBoard>().skillPet = this.GetComponent<PetParameter>().skillInfo;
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
    /// Rebuilds AtkPower each frame as the stored base plus eight bonuses, each a share of stored
    /// base plus level bonus. Most bonuses are recalculated only when their input changes. AtkPower
    /// is reloaded from storage before each formula because between calls it holds last frame's
    /// total, and using that total would stack bonuses on bonuses.
    /// </summary>
    void BonusAttackPet()
    {
        if (level != levelCurrently)
        {
            levelCurrently = level;
            // Example: level 4 with lvUpAtkPower 2 gives (4 - 1) * 2 = 6; level 1 adds nothing.
            levelPetBonusAttack = (levelCurrently - 1) * lvUpAtkPower;
            // The grade and boost bonuses below are taken again with the new level bonus.
            gradePet = percentageMonsterAttackBoost = percentageMonsterAttackBoostWithGem = 0;
        }
        gradePetTemp = GetComponent<PetParameter>().gradePet;
        if (gradePetTemp != gradePet)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            gradePet = gradePetTemp;
            // Grade adds 50% per grade above 1: grade 1 adds nothing, and grade 3 doubles base
            // plus level bonus. This is recalculated when the grade read from PetParameter
            // or the level changes.
            gradePetBonusAttack = (levelPetBonusAttack + AtkPower) * ((gradePet - 1) * 50) / 100;
        }

        // One-time bonus. The stored flag is cleared at once so it is consumed, and
        // bonusAttcakTryAgain keeps this block from running again while it stays true.
        if (bonustryAgain == 1 && bonusAttcakTryAgain == false)
        {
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

        percentageMonsterAttackBoostTemp = PlayerPrefs.GetFloat("PercentageMonsterAttackBoost");
        // The bonus is recalculated when the stored percentage or the level changes. For example,
        // 20 on base 10 plus a level bonus of 5 gives 3.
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

        // This method never clears doubleAttack. Once granted, the bonus of twice (base plus level
        // bonus) stays even if the key returns to 0.
        doubleAttackActive = PlayerPrefs.GetFloat("ActiveDoubleAttack");
        if (doubleAttackActive == 1 && doubleAttack == false)
        {
            doubleAttack = true;
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            doubleAttackBonusAttack = (AtkPower + levelPetBonusAttack) * 2;
        }

        attackBoost = PlayerPrefs.GetFloat("AttackBoostBuff");
        // Computed once when the buff starts and dropped as soon as the stored value falls to 0 or
        // below. Example: base 10 and level bonus 5 give 7.5.
        if (attackBoost > 0 && buffAttackBoost == false)
        {
            buffAttackBoost = true;
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            bonusBuffAttackBoost = (AtkPower + levelPetBonusAttack) * 50 / 100;
        }
        else if (attackBoost <= 0)
        {
            buffAttackBoost = false;
            bonusBuffAttackBoost = 0;
        }

        // Recomputed every frame while the PetParameter buff is on, so a change to its percentage
        // applies at once.
        if (GetComponent<PetParameter>().buffBoostAttack)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            bonusBuffAttackBoostTotem = (AtkPower + levelPetBonusAttack) * GetComponent<PetParameter>().percentageBuffBoostAttack / 100;
        }
        else
        {
            bonusBuffAttackBoostTotem = 0;
        }

        AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
        // Example: base 10, level bonus 5, a grade 2 bonus of 7.5 and a 20% boost of 3 give 25.5.
        AtkPower = AtkPower + levelPetBonusAttack + gradePetBonusAttack + skillboostBonusAttack + skillboostWithGemBonusAttack + tryAgainBonusAttack + bonusBuffAttackBoost + doubleAttackBonusAttack + bonusBuffAttackBoostTotem;
    }

    /// <summary>
    /// Shortens the shot interval by the buff percentage, and without the buff it returns to the
    /// base. For example, a 2 s base with 25% gives 1.5 s. At 100% the interval is 0 and a shot
    /// starts on every frame that has a target.
    /// </summary>
    void SpeedUpAttack()
    {
        if (GetComponent<PetParameter>().buffAttackSpeedUp)
        {
            attackSpeed = attackSpeedUpTemp - attackSpeedUpTemp * GetComponent<PetParameter>().percentageBuffAttackSpeed / 100;
        }
        else
        {
            attackSpeed = attackSpeedUpTemp;
        }
    }
}
