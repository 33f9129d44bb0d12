/*
 * Drives one tower-style pet in a Unity 2D scene: it tracks enemies inside a trigger circle, aims
 * at the one with the lowest remaining hp, and fires normal beams and periodic skill beams while
 * the saved "Battle" value is above zero. Update runs the frame loop in a set order: recompute
 * attack power from saved and buff values, pick the Spine animation from the flag fields, rotate
 * and face the target, advance both attack timers, pick a new target if needed, then apply freeze
 * and speed buffs. The trigger callbacks keep the enemy list and target current. Level, level-up
 * price and base power persist through PlayerPrefs keys set in the Inspector. UI button handlers
 * level the pet up with saved coins and fill the shared status board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Needs a CircleCollider2D (used as the detection trigger), an AudioSource, a PetParameter and a
/// child SkeletonAnimation on the same object.
/// </summary>
public class PetControllerBuffDemageAttack : MonoBehaviour
{
    /// <summary>
    /// Played on each level-up button press.
    /// </summary>
    AudioSource buttonSound;
    public GameObject SkillAura;
    //deteksi enemy
    public float shootingRange;
    public float fireRate;
    public float rotateSpeed;
    public GameObject TurretAim;
    /// <summary>
    /// Enemies currently inside the trigger circle, in entry order; destroyed enemies can stay in
    /// it until they fire an exit.
    /// </summary>
    private List<GameObject> enemiesInRadius;

    //target = transform paling dekat
    private GameObject target;
    /// <summary>
    /// Working minimum used while scanning for the lowest-hp enemy, despite its name.
    /// </summary>
    private float hpEnemyMax;

    //attack pet
    public float startAtkPower;
    /// <summary>
    /// Effective power sent with each beam; BonusAttackPet rebuilds it every frame from the saved
    /// base plus all bonuses, so writes from elsewhere last one frame.
    /// </summary>
    public float AtkPower;
    public float lvUpAtkPower;
    public string keyPetPowerUp;

    public float attackSpeed;
    /// <summary>
    /// Seconds left until the next normal attack; reset to attackSpeed after each shot.
    /// </summary>
    public float attackDelay;
    public float attackSkillSpeed;
    /// <summary>
    /// Seconds left until the next skill attack.
    /// </summary>
    public float attackSkillDelay;
    /// <summary>
    /// True while an enemy is in range and the pet is not frozen; both timers fire only when it is
    /// set.
    /// </summary>
    public bool attack;
    /// <summary>
    /// Set when the skill timer runs out; it pauses the normal timer until the skill is fired.
    /// </summary>
    public bool attackSkill;
    public Rigidbody2D Beam;
    public Transform ShootingPos;
    public Rigidbody2D BeamSkill;

    //level pet
    public int level = 1;
    /// <summary>
    /// Level the bonuses were last computed for; a mismatch with level triggers a recompute in
    /// BonusAttackPet.
    /// </summary>
    public int levelCurrently;
    public float levelPetBonusAttack;
    public Text levelText;
    public string keyPetLevel;

    //price level up
    public int increasePriceLevelUp;
    public int priceLevelUp;
    public int startPriceLevelUp;
    public Text priceLevelUpText;
    public string keyPriceLevelUp;
    /// <summary>
    /// Coin balance read from PlayerPrefs at level-up time.
    /// </summary>
    private float coin;

    //spine
    public GameObject CharacterSpine;
    private Spine.Unity.SkeletonAnimation myAnim;
    /// <summary>
    /// Attack flags take priority over the idle flags when Update chooses the animation; the
    /// coroutines hold them true for about 0.5 s.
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
    /// Tracks which way CharacterSpine is mirrored; Flip toggles it, and the aiming and attack
    /// branches test it.
    /// </summary>
    public bool faceright;
    public bool petTouched;

    //buff demage
    public float percentageBuffDemage;
    public float timerBuff;
    public float percentageMonsterAttackBoost;
    public float percentageMonsterAttackBoostTemp;
    public float skillboostBonusAttack;
    public float percentageMonsterAttackBoostWithGem;
    public float percentageMonsterAttackBoostWithGemTemp;
    public float skillboostWithGemBonusAttack;

    /// <summary>
    /// Raw saved "ActiveDoubleAttack" value; 1 means active.
    /// </summary>
    public float doubleAttackActive;
    public float doubleAttackBonusAttack;
    /// <summary>
    /// Latches once the double-attack bonus has been computed so it is not recomputed every frame.
    /// </summary>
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
    /// <summary>
    /// Latches once the try-again bonus has been applied for this instance.
    /// </summary>
    public bool bonusAttcakTryAgain;

    //battle
    private int battle;
    /// <summary>
    /// Base attack interval captured in Start; SpeedUpAttack derives attackSpeed from it so a buff
    /// never compounds frame after frame.
    /// </summary>
    public float attackSpeedUpTemp;
    public float bonusBuffAttackBoostTotem;

    //start attribute
    private void Start()
    {
        //get button sound
        buttonSound = GetComponent<AudioSource>();

        //chek anim pet atk
        myAnim = GetComponentInChildren<Spine.Unity.SkeletonAnimation>();

        //check AtkPower pet
        if (PlayerPrefs.HasKey(keyPetPowerUp))
        {
            // The saved value is the base power only; level and buff bonuses are added on top each
            // frame.
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
        }
        else
        {
            AtkPower = startAtkPower;
            // Writes the default so later reads of keyPetPowerUp in BonusAttackPet find a value.
            PlayerPrefs.SetFloat(keyPetPowerUp, AtkPower);
        }

        //cek priceLevelUp
        if (PlayerPrefs.HasKey(keyPriceLevelUp))
        {
            this.priceLevelUp = PlayerPrefs.GetInt(keyPriceLevelUp);
        }
        else
        {
            priceLevelUp = startPriceLevelUp;
            PlayerPrefs.SetInt(keyPriceLevelUp, priceLevelUp);
        }

        //cek levelPet
        if (PlayerPrefs.HasKey(keyPetLevel))
        {
            this.level = PlayerPrefs.GetInt(keyPetLevel);
        }
        else
        {
            level = 1;
            PlayerPrefs.SetInt(keyPetLevel, level);
        }

        //update text level pet
        this.levelText.text = "Lv" + this.level;

        //cek enemy in range of pet : atkspeed
        enemiesInRadius = new List<GameObject>();
        // The trigger radius follows shootingRange, so entry and exit events match the pet's
        // range.
        CircleCollider2D collider = GetComponent<CircleCollider2D>();
        collider.radius = shootingRange;
        // Both timers start full, so the first shot comes one full interval after battle starts.
        attackDelay = attackSpeed;
        attackSkillDelay = attackSkillSpeed;

        //check buff pet
        bonustryAgain = PlayerPrefs.GetInt("BonusTryAgain");

        // Taken after attackSpeed has its Inspector value and before any speed buff changes it.
        attackSpeedUpTemp = attackSpeed;
    }


    /// <summary>
    /// BonusAttackPet runs first so beams fired later in this frame carry the current power.
    /// </summary>
    void Update()
    {
        //call bonus attack pet
        BonusAttackPet();

        //update text PriceLevel
        this.priceLevelUpText.text = this.priceLevelUp.ToString("F0");

        //update anim idle attack pet
        if (attackBackKanan == true)
        {
            // Attack clips play once while the flag is held; idle clips loop.
            myAnim.loop = false;
            myAnim.AnimationName = "Attack back kanan";
        }
        else if(attackBackKiri == true)
        {
            myAnim.loop = false;
            myAnim.AnimationName = "Attack back kiri";
        }
        else if(attackKanan == true)
        {
            myAnim.loop = false;
            myAnim.AnimationName = "Attack kanan";
        }
        else if(attackKiri == true)
        {
            myAnim.loop = false;
            myAnim.AnimationName = "Attack kiri";
        }
        else if (idleBackKanan == true)
        {
            myAnim.loop = true;
            myAnim.AnimationName = "Idle back kanan";
        }
        else if(idleBackKiri == true)
        {
            myAnim.loop = true;
            myAnim.AnimationName = "Idle back kiri";
        }
        else if(idleKanan == true)
        {
            myAnim.loop = true;
            myAnim.AnimationName = "Idle kanan";
        }
        else if(idleKiri == true)
        {
            myAnim.loop = true;
            myAnim.AnimationName = "Idle kiri";
        }
        else
        {
            // With no flag set the pet falls back to the same clip as idleKiri.
            myAnim.loop = true;
            myAnim.AnimationName = "Idle kiri";
        }

        //rotate object turret
        if (enemiesInRadius.Count > 0 && target != null)
        {
            //rotate pet alwas follow target
            float angle = Mathf.Atan2 (TurretAim.transform.position.y - target.transform.position.y, TurretAim.transform.position.x - target.transform.position.x) * Mathf.Rad2Deg + (180f);
            // Adds 180 degrees to the angle from target to aim point to point the aim at the
            // target; a target straight to the right gives atan2(0, negative) = 180, plus 180 =
            // 360, i.e. 0 degrees. MoveTowardsAngle limits the turn to rotateSpeed degrees per
            // second and takes the short way round.
            float newRotation = Mathf.MoveTowardsAngle(TurretAim.transform.localEulerAngles.z, angle, Time.deltaTime * rotateSpeed);
            TurretAim.transform.eulerAngles = new Vector3(0, 0, newRotation);

            //position pet to target
            PositionTurretToTarget();
        }

        //update attack speed pet be careful code
        battle = PlayerPrefs.GetInt("Battle");
        // Timers only advance during battle, so they freeze at their current values between
        // battles.
        if(battle > 0)
        {
            // The normal timer pauses while a skill is pending, so the skill is not overlapped by
            // a normal shot.
            if (attackDelay > 0 && !attackSkill)
            {
                attackDelay -= 1 * Time.deltaTime;
            }
            else if (attackDelay <= 0 && !attackSkill && attack == true && target != null)
            {
                // Resets the timer as soon as the coroutine starts; if no branch in PetAttackDelay
                // matches, that cycle passes with no beam.
                StartCoroutine(PetAttackDelay());
                attackDelay = attackSpeed;
            }

            //update attack speed skill : skill
            if (attackSkillDelay > 0)
            {
                attackSkill = false;
                attackSkillDelay -= 1 * Time.deltaTime;
            }
            else if (attackSkillDelay <= 0)
            {
                // If no target is present the flag stays set, which keeps the normal timer paused
                // until the skill can fire.
                attackSkill = true;
                if (attack == true && attackSkill == true && target != null)
                {
                    StartCoroutine(PetAttackSkillDelay());
                    attackSkillDelay = attackSkillSpeed;
                    // Also restarts the normal timer; with attackSpeed 1 and attackSkillSpeed 5 a
                    // normal shot comes about one second after each skill.
                    attackDelay = attackSpeed;
                }
            }
        }

        //cek target enemy terdekat
        if (enemiesInRadius.Count > 0 && target == null)
        {
            // hp monster 1
            for (int g = 0; g < enemiesInRadius.Count; g++)
            {
                // Runs the lowest-hp search only when the target is gone; the result is the last
                // enemy in list order holding the smallest positive hp, e.g. hp values 30, 10, 20,
                // 10 pick the fourth.
                if (enemiesInRadius[g].gameObject != null)
                {
                    if (enemiesInRadius[g].GetComponent<EnemyController>().hp > 0)
                    {
                        hpEnemyMax = enemiesInRadius[g].GetComponent<EnemyController>().hp;

                        // cek hp monster yg paling mendekati 1
                        for (int i = 0; i < enemiesInRadius.Count; i++)
                        {
                            // The <= test lets a later enemy with equal hp replace an earlier one.
                            if (enemiesInRadius[i].gameObject != null && enemiesInRadius[i].GetComponent<EnemyController>().hp > 0 && enemiesInRadius[i].GetComponent<EnemyController>().hp <= hpEnemyMax)
                            {
                                hpEnemyMax = enemiesInRadius[i].GetComponent<EnemyController>().hp;
                                target = enemiesInRadius[i];
                            }
                        }
                    }
                }
            }
        }

        //attack freeze
        if (this.GetComponent<PetParameter>().attackFreeze == true)
        {
            // A frozen pet stops attacking; it attacks again once unfrozen and at least one enemy
            // is listed.
            attack = false;
        }
        else if (this.GetComponent<PetParameter>().attackFreeze == false && enemiesInRadius.Count > 0)
        {
            attack = true;
        }

        //code spine freeze
        if (this.GetComponent<PetParameter>().attackFreeze)
        {
            // Disabling the SkeletonAnimation component halts the Spine animation in place while
            // frozen.
            myAnim.GetComponent<Spine.Unity.SkeletonAnimation>().enabled = false;
        }
        else
        {
            myAnim.GetComponent<Spine.Unity.SkeletonAnimation>().enabled = true;
        }

        //speed up attack pet
        SpeedUpAttack();
    }

    //deteksi enemy
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only objects tagged "Enemy" are tracked; the same object entering twice is listed twice.
        if (other.tag == "Enemy")
        {
            if (enemiesInRadius.Count == 0 && this.GetComponent<PetParameter>().attackFreeze == false)
            {
                // The first enemy to enter becomes the target at once, without an hp comparison.
                this.target = other.gameObject;
                this.attack = true;
            }
            this.enemiesInRadius.Add(other.gameObject);
        }
    }

    //delete enemy
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            // List.Remove drops only the first matching entry.
            this.enemiesInRadius.Remove(other.gameObject);

            if (enemiesInRadius.Count > 0)
            {
                // Clears the target first so the lowest-hp scan below always replaces it, even if
                // the target did not leave.
                target = null;
                // hp monster 1
                for (int t = 0; t < enemiesInRadius.Count; t++)
                {
                    if (enemiesInRadius[t].gameObject != null && enemiesInRadius[t].GetComponent<EnemyController>().hp > 0)
                    {
                        hpEnemyMax = enemiesInRadius[t].GetComponent<EnemyController>().hp;

                        // cek hp monster yg paling mendekati 1
                        for (int i = 0; i < enemiesInRadius.Count; i++)
                        {
                            if (enemiesInRadius[i].gameObject != null && enemiesInRadius[i].GetComponent<EnemyController>().hp > 0 && enemiesInRadius[i].GetComponent<EnemyController>().hp <= hpEnemyMax)
                            {
                                hpEnemyMax = enemiesInRadius[i].GetComponent<EnemyController>().hp;
                                target = enemiesInRadius[i];
                            }
                        }
                    }
                }
            }
            else
            {
                target = null;
                // With nobody left in range the attack timers stop firing shots.
                attack = false;
            }
        }
    }

    //pet attack delay
    IEnumerator PetAttackDelay()
    {
        //animation pet
        if (target.transform.position.x <= transform.position.x && target.transform.position.y < transform.position.y && this.faceright == false)
        {
            attackKiri = true;

            // The 0.4 s wait lines the beam up with the attack animation; the flag is cleared 0.1
            // s after the shot.
            yield return new WaitForSeconds(0.4f);
            PetAttack();
            yield return new WaitForSeconds(.1f);

            attackKiri = false;
        }   
        else if (target.transform.position.x > transform.position.x && target.transform.position.y < transform.position.y && this.faceright == true)
        {
            attackKiri = true;

            yield return new WaitForSeconds(0.4f);
            PetAttack();
            yield return new WaitForSeconds(.1f);

            attackKiri = false;
        }
        else if (target.transform.position.x <= transform.position.x && target.transform.position.y > transform.position.y && this.faceright == false)
        {
            // A target above the pet uses the back attack clip, whichever side it is on.
            attackBackKiri = true;

            yield return new WaitForSeconds(0.4f);
            PetAttack();
            yield return new WaitForSeconds(.1f);

            attackBackKiri = false;
        }
        else if (target.transform.position.x > transform.position.x && target.transform.position.y > transform.position.y && this.faceright == true)
        {
            attackBackKiri = true;

            yield return new WaitForSeconds(0.4f);
            PetAttack();
            yield return new WaitForSeconds(.1f); 

            attackBackKiri = false;
        }
    }

    //pet attack delay skill
    IEnumerator PetAttackSkillDelay()
    {
        //animation pet skill
        if (target.transform.position.x <= transform.position.x && target.transform.position.y < transform.position.y && this.faceright == false)
        {
            attackKiri = true;

            // The aura copy is short-lived, removed after half a second.
            var skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
            Destroy(skillAura, 0.5f);

            yield return new WaitForSeconds(0.4f);
            PetAttackSkill();
            yield return new WaitForSeconds(.1f);

            attackKiri = false;
        }
        else if (target.transform.position.x > transform.position.x && target.transform.position.y < transform.position.y && this.faceright == true)
        {
            attackKiri = true;
            var skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
            Destroy(skillAura, 0.5f);

            yield return new WaitForSeconds(0.4f);
            PetAttackSkill();
            yield return new WaitForSeconds(.1f);

            attackKiri = false;
        }
        else if (target.transform.position.x <= transform.position.x && target.transform.position.y > transform.position.y && this.faceright == false)
        {
            attackBackKiri = true;

            var skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
            Destroy(skillAura, 0.5f);

            yield return new WaitForSeconds(0.4f);
            PetAttackSkill();
            yield return new WaitForSeconds(.1f);

            attackBackKiri = false;
        }
        else if (target.transform.position.x > transform.position.x && target.transform.position.y > transform.position.y && this.faceright == true)
        {
            attackBackKiri = true;

            var skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
            Destroy(skillAura, 0.5f);

            yield return new WaitForSeconds(0.4f);
            PetAttackSkill();
            yield return new WaitForSeconds(.1f);

            attackBackKiri = false;
        }
    }

    //pet attack
    private void PetAttack()
    {
        Rigidbody2D bulletClone;
        bulletClone = Instantiate(Beam, ShootingPos.position, ShootingPos.rotation);
        // The beam copies AtkPower at spawn time, so later buff changes do not affect beams
        // already in flight.
        bulletClone.GetComponent<BeamManager>().atkBeam = AtkPower;
        // Pushes the beam along the aim direction; ShootingPos is expected to rotate with
        // TurretAim.
        bulletClone.AddForce(ShootingPos.right * 200);
        // The beam lives at most 0.5 s, which together with the force limits how far it reaches.
        Destroy(bulletClone.gameObject, 0.5f);
    }

    //pet attack skill
    private void PetAttackSkill()
    {
        Rigidbody2D bulletClone;
        bulletClone = Instantiate(BeamSkill, ShootingPos.position, ShootingPos.rotation);
        bulletClone.GetComponent<BeamManager>().atkBeam = AtkPower;
        // The skill beam also carries the buff percentage and duration for BeamManager to use on
        // hit.
        bulletClone.GetComponent<BeamManager>().percentageBuff = percentageBuffDemage;
        bulletClone.GetComponent<BeamManager>().timer = timerBuff;
        bulletClone.AddForce(ShootingPos.right * 200);
        Destroy(bulletClone.gameObject, 0.5f);
    }

    //position pet to target
    private void PositionTurretToTarget()
    {
        //animation pet menyerang enemy depan kiri
        if (target.transform.position.x < transform.position.x && target.transform.position.y < transform.position.y && this.faceright == true)
        {
            idleKiri = true;
            // Flip already toggles faceright; the next line sets it to the side the pet now faces.
            this.Flip();
            this.faceright = false;
            idleBackKiri = false;
        }
        //animation pet menyerang enemy depan kiri
        else if (target.transform.position.x < transform.position.x && target.transform.position.y < transform.position.y && this.faceright == false)
        {
            idleKiri = true;
            idleBackKiri = false;
        }
        //animation pet menyerang enemy belakang kiri
        else if (target.transform.position.x > transform.position.x && target.transform.position.y < transform.position.y && this.faceright == false)
        {
            idleKiri = true;
            this.Flip();
            this.faceright = true;
            idleBackKiri = false;
        }
        //animation pet menyerang enemy belakang kiri
        else if (target.transform.position.x > transform.position.x && target.transform.position.y < transform.position.y && this.faceright == true)
        {
            idleKiri = true;
            idleBackKiri = false;
        }
        //animation pet menyerang enemy depan kanan
        else if (target.transform.position.x < transform.position.x && target.transform.position.y > transform.position.y && this.faceright == false)
        {
            idleBackKiri = true;
            idleKiri = false;
        }
        //animation pet menyerang enemy depan kanan
        else if (target.transform.position.x < transform.position.x && target.transform.position.y > transform.position.y && this.faceright == true)
        {
            idleBackKiri = true;
            this.Flip();
            this.faceright = false;
            idleKiri = false;
        }
        //animation pet menyerang enemy belakang kanan
        else if (target.transform.position.x > transform.position.x && target.transform.position.y > transform.position.y && this.faceright == true)
        {
            idleBackKiri = true;
            idleKiri = false;
        }
        //animation pet menyerang enemy belakang kanan
        else if (target.transform.position.x > transform.position.x && target.transform.position.y > transform.position.y && this.faceright == false)
        {
            idleBackKiri = true;
            this.Flip();
            this.faceright = true;
            idleKiri = false;
        }
    }

    //flip pet
    private void Flip()
    {
        faceright = !faceright;
        Vector3 theScale = CharacterSpine.transform.localScale;
        // Mirrors the Spine object only; the collider and aim object are not mirrored.
        theScale.x *= -1;
        CharacterSpine.transform.localScale = theScale;
    }

    //pet cek button level up
    public void ButtonLevelUp()
    {
        // Re-reads the saved price so a change made by another instance sharing the key is
        // respected.
        priceLevelUp = PlayerPrefs.GetInt(keyPriceLevelUp);
        buttonSound.Play();
        if (PlayerPrefs.HasKey("Coin"))
        {
            // Without a saved "Coin" key the coin field keeps its last value, zero on first use.
            this.coin = PlayerPrefs.GetFloat("Coin");
        }

        // Example: coin 250, price 100, increase 50 gives level +1, coin 150 and a new price of
        // 150; with coin 90 nothing changes except the button sound.
        if (this.coin >= this.priceLevelUp)
        {
            // The power gain from the new level is applied next frame, when BonusAttackPet sees
            // level differ from levelCurrently.
            this.level++;
            PlayerPrefs.SetInt(keyPetLevel, level);
            this.levelText.text = "Lv" + level;

            this.coin -= this.priceLevelUp;
            PlayerPrefs.SetFloat("Coin", this.coin);

            this.priceLevelUp += increasePriceLevelUp;
            PlayerPrefs.SetInt(keyPriceLevelUp, priceLevelUp);

            var skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
            Destroy(skillAura, 0.5f);
        }
    }

    //cek status pet
    public void ButtonStatus()
    {
        // The status board is filled only outside battle; the range display below is shown in both
        // cases.
        if(battle == 0)
        {
            // StartCoroutine runs StatusDelay up to its first yield straight away, so every pet's
            // range display is hidden before this pet's is shown below.
            StartCoroutine(StatusDelay());
            this.petTouched = true;
            StatusOnBoard();

        }
        // Expects a child named "RangeOfAttack" with an Animator.
        transform.Find("RangeOfAttack").gameObject.SetActive(true);
        transform.Find("RangeOfAttack").GetComponent<Animator>().enabled = true;
    }

    //inisialisasi status delay
    IEnumerator StatusDelay()
    {
        //sembunyikan range of attack pet2 lain : ketika menekan status pet
        GameObject[] Pet = GameObject.FindGameObjectsWithTag("Pet");
        for (int i = 0; i < Pet.Length; i++)
        {
            // Each object tagged "Pet" must have a "RangeOfAttack" child or Find returns null
            // here.
            Pet[i].transform.Find("RangeOfAttack").gameObject.SetActive(false);
            Pet[i].transform.Find("RangeOfAttack").GetComponent<Animator>().enabled = false;
        }

        //nonaktifkan canvas upgrade pet : ketika menekan status pet
        GameObject[] CvUpgrade = GameObject.FindGameObjectsWithTag("CanvasUpgradePet");
        for (int i = 0; i < CvUpgrade.Length; i++)
        {
            CvUpgrade[i].gameObject.SetActive(false);
        }

        // cari board status
        var StatusBoard = GameObject.FindGameObjectWithTag("BoardStatus");

        //ganti parameter2 di board status sesuai parameter stat pet yg ditekan saja
        StatusBoard.GetComponent<StatusBoard>().namePet = this.GetComponent<PetParameter>().namePet;
        StatusBoard.GetComponent<StatusBoard>().classPetNumb = this.GetComponent<PetParameter>().classPet;
        StatusBoard.GetComponent<StatusBoard>().levelPet = level;
        StatusBoard.GetComponent<StatusBoard>().gradePetNumb = this.GetComponent<PetParameter>().gradePet;
        // AtkPower here already includes the current bonuses, not just the saved base.
        StatusBoard.GetComponent<StatusBoard>().powerPet = AtkPower;
        StatusBoard.GetComponent<StatusBoard>().speedPet = attackSpeed;
        StatusBoard.GetComponent<StatusBoard>().skillPet = this.GetComponent<PetParameter>().skillInfo;
        yield return new WaitForSeconds(0.1f);
    }

    //update setstatus board
    private void StatusOnBoard()
    {
        
        var StatusBoard = GameObject.FindGameObjectWithTag("BoardStatus");
        if (battle == 0)
        {
            StatusBoard.GetComponent<StatusBoard>().namePet = this.GetComponent<PetParameter>().namePet;
            StatusBoard.GetComponent<StatusBoard>().classPetNumb = this.GetComponent<PetParameter>().classPet;
            StatusBoard.GetComponent<StatusBoard>().levelPet = level;
            StatusBoard.GetComponent<StatusBoard>().gradePetNumb = this.GetComponent<PetParameter>().gradePet;
            StatusBoard.GetComponent<StatusBoard>().powerPet = AtkPower;
            StatusBoard.GetComponent<StatusBoard>().speedPet = attackSpeed;
            StatusBoard.GetComponent<StatusBoard>().skillPet = this.GetComponent<PetParameter>().skillInfo;

            // Turns on every Image and Text on the board's direct children so the filled board
            // becomes visible.
            for (int m = 0; m < StatusBoard.transform.childCount; m++)
            {
                if (StatusBoard.transform.GetChild(m).GetComponent<Image>() != null)
                {
                    StatusBoard.transform.GetChild(m).GetComponent<Image>().enabled = true;
                }
                if (StatusBoard.transform.GetChild(m).GetComponent<Text>() != null)
                {
                    StatusBoard.transform.GetChild(m).GetComponent<Text>().enabled = true;
                }
            }
        }
    }

    //bonus attack pet
    private void BonusAttackPet()
    {
        //bonus level pet
        if(level != levelCurrently)
        {
            levelCurrently = level;
            levelPetBonusAttack = (levelCurrently - 1) * lvUpAtkPower;
            // The grade and boost bonuses below are taken again with the new level bonus.
            gradePet = percentageMonsterAttackBoost = percentageMonsterAttackBoostWithGem = 0;
        }

        gradePetTemp = this.GetComponent<PetParameter>().gradePet; //cek grade pet
        //bonus grade pet
        if(gradePetTemp != gradePet)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            gradePet = gradePetTemp;
            // Grade adds 50 percent of base plus level power per grade above 1; base 10, level
            // bonus 12, grade 3 gives 22 * 100 / 100 = 22.
            gradePetBonusAttack = ((levelPetBonusAttack + AtkPower) * ((gradePet - 1) * 50) / 100);
        }

        
        //bonus skill nambah damage monster
        if(bonustryAgain == 1 && bonusAttcakTryAgain == false)
        {
            PlayerPrefs.SetInt("BonusTryAgain",0);
            bonusAttcakTryAgain = true;
            percentageTryAgainTepm = PlayerPrefs.GetFloat("PercentageMonsterAttackTryAgain"); //cek percentageMonsterAttackTryAgain
            if(percentageTryAgainTepm != percentageTryAgain)
            {
                AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
                percentageTryAgain = percentageTryAgainTepm;
                // Computed only when the saved percentage differs from the last one seen, and not
                // recomputed after a level-up.
                tryAgainBonusAttack = ((AtkPower + levelPetBonusAttack) * percentageTryAgain / 100);
            }
        }


        percentageMonsterAttackBoostTemp = PlayerPrefs.GetFloat("PercentageMonsterAttackBoost"); //cek percentageMonsterAttackBoost
        //bonus attack nyerang coin monster
        if(percentageMonsterAttackBoostTemp != percentageMonsterAttackBoost)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            percentageMonsterAttackBoost = percentageMonsterAttackBoostTemp;
            skillboostBonusAttack = ((AtkPower + levelPetBonusAttack) * percentageMonsterAttackBoostTemp / 100);
        }
        

        percentageMonsterAttackBoostWithGemTemp = PlayerPrefs.GetFloat("PercentageMonsterAttackBoostWithGem"); //cek percentageMonsterAttackBoostWithGem
        // bonus skill nambah coin monster + gem
        if(percentageMonsterAttackBoostWithGemTemp != percentageMonsterAttackBoostWithGem)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            percentageMonsterAttackBoostWithGem = percentageMonsterAttackBoostWithGemTemp;
            skillboostWithGemBonusAttack = ((AtkPower + levelPetBonusAttack) * percentageMonsterAttackBoostWithGemTemp / 100);
        }

        doubleAttackActive = PlayerPrefs.GetFloat("ActiveDoubleAttack");
        //bonus skill double attack
        if(doubleAttackActive == 1 && doubleAttack == false)
        {
            doubleAttack = true;
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            doubleAttackBonusAttack = ((AtkPower + levelPetBonusAttack) * 2f);
        }

        //bonus skill boost attack
        attackBoost = PlayerPrefs.GetFloat("AttackBoostBuff"); //cek buff attack boost
        // Set once, at 50% of base plus level, and cleared when the stored value drops to 0.
        if (attackBoost > 0 && buffAttackBoost == false)
        {
            buffAttackBoost = true;
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            bonusBuffAttackBoost = ((AtkPower + levelPetBonusAttack) * 50f / 100f);
        }
        else if (attackBoost <= 0)
        {
            buffAttackBoost = false;
            bonusBuffAttackBoost = 0;
        }

        //bonus buff attack boost totem
        if (this.GetComponent<PetParameter>().buffBoostAttack == true)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            bonusBuffAttackBoostTotem = ((AtkPower + levelPetBonusAttack) * this.GetComponent<PetParameter>().percentageBuffBoostAttack / 100f);
        }
        else
        {
            bonusBuffAttackBoostTotem = 0;
        }

        //total damage all bonus bonus
        AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
        AtkPower = AtkPower + levelPetBonusAttack + gradePetBonusAttack + skillboostBonusAttack + skillboostWithGemBonusAttack + tryAgainBonusAttack + bonusBuffAttackBoost + doubleAttackBonusAttack +  bonusBuffAttackBoostTotem;
    }

    //buff speed attack
    private void SpeedUpAttack()
    {
        //efek speed up skill totem
        if (this.GetComponent<PetParameter>().buffAttackSpeedUp == true)
        {
            // Shortens the interval by the buff percentage of the base; base 2 s with 25 percent
            // gives 2 - 0.5 = 1.5 s.
            attackSpeed = attackSpeedUpTemp - ((attackSpeedUpTemp * this.GetComponent<PetParameter>().percentageBuffAttackSpeed) / 100);
        }
        else
        {
            attackSpeed = attackSpeedUpTemp;
        }
    }
}
