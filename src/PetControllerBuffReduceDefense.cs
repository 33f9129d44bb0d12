/*
 * Runs one pet turret. It tracks enemies inside its circular trigger, targets the one with the
 * lowest positive hp and turns an aim object toward it. While the "Battle" pref is above zero, it
 * fires a plain beam on one countdown and a buff-carrying skill beam on a longer one. Level,
 * level-up price and base power are kept in PlayerPrefs under inspector-set keys, and
 * BonusAttackPet rebuilds AtkPower every frame from that base plus bonuses read from PlayerPrefs
 * and the sibling PetParameter. Facing logic and attack coroutines only set boolean flags, which
 * Update turns into Spine animation names. Start must run first, because it creates the enemy list
 * and sizes the trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

/// <summary>
/// Expects an AudioSource, a CircleCollider2D used as a trigger and a PetParameter on the same
/// object, plus a SkeletonAnimation somewhere in its children.
/// </summary>
public class PetControllerBuffReduceDefense : MonoBehaviour
{

    /// <summary>
    /// Played on every level-up press, whether or not the purchase succeeds.
    /// </summary>
    AudioSource buttonSound;

    /// <summary>
    /// Prefab shown for 0.5 s when a skill attack starts and after a successful level-up.
    /// </summary>
    public GameObject SkillAura;

    /// <summary>
    /// Copied into the trigger radius in Start only, so changing it later does not resize the
    /// detection area.
    /// </summary>
    public float shootingRange;
    public float fireRate;
    /// <summary>
    /// Largest turn of the aim, in degrees per second, passed to MoveTowardsAngle.
    /// </summary>
    public float rotateSpeed;

    public GameObject TurretAim;

    /// <summary>
    /// Every object tagged Enemy that entered the trigger and has not left; a duplicate entry is
    /// possible if the same object enters twice.
    /// </summary>
    List<GameObject> enemiesInRadius;
    /// <summary>
    /// Current target; when it is null while enemies remain, Update picks a new one by lowest hp.
    /// </summary>
    GameObject target;
    /// <summary>
    /// Holds the running lowest hp during a target search, not a maximum.
    /// </summary>
    float hpEnemyMax;

    /// <summary>
    /// Base power used and stored only when no value exists yet under keyPetPowerUp.
    /// </summary>
    public float startAtkPower;
    /// <summary>
    /// Total power after all bonuses, recomputed each frame and copied into every beam at the
    /// moment it is fired.
    /// </summary>
    public float AtkPower;
    /// <summary>
    /// Power added per level above 1: levelPetBonusAttack = (level - 1) * lvUpAtkPower.
    /// </summary>
    public float lvUpAtkPower;
    public string keyPetPowerUp;
    /// <summary>
    /// Seconds between plain shots; attackDelay counts down from it, and SpeedUpAttack may shorten
    /// it each frame.
    /// </summary>
    public float attackSpeed;
    public float attackDelay;
    /// <summary>
    /// Seconds between skill shots; attackSkillDelay counts down from it.
    /// </summary>
    public float attackSkillSpeed;
    public float attackSkillDelay;

    /// <summary>
    /// True while there are enemies and PetParameter does not freeze attacks; both countdowns fire
    /// only when it is true.
    /// </summary>
    public bool attack;
    /// <summary>
    /// Becomes true when the skill countdown reaches zero; while true, the plain countdown is
    /// paused.
    /// </summary>
    public bool attackSkill;

    public Rigidbody2D Beam;
    public Transform ShootingPos;
    public Rigidbody2D BeamSkill;

    /// <summary>
    /// Persisted under keyPetLevel; BonusAttackPet notices a change through levelCurrently.
    /// </summary>
    public int level = 1;

    /// <summary>
    /// Level last seen by BonusAttackPet; a mismatch with level triggers the level and grade
    /// recomputation.
    /// </summary>
    public int levelCurrently;
    public float levelPetBonusAttack;

    public Text levelText;
    public string keyPetLevel;

    /// <summary>
    /// Added to priceLevelUp after each successful purchase; the new price is stored under
    /// keyPriceLevelUp.
    /// </summary>
    public int increasePriceLevelUp;
    public int priceLevelUp;
    public int startPriceLevelUp;
    public Text priceLevelUpText;
    public string keyPriceLevelUp;

    //----Money---------
    float coin;

    //---Pet Spine-----
    public GameObject CharacterSpine;
    /// <summary>
    /// Spine animation whose name and loop flag Update sets each frame from the flags below.
    /// </summary>
    SkeletonAnimation myAnim;

    /// <summary>
    /// Animation flags read by Update in the order they are declared here, so an attack flag
    /// overrides any idle flag.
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
    /// Whether CharacterSpine is mirrored relative to its starting scale; Flip toggles it together
    /// with the x scale.
    /// </summary>
    public bool faceright;

    /// <summary>
    /// Set when the status board is opened outside battle.
    /// </summary>
    public bool petTouched;

    /// <summary>
    /// Passed to the skill beam's BeamManager together with timerBuff.
    /// </summary>
    public float percentageBuffDemage;

    public float timerBuff;

    //---Skill Pet----

    public float percentageMonsterAttackBoost;
    /// <summary>
    /// The Temp fields hold this frame's pref value, so a bonus is recomputed only when it differs
    /// from the value last applied.
    /// </summary>
    public float percentageMonsterAttackBoostTemp;
    public float skillboostBonusAttack;

    //---SkillPet------

    public float percentageMonsterAttackBoostWithGem;
    public float percentageMonsterAttackBoostWithGemTemp;
    public float skillboostWithGemBonusAttack;

    //Skill doubleAttack
    public float doubleAttackActive;
    /// <summary>
    /// Stays latched once set; nothing in this class clears doubleAttack or this bonus.
    /// </summary>
    public float doubleAttackBonusAttack;
    public bool doubleAttack;

    public float percentageTryAgain;
    /// <summary>
    /// Holds the try-again percentage just read from prefs; it is compared with percentageTryAgain.
    /// </summary>
    public float percentageTryAgainTepm;
    public float tryAgainBonusAttack;

    /// <summary>
    /// Grade last applied to gradePetBonusAttack; zeroing it forces a recomputation on the next
    /// pass.
    /// </summary>
    public float gradePet;
    public float gradePetTemp;
    public float gradePetBonusAttack;

    /// <summary>
    /// Latest "AttackBoostBuff" pref value; any positive value enables a 50% bonus.
    /// </summary>
    public float attackBoost;
    public float bonusBuffAttackBoost;
    public bool buffAttackBoost;
    /// <summary>
    /// Read from prefs only in Start, so a try-again bonus granted after this pet started is not
    /// seen.
    /// </summary>
    public int bonustryAgain;
    public bool bonusAttcakTryAgain;

    /// <summary>
    /// Unbuffed attack interval saved in Start; SpeedUpAttack always works from it, so buffs never
    /// compound.
    /// </summary>
    public float attackSpeedUpTemp;

    public float bonusBuffAttackBoostTotem;

    /// <summary>
    /// Refreshed from the "Battle" pref in each Update; ButtonStatus uses the last value read.
    /// </summary>
    int battle;

    // Start is called before the first frame update
    void Start()
    {
        buttonSound = GetComponent<AudioSource>();
        myAnim = GetComponentInChildren<SkeletonAnimation>();

        // The base power is read or seeded here; BonusAttackPet rereads this key each frame before
        // adding bonuses.
        if (PlayerPrefs.HasKey(keyPetPowerUp))
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
        }

        else
        {
            AtkPower = startAtkPower;
            PlayerPrefs.SetFloat(keyPetPowerUp, AtkPower);
        }

        //-----Price Level Up----

        if(PlayerPrefs.HasKey(keyPriceLevelUp))
        {
            // Uses the stored price if one exists; otherwise the start price is stored for later
            // purchases.
            priceLevelUp = PlayerPrefs.GetInt(keyPriceLevelUp);
        }

        else
        {
            priceLevelUp = startPriceLevelUp;
            PlayerPrefs.SetInt(keyPriceLevelUp, priceLevelUp);
        }

        //-----Level Up----

        if (PlayerPrefs.HasKey(keyPetLevel))
        {
            // A first run stores level 1, so the level bonus starts at zero.
            level = PlayerPrefs.GetInt(keyPetLevel);
        }

        else
        {
            level = 1;
            PlayerPrefs.SetInt(keyPetLevel, level);
        }
        levelText.text = "Lv" + level;

        // Created before any trigger callback can add to it; OnTriggerEnter2D and Update both rely
        // on it.
        enemiesInRadius = new List<GameObject>();
        CircleCollider2D myCollider = GetComponent<CircleCollider2D>();
        myCollider.radius = shootingRange;

        // Both countdowns start full, so the first shots come one full interval after the battle
        // starts.
        attackDelay = attackSpeed;
        attackSkillDelay = attackSkillSpeed;

        // A missing key reads as 0, which leaves the try-again bonus off.
        bonustryAgain = PlayerPrefs.GetInt("BonusTryAgain");

        attackSpeedUpTemp = attackSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        // Runs first, so AtkPower already holds this frame's total when any beam is spawned.
        BonusAttackPet();

        //----Update Price Level Up-------
        priceLevelUpText.text = priceLevelUp.ToString("F0");

        //----Pet Spine-------------
        if(attackBackKanan)
        {
            // Attack animations play once and idle ones loop; when no flag is set, the fallback is
            // "Idle kiri".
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


        //-------------Rotate Turret To Target---------

        if (enemiesInRadius.Count > 0 && target != null)
        {
            // Gives the angle of the vector from the aim to the target. For example, a target
            // straight to the right yields atan2(0, negative) = 180, plus 180 = 360, which is the
            // same as 0.
            float targetAngle = Mathf.Atan2(TurretAim.transform.position.y - target.transform.position.y, TurretAim.transform.position.x - target.transform.position.x) *
                Mathf.Rad2Deg + 180;
            // Turns at most rotateSpeed * deltaTime degrees per frame, and MoveTowardsAngle takes
            // the shorter way around 360.
            float lerpAngle = Mathf.MoveTowardsAngle(TurretAim.transform.localEulerAngles.z, targetAngle, Time.deltaTime * rotateSpeed);
            TurretAim.transform.eulerAngles = new Vector3(0, 0, lerpAngle);

            PositionTurretToTarget();
        }

        //------------Time Low------------

        battle = PlayerPrefs.GetInt("Battle");

        if (battle > 0)
        {
            // While the skill is ready, this countdown is frozen, so plain shots wait behind the
            // skill.
            if (attackDelay > 0 && !attackSkill)
            {
                attackDelay -= 1f * Time.deltaTime;
            }

            else if (attackDelay <= 0 && !attackSkill && attack && target != null)
            {
                // If the countdown hit zero with no target, it stays at zero, and the shot fires
                // on the first frame a target and attack are both present.
                StartCoroutine(PetAttackDelay());
                attackDelay = attackSpeed;
            }

            // Clearing attackSkill on every counting frame means it is true only in the frames
            // after the countdown reaches zero.
            if (attackSkillDelay > 0)
            {
                attackSkill = false;
                attackSkillDelay -= 1f * Time.deltaTime;
            }

            else if (attackSkillDelay <= 0)
            {
                // Stays true until a skill shot can fire; until then the plain countdown stays
                // paused.
                attackSkill = true;
                if (attack && attackSkill && target != null)
                {
                    StartCoroutine(PetAttackSkillDelay());
                    // Both timers restart, so a plain shot cannot follow the skill shot right
                    // away.
                    attackSkillDelay = attackSkillSpeed;
                    attackDelay = attackSpeed;
                }
            }
        }

        //--------------Take Low HP Monster------------

        if (enemiesInRadius.Count > 0 && target == null)
        {
            // The inner loop keeps the last entry whose hp is at most the running minimum, so the
            // result is the last live enemy with the lowest positive hp. For example, hp 30, 10,
            // 20, 10 picks the fourth. If every entry has hp 0 or less, target stays null.
            for (int i = 0; i < enemiesInRadius.Count; i++)
            {
                if (enemiesInRadius[i].gameObject!=null && enemiesInRadius[i].GetComponent<EnemyController>().hp > 0)
                {
                    hpEnemyMax = enemiesInRadius[i].GetComponent<EnemyController>().hp;

                    for (int j = 0; j < enemiesInRadius.Count; j++)
                    {
                        if (enemiesInRadius[j].gameObject!=null && enemiesInRadius[j].GetComponent<EnemyController>().hp > 0 && enemiesInRadius[j].GetComponent<EnemyController>().hp <= hpEnemyMax)
                        {
                            hpEnemyMax = enemiesInRadius[j].GetComponent<EnemyController>().hp;
                            target = enemiesInRadius[j];
                        }
                    }

                }

            }
        }

        //------------Pet Attack--------------

        if (GetComponent<PetParameter>().attackFreeze)
        {
            attack = false;
        }
        else if (!GetComponent<PetParameter>().attackFreeze && enemiesInRadius.Count > 0)
        {
            attack = true;
        }

        // Disabling the skeleton component holds the current pose while frozen.
        if (GetComponent<PetParameter>().attackFreeze )
        {
            myAnim.GetComponent<SkeletonAnimation>().enabled = false;
        }

        else
        {
            myAnim.GetComponent<SkeletonAnimation>().enabled = true;
        }

        // Runs after the countdowns, so a new interval only takes effect at the next reset of
        // attackDelay.
        SpeedUpAttack();

    }

    //------------Trigger Enemy-------------
    private void OnTriggerEnter2D (Collider2D other)
    {
        // The first enemy in becomes the target at once, without an hp comparison; later arrivals
        // only join the list.
        if (other.tag == "Enemy")
        {
            if (enemiesInRadius.Count == 0 && !GetComponent<PetParameter>().attackFreeze)
            {
                target = other.gameObject;
                attack = true;
            }
            enemiesInRadius.Add(other.gameObject);
        }
    }
    /// <summary>
    /// Removing an enemy repeats the lowest-hp choice over the remaining entries, using the same
    /// nested loops as Update.
    /// </summary>
    private void OnTriggerExit2D (Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            // List.Remove drops only the first matching entry, so a duplicated enemy stays listed
            // once.
            enemiesInRadius.Remove(other.gameObject);
            if(enemiesInRadius.Count > 0)
            {
                // Cleared first, so if no remaining enemy has positive hp, the target stays null.
                target = null;
                for (int i = 0; i < enemiesInRadius.Count; i++)
                {
                    if (enemiesInRadius[i].gameObject!=null && enemiesInRadius[i].GetComponent<EnemyController>().hp > 0)
                    {
                        hpEnemyMax = enemiesInRadius[i].GetComponent<EnemyController>().hp;

                        for (int j = 0; j < enemiesInRadius.Count; j++)
                        {
                            if (enemiesInRadius[j].gameObject!=null && enemiesInRadius[j].GetComponent<EnemyController>().hp > 0 && enemiesInRadius[j].GetComponent<EnemyController>().hp <= hpEnemyMax)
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
                // With nobody left, attacking stops until OnTriggerEnter2D sets it again.
                target = null;
                attack = false;
            }
        }
    }

    //-----PetAttackDelay------

    IEnumerator PetAttackDelay()
    {
        // Picks an attack animation from the target's side and height and the current facing:
        // attackKiri for targets below and attackBackKiri for targets above. The shot comes 0.4 s
        // in, and the flag is held 0.1 s longer. When no case matches, such as a target at the
        // same height, the coroutine ends without firing, although Update has already reset
        // attackDelay.
        if (target.transform.position.x<=transform.position.x)
        {
            if (target.transform.position.y<transform.position.y && !faceright)
            {
                attackKiri = true;
                yield return new WaitForSeconds(.4f);
                PetAttack();
                yield return new WaitForSeconds(.1f);
                attackKiri = false;
                yield break;
            }
        }

        if(target.transform.position.x>transform.position.x)
        {
            if(target.transform.position.y<transform.position.y && faceright)
            {
                attackKiri = true;
                yield return new WaitForSeconds(.4f);
                PetAttack();
                yield return new WaitForSeconds(.1f);
                attackKiri = false;
                yield break;
            }
        }

        if(target.transform.position.x <=transform.position.x)
        {
            if(target.transform.position.y>transform.position.y && !faceright)
            {
                attackBackKiri = true;
                yield return new WaitForSeconds(.4f);
                PetAttack();
                yield return new WaitForSeconds(.1f);
                attackBackKiri = false;
                yield break;
            }
        }

        if (target.transform.position.x > transform.position.x)
        {
            if (target.transform.position.y > transform.position.y && faceright)
            {
                attackBackKiri = true;
                yield return new WaitForSeconds(.4f);
                PetAttack();
                yield return new WaitForSeconds(.1f);
                attackBackKiri = false;
            }
        }
    }

    //-----PetAttackSkillDelay-----

    IEnumerator PetAttackSkillDelay()
    {
        // Same case choice and timing as PetAttackDelay, but the aura is spawned at once and a
        // skill beam is fired instead.
        if (target.transform.position.x <= transform.position.x)
        {
            if (target.transform.position.y < transform.position.y && !faceright)
            {
                attackKiri = true;
                GameObject skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
                Destroy(skillAura, 0.5f);
                yield return new WaitForSeconds(.4f);
                PetAttackSkill();
                yield return new WaitForSeconds(.1f);
                attackKiri = false;
                yield break;
            }
        }

        if (target.transform.position.x > transform.position.x)
        {
            if (target.transform.position.y < transform.position.y && faceright)
            {
                attackKiri = true;
                GameObject skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
                Destroy(skillAura, 0.5f);
                yield return new WaitForSeconds(.4f);
                PetAttackSkill();
                yield return new WaitForSeconds(.1f);
                attackKiri = false;
                yield break;
            }
        }

        if (target.transform.position.x <= transform.position.x)
        {
            if (target.transform.position.y > transform.position.y && !faceright)
            {
                attackBackKiri = true;
                GameObject skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
                Destroy(skillAura, 0.5f);
                yield return new WaitForSeconds(.4f);
                PetAttackSkill();
                yield return new WaitForSeconds(.1f);
                attackBackKiri = false;
                yield break;
            }
        }

        if (target.transform.position.x > transform.position.x)
        {
            if (target.transform.position.y > transform.position.y && faceright)
            {
                attackBackKiri = true;
                GameObject skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
                Destroy(skillAura, 0.5f);
                yield return new WaitForSeconds(.4f);
                PetAttackSkill();
                yield return new WaitForSeconds(.1f);
                attackBackKiri = false;
            }
        }
    }

    /// <summary>
    /// The beam flies along ShootingPos's x axis with a force of 200 and is destroyed after 0.5 s
    /// whether or not it hits.
    /// </summary>
    void PetAttack()
    {
        Rigidbody2D obj = Instantiate(Beam, ShootingPos.position, ShootingPos.rotation) as Rigidbody2D;
        obj.GetComponent<BeamManager>().atkBeam = AtkPower;
        obj.AddForce(ShootingPos.right * 200f);
        Destroy(obj.gameObject, 0.5f);
    }

    void PetAttackSkill()
    {
        // The skill beam also carries timerBuff and percentageBuffDemage to its BeamManager.
        Rigidbody2D obj = Instantiate(BeamSkill, ShootingPos.position, ShootingPos.rotation) as Rigidbody2D;
        obj.GetComponent<BeamManager>().atkBeam = AtkPower;
        obj.GetComponent<BeamManager>().timer = timerBuff;
        obj.GetComponent<BeamManager>().percentageBuff = percentageBuffDemage;
        obj.AddForce(ShootingPos.right * 200f);
        Destroy(obj.gameObject, 0.5f);
    }

    //-------------PositionTurretToTarget--------
    void PositionTurretToTarget()
    {
        // Sets idleKiri for targets below and idleBackKiri for targets above, and calls Flip when
        // the target's side disagrees with faceright. Because Flip already toggles faceright, the
        // assignment after it restates the same value. For example, facing right with a target
        // lower left, Flip sets false and the line sets false again. A target at the same x or y
        // matches no case and leaves the flags unchanged.
        if (target.transform.position.x < this.transform.position.x)
        {
            if (target.transform.position.y < this.transform.position.y && faceright)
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
            if (target.transform.position.y < this.transform.position.y && !faceright)
            {
                idleKiri = true;
                idleBackKiri = false;
                return;
            }
        }

        if(target.transform.position.x > this.transform.position.x)
        {
            if(target.transform.position.y < this.transform.position.y && !faceright)
            {
                idleKiri = true;
                Flip();
                faceright = true;
                idleBackKiri = false;
                return;
            }
        }

        if(target.transform.position.x > this.transform.position.x)
        {
            if(target.transform.position.y < this.transform.position.y && faceright)
            {
                idleKiri = true;
                idleBackKiri = false;
                return;
            }
        }

        if(target.transform.position.x < this.transform.position.x)
        {
            if(target.transform.position.y > this.transform.position.y && !faceright)
            {
                idleBackKiri = true;
                idleKiri = false;
                return;
            }
        }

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

        if (target.transform.position.x > this.transform.position.x)
        {
            if (target.transform.position.y > this.transform.position.y && faceright)
            {
                idleBackKiri = true;
                idleKiri = false;
                return;
            }
        }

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

    void Flip()
    {
        // Mirrors only CharacterSpine by negating its x scale; the aim object is rotated
        // separately in Update.
        faceright = !faceright;
        Vector3 Scaler = this.CharacterSpine.transform.localScale;
        Scaler.x *= -1;
        this.CharacterSpine.transform.localScale = Scaler;
    }

    //----------------Button------------------

    public void ButtonLevelUp()
    {
        // Price and coin come from prefs, not from fields, so the purchase uses the stored values.
        // Without a "Coin" key, coin keeps its last value, which starts at 0.
        priceLevelUp = PlayerPrefs.GetInt(keyPriceLevelUp);
        buttonSound.Play();

        if (PlayerPrefs.HasKey("Coin"))
        {
            coin = PlayerPrefs.GetFloat("Coin");
        }

        
            // Example: coin 150, price 100, increase 25 gives the next level, coin 50 and a next
            // price of 125. The power gain comes later, through BonusAttackPet's level check.
            if (coin >= priceLevelUp)
            {
                level = level + 1;
                PlayerPrefs.SetInt(keyPetLevel, level);
                levelText.text = "Lv" + level;
                coin -= priceLevelUp;
                PlayerPrefs.SetFloat("Coin", coin);

                priceLevelUp += increasePriceLevelUp;
                PlayerPrefs.SetInt(keyPriceLevelUp, priceLevelUp);

                GameObject skillAura = Instantiate(SkillAura, this.transform.position, this.transform.rotation);
                Destroy(skillAura, 0.5f);
            }
        
       
    }

    public void ButtonStatus()
    {
        // The board is filled only outside battle, but the range ring is shown either way.
        if (battle==0)
        {
            StartCoroutine(StatusDelay());
            petTouched = true;
            StatusOnBoard();
        }

        // This runs after StatusDelay has hidden every pet's ring, since the coroutine runs up to
        // its first yield inside StartCoroutine. As a result, only this pet's ring stays visible.
        transform.Find("RangeOfAttack").gameObject.SetActive(true);
        transform.Find("RangeOfAttack").GetComponent<Animator>().enabled = true;
    }

    IEnumerator StatusDelay()
    {
        // FindGameObjectsWithTag returns only active objects, so rings and canvases that are
        // already hidden are skipped.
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

        // Fills the same board fields that StatusOnBoard writes right after; the wait at the end
        // delays nothing else.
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

    void StatusOnBoard()
    {
        GameObject StatusBoard = GameObject.FindGameObjectWithTag("BoardStatus");

        if (battle==0)
        {
            StatusBoard.GetComponent<StatusBoard>().namePet = GetComponent<PetParameter>().namePet;
            StatusBoard.GetComponent<StatusBoard>().classPetNumb = GetComponent<PetParameter>().classPet;
            StatusBoard.GetComponent<StatusBoard>().levelPet = level;
            StatusBoard.GetComponent<StatusBoard>().gradePetNumb = GetComponent<PetParameter>().gradePet;
            StatusBoard.GetComponent<StatusBoard>().powerPet = AtkPower;
            StatusBoard.GetComponent<StatusBoard>().speedPet = attackSpeed;
            StatusBoard.GetComponent<StatusBoard>().skillPet = GetComponent<PetParameter>().skillInfo;

            // Enables the Image and Text on direct children only; deeper descendants are left as
            // they are.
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

    void BonusAttackPet()
    {
        

        // Runs first, so every bonus recomputed below uses the new level bonus. For example, level
        // 5 with lvUpAtkPower 2 gives 8.
        if (level != levelCurrently)
        {
            levelCurrently = level;
            levelPetBonusAttack = (levelCurrently-1) * lvUpAtkPower;
            // The grade and boost bonuses below are taken again with the new level bonus.
            gradePet = percentageMonsterAttackBoost = percentageMonsterAttackBoostWithGem = 0;

        }

        gradePetTemp = GetComponent<PetParameter>().gradePet;

        if (gradePetTemp != gradePet)
        {
            // AtkPower still holds last frame's total, so it is reset to the stored base before
            // use; otherwise each bonus would be taken on top of earlier bonuses.
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);

            gradePet = gradePetTemp;

            // Grade adds 50% of (base + level bonus) for each grade above 1, so grade 1 adds
            // nothing. With base 10 and level bonus 4, grade 3 gives 14 * 100 / 100 = 14. It is
            // recomputed when the grade or the level changes.
            gradePetBonusAttack = ((levelPetBonusAttack + AtkPower) * ((gradePet-1) * 50) / 100);
        }

        // Applied at most once per instance. Clearing the pref means instances that start later
        // read 0.
        if(bonustryAgain==1 && !bonusAttcakTryAgain)
        {
            PlayerPrefs.SetInt("BonusTryAgain", 0);

            bonusAttcakTryAgain = true;

            percentageTryAgainTepm = PlayerPrefs.GetFloat("PercentageMonsterAttackTryAgain");

            if(percentageTryAgainTepm!=percentageTryAgain)
            {
                AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
                percentageTryAgain = percentageTryAgainTepm;

                tryAgainBonusAttack = ((AtkPower + levelPetBonusAttack) * percentageTryAgain) / 100;
            }
        }

        // Example: 20% with base 10 and level bonus 4 gives 14 * 20 / 100 = 2.8. The bonus is
        // recomputed only when the pref value changes.
        percentageMonsterAttackBoostTemp = PlayerPrefs.GetFloat("PercentageMonsterAttackBoost");
        if(percentageMonsterAttackBoostTemp !=percentageMonsterAttackBoost)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            percentageMonsterAttackBoost = percentageMonsterAttackBoostTemp;

            skillboostBonusAttack = ((AtkPower + levelPetBonusAttack) * percentageMonsterAttackBoostTemp) / 100;
        }

        //-------SkillPet-------
        percentageMonsterAttackBoostWithGemTemp = PlayerPrefs.GetFloat("PercentageMonsterAttackBoostWithGem");
        if(percentageMonsterAttackBoostWithGemTemp !=percentageMonsterAttackBoostWithGem)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            percentageMonsterAttackBoostWithGem = percentageMonsterAttackBoostWithGemTemp;

            skillboostWithGemBonusAttack = ((AtkPower + levelPetBonusAttack) * percentageMonsterAttackBoostWithGemTemp) / 100;
        }

        // Adds twice the base plus level bonus. For example, base 10 with level bonus 4 adds 28.
        doubleAttackActive = PlayerPrefs.GetFloat("ActiveDoubleAttack");

        if(doubleAttackActive==1 && !doubleAttack)
        {
            doubleAttack = true;
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            doubleAttackBonusAttack = (AtkPower + levelPetBonusAttack) * 2;
        }

        attackBoost = PlayerPrefs.GetFloat("AttackBoostBuff");

        // Latches at 50% while the pref is positive; a value of zero or less clears both the flag
        // and the bonus so a later boost can apply again.
        if(attackBoost>0 && !buffAttackBoost)
        {
            buffAttackBoost = true;
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            bonusBuffAttackBoost = ((AtkPower + levelPetBonusAttack) * 50)/100;
        }
        else if (attackBoost <= 0)
        {
            buffAttackBoost = false;
            bonusBuffAttackBoost = 0;
        }

        // Recomputed every frame while the totem flag is on, so a change in its percentage applies
        // at once.
        if(GetComponent<PetParameter>().buffBoostAttack)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);

            bonusBuffAttackBoostTotem = ((AtkPower + levelPetBonusAttack) * GetComponent<PetParameter>().percentageBuffBoostAttack)/100;
        }
        else
        {
            bonusBuffAttackBoostTotem = 0;
        }

        // Example: base 10, level bonus 4 and grade-3 bonus 14 with no other bonuses give 28.
        AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
        AtkPower = AtkPower + levelPetBonusAttack + gradePetBonusAttack+ skillboostBonusAttack+ skillboostWithGemBonusAttack + tryAgainBonusAttack
            + bonusBuffAttackBoost + doubleAttackBonusAttack + bonusBuffAttackBoostTotem;
    }

    void SpeedUpAttack()
    {
        if(GetComponent<PetParameter>().buffAttackSpeedUp)
        {
            // Example: a 2 s interval with a 25% buff gives 2 - 0.5 = 1.5 s. At 100% or more the
            // interval becomes zero or negative.
            attackSpeed = attackSpeedUpTemp - attackSpeedUpTemp*GetComponent<PetParameter>().percentageBuffAttackSpeed/100;
        }
        else
        {
            attackSpeed = attackSpeedUpTemp;
        }
    }
}
