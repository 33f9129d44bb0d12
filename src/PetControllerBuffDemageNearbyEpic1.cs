/*
 * Runs a pet turret that loads its attack power, level and level-up price from PlayerPrefs,
 * collects enemies that enter its circle trigger, aims at the one with the lowest HP, and fires
 * while the stored "Battle" value is positive. Each Update first rebuilds AtkPower from the stored
 * base plus every active bonus. It then picks a Spine animation from a priority chain of bool
 * flags and counts down two timers. The normal timer fires a short-lived projectile, and the skill
 * timer spawns an area object; while that object exists, both timers are held at full. Coroutines
 * set the animation flags around each shot, and PositionTurretToTarget sets idle flags and mirrors
 * the sprite. Outside battle, button handlers spend stored coins on levels and fill a shared
 * status board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Start and Update fetch a CircleCollider2D, an AudioSource and PetParameter from this object, and
/// a SkeletonAnimation from it or a child, all without null checks.
/// </summary>
public class PetControllerBuffDemageNearbyEpic1 : MonoBehaviour
{
    private AudioSource buttonSound;
    public GameObject SkillAura;
    public float shootingRange;
    public float fireRate;
    public float rotateSpeed;
    public GameObject TurretAim;
    /// <summary>
    /// Holds every "Enemy"-tagged object that entered the trigger and has not left it. Start
    /// creates it, OnTriggerEnter2D adds to it and OnTriggerExit2D removes from it.
    /// </summary>
    List<GameObject> enemiesInRadius;
    /// <summary>
    /// Current aim. It is set directly when the first enemy enters an empty list; otherwise the
    /// lowest-HP scan chooses it whenever it is null.
    /// </summary>
    private GameObject target;
    /// <summary>
    /// During a target scan this holds the lowest HP found so far, whatever its name says.
    /// </summary>
    private float hpEnemyMax;
    public float startAtkPower;
    /// <summary>
    /// BonusAttackPet overwrites this every frame from the base stored at keyPetPowerUp plus all
    /// bonuses, so any other assignment lasts only until the next Update.
    /// </summary>
    public float AtkPower;
    public float lvUpAtkPower;
    public string keyPetPowerUp;
    /// <summary>
    /// Seconds between normal attacks. SpeedUpAttack rewrites it every frame from
    /// attackSpeedUpTemp.
    /// </summary>
    public float attackSpeed;
    /// <summary>
    /// Countdown to the next normal attack. It is reset to attackSpeed after each shot and after
    /// each skill.
    /// </summary>
    public float attackDelay;
    public float attackSkillSpeed;
    /// <summary>
    /// Countdown to the next skill. It is reset to attackSkillSpeed after each skill and on every
    /// frame while beamSkill exists.
    /// </summary>
    public float attackSkillDelay;

    /// <summary>
    /// True while enemies are in range and the pet is not frozen; both attack timers require it
    /// before firing.
    /// </summary>
    public bool attack;
    /// <summary>
    /// Becomes true once the skill countdown reaches zero. While it is true, the normal countdown
    /// stops.
    /// </summary>
    public bool attackSkill;
    public Rigidbody2D Beam;
    public Transform ShootingPos;
    public Rigidbody2D BeamSkill;

    /// <summary>
    /// The level last used to compute levelPetBonusAttack. Any difference from level makes
    /// BonusAttackPet recompute the level bonus.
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
    /// Cached copy of the "Coin" PlayerPrefs float. It is refreshed only when that key exists.
    /// </summary>
    private float coin;

    public GameObject CharacterSpine;
    private Spine.Unity.SkeletonAnimation myAnim;
    /// <summary>
    /// Update checks these flags in a fixed order: the four attack flags, then attackSkillAnim,
    /// then the four idle flags. The first true flag sets the animation.
    /// </summary>
    public bool attackBackKanan;
    public bool attackBackKiri;
    public bool attackKanan;
    public bool attackKiri;
    public bool idleBackKanan;
    public bool idleBackKiri;
    public bool idleKanan;
    public bool idleKiri;
    public bool attackSkillAnim;
    /// <summary>
    /// Tracks whether CharacterSpine is currently mirrored; Flip toggles it.
    /// </summary>
    public bool faceright;

    public bool petTouched;

    //buff
    public float percentageBuffDemage;
    /// <summary>
    /// Passed to the skill area as destroyDellay.
    /// </summary>
    public float timerBuff;

    // SKILL BOOST
    public float percentageMonsterAttackBoost;
    /// <summary>
    /// Each *Temp field holds the latest stored value, so it can be compared with the value the
    /// current bonus was built from.
    /// </summary>
    public float percentageMonsterAttackBoostTemp;
    public float skillboostBonusAttack;
    public float percentageMonsterAttackBoostWithGem;
    public float percentageMonsterAttackBoostWithGemTemp;
    public float skillboostWithGemBonusAttack;
    public float doubleAttackActive;
    public float doubleAttackBonusAttack;
    public bool doubleAttack;

    // POTION TRY AGAIN
    public float percentageTryAgain;
    public float percentageTryAgainTepm;
    public float tryAgainBonusAttack;

    // BONUS GRADE PET (Legendary / Mythic)
    public float gradePet;
    public float gradePetTemp;
    public float gradePetBonusAttack;

    // POTION ATTACK BOOST
    public float attackBoost;
    public float bonusBuffAttackBoost;
    public bool buffAttackBoost;
    public int bonustryAgain;
    public bool bonusAttcakTryAgain;
    public float attackSpeedUpTemp;

    // BUFF BOOST ATTACK
    public float bonusBuffAttackBoostTotem;

    /// <summary>
    /// The live skill-area object. Unity's overloaded null check makes this read as null once that
    /// object is destroyed, which releases the timers in Update.
    /// </summary>
    public GameObject beamSkill;
    /// <summary>
    /// Re-read from the "Battle" key every Update. A positive value enables attacking, and zero is
    /// what ButtonStatus requires.
    /// </summary>
    int battle;

    /// <summary>
    /// Loads or seeds the three per-pet keys before anything reads them, so later GetFloat/GetInt
    /// calls return the starting values rather than 0.
    /// </summary>
    void Start()
    {
        //set up audio button
        buttonSound = GetComponent<AudioSource>();

        myAnim = GetComponentInChildren<Spine.Unity.SkeletonAnimation>();

        //set power
        if (PlayerPrefs.HasKey(keyPetPowerUp))
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
        }
        else
        {
            AtkPower = startAtkPower;
            // Seeding the key matters because BonusAttackPet re-reads it every frame as the base
            // power.
            PlayerPrefs.SetFloat(keyPetPowerUp, AtkPower);
        }

        //set priceLevelUp
        if (PlayerPrefs.HasKey(keyPriceLevelUp))
        {
            priceLevelUp = PlayerPrefs.GetInt(keyPriceLevelUp);
        }
        else
        {
            priceLevelUp = startPriceLevelUp;
            PlayerPrefs.SetInt(keyPriceLevelUp, priceLevelUp);
        }


        //set level
        if (PlayerPrefs.HasKey(keyPetLevel))
        {
            level = PlayerPrefs.GetInt(keyPetLevel);
        }
        else
        {
            level = 1;
            PlayerPrefs.SetInt(keyPetLevel, level);
        }
        // Shows the level loaded from PlayerPrefs.
        levelText.text = "Lv" + level;

        //set empty list enemies
        enemiesInRadius = new List<GameObject>();

        //set up attack
        CircleCollider2D shootingRangeCollider = GetComponent<CircleCollider2D>();
        // The trigger radius equals shootingRange, so membership in enemiesInRadius is decided by
        // collider overlap at that radius.
        shootingRangeCollider.radius = shootingRange;
        // Both timers start full, so the first normal shot waits attackSpeed seconds and the first
        // skill waits attackSkillSpeed seconds.
        attackDelay = attackSpeed;
        attackSkillDelay = attackSkillSpeed;

        //try Again bonus
        bonustryAgain = PlayerPrefs.GetInt("BonusTryAgain");

        //set attack speed
        attackSpeedUpTemp = attackSpeed;

    }

    /// <summary>
    /// Steps run in this order: bonuses (so AtkPower is current before any shot), animation choice,
    /// aiming, timers, the skill-area hold, the target scan, freeze handling and attack speed. A
    /// target found by the scan is first shot at on a later frame.
    /// </summary>
    void Update()
    {
        // Recomputes AtkPower before any shot can read it this frame.
        BonusAttackPet();
        priceLevelUpText.text = priceLevelUp.ToString("F0");

        //set animation

        if (attackBackKanan == true)
        {
            // Attack animations play once, while the skill and idle animations loop.
            myAnim.loop = false;
            myAnim.AnimationName = "Attack back kanan";
        }
        else
        if (attackBackKiri == true)
        {
            myAnim.loop = false;
            myAnim.AnimationName = "Attack back kiri";
        }
        else
        if (attackKanan == true)
        {
            myAnim.loop = false;
            myAnim.AnimationName = "Attack kanan";
        }
        else
        if (attackKiri == true)
        {
            myAnim.loop = false;
            myAnim.AnimationName = "Attack kiri";
        }
        else
        if (attackSkillAnim == true)
        {
            myAnim.loop = true;
            myAnim.AnimationName = "nari";
        }
        else
        if (idleBackKanan == true)
        {
            myAnim.loop = true;
            myAnim.AnimationName = "Idle back kanan";
        }
        else
        if (idleBackKiri == true)
        {
            myAnim.loop = true;
            myAnim.AnimationName = "Idle back kiri";
        }
        else
        if (idleKanan == true)
        {
            myAnim.loop = true;
            myAnim.AnimationName = "Idle kanan";
        }
        else
        if (idleKiri == true)
        {
            myAnim.loop = true;
            myAnim.AnimationName = "Idle kiri";
        }
        else
        {
            // With no flag set, the same idle animation as idleKiri plays.
            myAnim.loop = true;
            myAnim.AnimationName = "Idle kiri";
        }


        // Aiming and facing only run while there is a target.
        if (enemiesInRadius.Count > 0 && target != null)
        {
            //target aim
            var angle = Mathf.Atan2(TurretAim.transform.position.y - target.transform.position.y, TurretAim.transform.position.x - target.transform.position.x) * Mathf.Rad2Deg + 180;
            // Turns along the shortest arc, by at most rotateSpeed degrees per second.
            var curAngle = Mathf.MoveTowardsAngle(TurretAim.transform.localEulerAngles.z, angle, Time.deltaTime * rotateSpeed);
            TurretAim.transform.eulerAngles = new Vector3(0, 0, curAngle);

            //position pet to target
            PositionTurretToTarget();
        }

        //check battle
        battle = PlayerPrefs.GetInt("Battle");
        // Outside battle both timers freeze at their current values.
        if (battle > 0)
        {
            // ATTACK
            if (attackDelay > 0 && attackSkill == false && attackSkillAnim == false)
            {
                //attackDelay countun
                attackDelay -= 1 * Time.deltaTime;
            }
            else if (attackDelay <= 0 && attackSkill == false && attack == true && target != null)
            {
                // The timer is reset right after the coroutine starts, so the next countdown
                // overlaps the coroutine's 0.5 s of waits. At zero or below without attack or a
                // target, the timer just waits.
                StartCoroutine(PetAttackDelay());
                attackDelay = attackSpeed;
            }

            // ATTACK SKILL
            if (attackSkillDelay > 0 && attackSkillAnim == false)
            {
                //attackSkillDelay countun
                attackSkill = false;
                // While the skill animation plays and the delay is above zero, neither branch
                // runs, so attackSkill keeps its value.
                attackSkillDelay -= 1 * Time.deltaTime;
            }
            else if (attackSkillDelay <= 0)
            {
                // attackSkill stays true until the skill actually fires, and meanwhile the normal
                // countdown is stopped.
                attackSkill = true;
                if (attack == true && attackSkill == true && target != null)
                {
                    StartCoroutine(PetAttackSkillDelay());
                    attackSkillDelay = attackSkillSpeed;
                    // Resetting the normal timer too keeps a normal shot from following straight
                    // after the skill.
                    attackDelay = attackSpeed;
                }
            }
        }


        // While the skill area exists, both timers are pinned at full every frame, so neither
        // attack can fire until it is destroyed.
        if (beamSkill != null)
        {
            attackSkillDelay = attackSkillSpeed;
            attackDelay = attackSpeed;
            if (battle > 0)
            {
                // Keeps the looping "nari" animation playing for as long as the area exists.
                attackSkillAnim = true;
            }
            else
            {
                // Outside battle, attack flags are cleared so the chain falls back to idleKiri.
                attackSkillAnim = false;
                attackKiri = false;
                attackBackKiri = false;
                idleKiri = true;
            }
        }
        else
        {
            // Once the area is gone, the animation chain falls through to the attack and idle
            // flags again.
            attackSkillAnim = false;
        }

        //get target with lowest HP
        if (enemiesInRadius.Count > 0 && target == null)
        {
            // Each outer pass seeds the running minimum with enemy i's HP, and the inner pass
            // keeps the last enemy at or below it. For HP values 30, 10, 10 the result is the
            // third enemy. Ties go to the later entry, enemies at 0 HP or less are skipped, and if
            // all are skipped target stays null.
            for (int i = 0; i < enemiesInRadius.Count; i++)
            {
                if (enemiesInRadius[i].gameObject != null && enemiesInRadius[i].GetComponent<EnemyController>().hp > 0)
                {
                    hpEnemyMax = enemiesInRadius[i].GetComponent<EnemyController>().hp;
                    for (int e = 0; e < enemiesInRadius.Count; e++)
                    {
                        if (enemiesInRadius[e].gameObject != null && enemiesInRadius[e].GetComponent<EnemyController>().hp > 0 && enemiesInRadius[e].GetComponent<EnemyController>().hp <= hpEnemyMax)
                        {
                            hpEnemyMax = enemiesInRadius[e].GetComponent<EnemyController>().hp;
                            target = enemiesInRadius[e];
                        }
                    }
                }
            }
        }


        //attack false when freeze
        if (GetComponent<PetParameter>().attackFreeze)
        {
            // Freezing stops both timers from firing, because each requires attack.
            attack = false;
        }
        else if (!GetComponent<PetParameter>().attackFreeze && enemiesInRadius.Count > 0)
        {
            // When a freeze lifts, attack is restored only if enemies are still in range.
            attack = true;
        }

        //sprite anim pause
        if (GetComponent<PetParameter>().attackFreeze)
        {
            // Disabling the SkeletonAnimation holds the pet's animation while frozen.
            myAnim.GetComponent<Spine.Unity.SkeletonAnimation>().enabled = false;
        }
        else
        {
            myAnim.GetComponent<Spine.Unity.SkeletonAnimation>().enabled = true;
        }

        //set speed up attack
        SpeedUpAttack();
    }


    //Trigger Attack
    void OnTriggerEnter2D(Collider2D other)
    {
        // Only "Enemy"-tagged colliders are tracked.
        if (other.tag == "Enemy")
        {
            // The first enemy into an empty list becomes the target at once, unless the pet is
            // frozen. Later arrivals are picked only by a scan.
            if (enemiesInRadius.Count == 0 && GetComponent<PetParameter>().attackFreeze == false)
            {
                target = other.gameObject;
                attack = true;
            }
            // The enemy is added whether or not it became the target.
            enemiesInRadius.Add(other.gameObject);
        }
    }
    /// <summary>
    /// After removing the leaving enemy, the same lowest-HP scan as in Update picks a new target
    /// from those left. If none are left, it stops attacking.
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
                        for (int e = 0; e < enemiesInRadius.Count; e++)
                        {
                            if (enemiesInRadius[e].gameObject != null && enemiesInRadius[e].GetComponent<EnemyController>().hp > 0 && enemiesInRadius[e].GetComponent<EnemyController>().hp <= hpEnemyMax)
                            {
                                hpEnemyMax = enemiesInRadius[e].GetComponent<EnemyController>().hp;
                                target = enemiesInRadius[e];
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

    //attack
    IEnumerator PetAttackDelay()
    {
        // Four cases by the target's side and height. A shot fires only when the facing matches
        // the side: x at or left of the pet with faceright false, or x to the right with faceright
        // true. Targets below use attackKiri and targets above use attackBackKiri.
        if (target.transform.position.x <= transform.position.x)
        {
            // DEPAN

            if (target.transform.position.y < transform.position.y && faceright == false)
            {
                // DEPAN KIRI
                attackKiri = true;
                // The 0.4 s wind-up lets the non-looping attack animation play before the
                // projectile spawns. The flag is cleared 0.1 s after the shot.
                yield return new WaitForSeconds(0.4f);
                PetAttack();
                yield return new WaitForSeconds(0.1f);
                attackKiri = false;
                yield break;
            }
        }


        if (target.transform.position.x > transform.position.x)
        {
            // DEPAN

            if (target.transform.position.y < transform.position.y && faceright == true)
            {
                // DEPAN KIRI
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
            // BELAKANG

            if (target.transform.position.y > transform.position.y && faceright == false)
            {
                // BELAKANG KIRI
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
            // BELAKANG

            if (target.transform.position.y > transform.position.y && faceright == true)
            {
                // BELAKANG KIRI
                attackBackKiri = true;
                yield return new WaitForSeconds(0.4f);
                PetAttack();
                yield return new WaitForSeconds(0.1f);
                attackBackKiri = false;
            }
        }
    }

    /// <summary>
    /// Uses the same four position and facing cases as PetAttackDelay, but sets no animation flag;
    /// the skill animation comes from beamSkill in Update.
    /// </summary>
    IEnumerator PetAttackSkillDelay()
    {
        if (target.transform.position.x <= transform.position.x)
        {
            // DEPAN

            if (target.transform.position.y < transform.position.y && faceright == false)
            {
                // DEPAN KIRI
                yield return new WaitForSeconds(0.4f);
                // PetAttackSkill sets beamSkill, which from the next Update holds both timers
                // until the area is gone.
                PetAttackSkill();
                yield return new WaitForSeconds(5f);
                yield break;
            }
        }


        if (target.transform.position.x > transform.position.x)
        {
            // DEPAN

            if (target.transform.position.y < transform.position.y && faceright == true)
            {
                // DEPAN KIRI
                yield return new WaitForSeconds(0.4f);
                PetAttackSkill();
                yield return new WaitForSeconds(5f);
                yield break;
            }
        }


        if (target.transform.position.x <= transform.position.x)
        {
            // BELAKANG

            if (target.transform.position.y > transform.position.y && faceright == false)
            {
                // BELAKANG KIRI
                yield return new WaitForSeconds(0.4f);
                PetAttackSkill();
                yield return new WaitForSeconds(5f);
                yield break;
            }
        }

        if (target.transform.position.x > transform.position.x)
        {
            // BELAKANG

            if (target.transform.position.y > transform.position.y && faceright == true)
            {
                // BELAKANG KIRI
                yield return new WaitForSeconds(0.4f);
                PetAttackSkill();
                yield return new WaitForSeconds(5f);
            }
        }


    }

    /// <summary>
    /// Spawns Beam at ShootingPos, gives it the current AtkPower, pushes it with a single AddForce
    /// call in the default Force mode, and removes it after 0.5 s.
    /// </summary>
    void PetAttack()
    {
        Rigidbody2D beam = Instantiate(Beam, ShootingPos.position, ShootingPos.rotation) as Rigidbody2D;
        beam.GetComponent<BeamManager>().atkBeam = AtkPower;
        beam.AddForce(ShootingPos.right * 200);
        Destroy(beam.gameObject, 0.5f);
    }

    /// <summary>
    /// Spawns the skill area at the pet's own position, not at ShootingPos. Its damage is a share
    /// of AtkPower: AtkPower 200 with percentageBuffDemage 25 gives 50.
    /// </summary>
    void PetAttackSkill()
    {
        Rigidbody2D beam = Instantiate(BeamSkill, transform.position, transform.rotation) as Rigidbody2D;
        beam.GetComponent<BuffDemageArea>().atkBeam = (AtkPower * percentageBuffDemage) / 100;
        beam.GetComponent<BuffDemageArea>().destroyDellay = timerBuff;
        beamSkill = beam.gameObject;
    }

    /// <summary>
    /// Sets idleKiri for targets below and idleBackKiri for targets above, flipping the sprite when
    /// facing the wrong side. A target with exactly equal x or y matches no block and leaves the
    /// flags unchanged. These idle flags rank below the attack flags in Update's chain.
    /// </summary>
    void PositionTurretToTarget()
    {
        //target on the left, below
        if (target.transform.position.x < transform.position.x)
        {
            if (target.transform.position.y < transform.position.y && faceright == true)
            {
                idleKiri = true;
                // Flip already toggles faceright, so the next assignment sets the same value it
                // just got.
                Flip();
                faceright = false;
                idleBackKiri = false;
            }
            else
            if (target.transform.position.y < transform.position.y && faceright == false)
            {
                idleKiri = true;
                idleBackKiri = false;
            }
        }
        //target on the right, below
        if (target.transform.position.x > transform.position.x)
        {
            if (target.transform.position.y < transform.position.y && faceright == false)
            {
                idleKiri = true;
                Flip();
                faceright = true;
                idleBackKiri = false;
            }
            else
            if (target.transform.position.y < transform.position.y && faceright == true)
            {
                idleKiri = true;
                idleBackKiri = false;
            }
        }
        //target on the left, above
        if (target.transform.position.x < transform.position.x)
        {
            if (target.transform.position.y > transform.position.y && faceright == false)
            {
                idleBackKiri = true;
                idleKiri = false;
            }
            else
            if (target.transform.position.y > transform.position.y && faceright == true)
            {
                idleBackKiri = true;
                Flip();
                faceright = false;
                idleKiri = false;
            }
        }
        //target on the right, above
        if (target.transform.position.x > transform.position.x)
        {
            if (target.transform.position.y > transform.position.y && faceright == true)
            {
                idleBackKiri = true;
                idleKiri = false;
            }
            else
            if (target.transform.position.y > transform.position.y && faceright == false)
            {
                idleBackKiri = true;
                Flip();
                faceright = true;
                idleKiri = false;
            }
        }
    }


    /// <summary>
    /// Mirrors CharacterSpine by negating localScale.x. Two calls restore the original facing.
    /// </summary>
    private void Flip()
    {
        faceright = !faceright;
        Vector3 Scaler = CharacterSpine.transform.localScale;
        Scaler.x *= -1;
        CharacterSpine.transform.localScale = Scaler;
    }


    /// <summary>
    /// Re-reads the price from PlayerPrefs before comparing. Coins 500, price 300 and increase 100
    /// give level +1, coins 200 and a new price of 400. The level bonus to AtkPower applies on the
    /// next Update, because level then differs from levelCurrently.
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
            level = level + 1;
            PlayerPrefs.SetInt(keyPetLevel, level);
            levelText.text = "Lv" + level;
            coin = coin - priceLevelUp;
            PlayerPrefs.SetFloat("Coin", coin);
            priceLevelUp = priceLevelUp + increasePriceLevelUp;
            PlayerPrefs.SetInt(keyPriceLevelUp, priceLevelUp);
            // A level-up effect that is removed after 0.5 s.
            GameObject lvUp = Instantiate(SkillAura, transform.position, transform.rotation) as GameObject;
            Destroy(lvUp, 0.5f);
        }
    }

    /// <summary>
    /// Uses the battle value read in the last Update, so the board is filled only outside battle.
    /// </summary>
    public void ButtonStatus()
    {
        if (battle == 0)
        {
            // StartCoroutine runs StatusDelay up to its first yield immediately. All pets' ranges
            // are hidden before the lines below show this pet's range again.
            StartCoroutine(StatusDelay());

            //bool interactbel
            petTouched = true;
            //ButtonStatus
            StatusOnBoard();
        }

        // This sits outside the battle check, so in battle it still shows this pet's range,
        // without hiding the others.
        transform.Find("RangeOfAttack").gameObject.SetActive(true);
        transform.Find("RangeOfAttack").GetComponent<Animator>().enabled = true;
    }

    /// <summary>
    /// Hides every pet's range indicator and every "CanvasUpgradePet" object, then copies this
    /// pet's stats onto the "BoardStatus" object.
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
        // global:: selects the StatusBoard component type rather than the local variable of the
        // same name.
        StatusBoard.GetComponent<global::StatusBoard>().namePet = GetComponent<PetParameter>().namePet;
        StatusBoard.GetComponent<global::StatusBoard>().classPetNumb = GetComponent<PetParameter>().classPet;
        StatusBoard.GetComponent<global::StatusBoard>().levelPet = level;
        StatusBoard.GetComponent<global::StatusBoard>().gradePetNumb = GetComponent<PetParameter>().gradePet;
        StatusBoard.GetComponent<global::StatusBoard>().powerPet = AtkPower;
        StatusBoard.GetComponent<global::StatusBoard>().speedPet = attackSpeed;
        StatusBoard.GetComponent<global::StatusBoard>().skillPet = GetComponent<PetParameter>().skillInfo;
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Writes the same stats as StatusDelay, then turns on every Image and Text among the board's
    /// direct children. Deeper children are not touched.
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
            StatusBoard.GetComponent<global::StatusBoard>().skillPet = GetComponent<PetParameter>().skillInfo;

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
    /// Rebuilds AtkPower each frame as the stored base plus the sum of all bonus fields. Each bonus
    /// is recomputed only when its source value changes. Most steps reload the base first, because
    /// AtkPower still holds last frame's total and would otherwise compound.
    /// </summary>
    void BonusAttackPet()
    {
        //bonus attack for level up
        if (level != levelCurrently)
        {
            // For example, level 5 with lvUpAtkPower 10 gives a level bonus of 40.
            levelCurrently = level;
            levelPetBonusAttack = (levelCurrently - 1) * lvUpAtkPower;
            // The grade and boost bonuses below are taken again with the new level bonus.
            gradePet = percentageMonsterAttackBoost = percentageMonsterAttackBoostWithGem = 0;
        }

        //bonus attack for pet garde pet
        gradePetTemp = GetComponent<PetParameter>().gradePet;
        // A level change resets gradePet to 0, which forces this branch to run.
        if (gradePetTemp != gradePet)
        {
            // Reloads the base so the grade bonus is built from base power, not from last frame's
            // total.
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            gradePet = gradePetTemp;
            // Each grade above 1 adds 50% of base plus level bonus: grade 1 adds 0 and grade 3
            // adds 100%. This runs when the grade or the level changes.
            gradePetBonusAttack = ((levelPetBonusAttack + AtkPower) * (((gradePet - 1) * 50) / 100));
        }

        //bonus try again
        if (bonustryAgain == 1 && bonusAttcakTryAgain == false)
        {
            // The try-again bonus is used up once. The stored flag is cleared and
            // bonusAttcakTryAgain latches, while bonustryAgain is read only in Start. Base 100,
            // level bonus 40 and 20% give 28.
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

        //set skill boost attack
        percentageMonsterAttackBoostTemp = PlayerPrefs.GetFloat("PercentageMonsterAttackBoost");
        // Runs when the stored percentage changes, or after a level change reset the applied value
        // to 0. Base 100, level bonus 40 and 10% give 14.
        if (percentageMonsterAttackBoostTemp != percentageMonsterAttackBoost)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            percentageMonsterAttackBoost = percentageMonsterAttackBoostTemp;
            skillboostBonusAttack = ((AtkPower + levelPetBonusAttack) * percentageMonsterAttackBoostTemp) / 100;
        }

        //set skill boost with gem
        percentageMonsterAttackBoostWithGemTemp = PlayerPrefs.GetFloat("PercentageMonsterAttackBoostWithGem");
        if (percentageMonsterAttackBoostWithGemTemp != percentageMonsterAttackBoostWithGem)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            percentageMonsterAttackBoostWithGem = percentageMonsterAttackBoostWithGemTemp;
            skillboostWithGemBonusAttack = ((AtkPower + levelPetBonusAttack) * percentageMonsterAttackBoostWithGemTemp) / 100;
        }

        //set doubleAttack
        doubleAttackActive = PlayerPrefs.GetFloat("ActiveDoubleAttack");
        // Latches once. It adds twice (base + level bonus), so the final sum contains that amount
        // three times.
        if (doubleAttackActive == 1 && doubleAttack == false)
        {
            doubleAttack = true;
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            doubleAttackBonusAttack = ((AtkPower + levelPetBonusAttack) * 2);
        }

        //bonus potion attack boost

        attackBoost = PlayerPrefs.GetFloat("AttackBoostBuff");
        // The potion adds 50% of (base + level bonus), computed once when it turns on and cleared
        // when the stored value drops to 0 or below.
        if (attackBoost > 0 && buffAttackBoost == false)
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

        //bonus totem attack boost
        if (GetComponent<PetParameter>().buffBoostAttack == true)
        {
            // Recomputed every frame while the totem buff is on, from PetParameter's percentage.
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            bonusBuffAttackBoostTotem = (((AtkPower + levelPetBonusAttack) * GetComponent<PetParameter>().percentageBuffBoostAttack) / 100);
        }
        else
        {
            bonusBuffAttackBoostTotem = 0;
        }

        // Base 100, level bonus 40 and grade 2 (bonus 70) with no other bonuses give AtkPower 210.
        AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
        AtkPower = AtkPower + levelPetBonusAttack + gradePetBonusAttack + skillboostBonusAttack + skillboostWithGemBonusAttack + tryAgainBonusAttack + bonusBuffAttackBoost + doubleAttackBonusAttack + bonusBuffAttackBoostTotem;
    }

    /// <summary>
    /// Shortens the attack interval by the buff percentage: a base of 2 s with 25% gives 1.5 s. It
    /// always starts from attackSpeedUpTemp, which Start copies from the configured attackSpeed, so
    /// the cut never compounds. The new value takes effect at the next timer reset.
    /// </summary>
    void SpeedUpAttack()
    {
        if (GetComponent<PetParameter>().buffAttackSpeedUp == true)
        {
            attackSpeed = attackSpeedUpTemp - ((attackSpeedUpTemp * GetComponent<PetParameter>().percentageBuffAttackSpeed) / 100);

        }
        else
        {
            attackSpeed = attackSpeedUpTemp;
        }
    }
}
