/*
 * Runs a Unity pet turret that tracks enemies inside its trigger circle, aims at the living one
 * with the lowest hp, and on timers fires a normal beam or a skill beam carrying the pet's current
 * attack power. Each frame, Update rebuilds AtkPower from the base saved under keyPetPowerUp plus
 * level, grade and boost bonuses read from PlayerPrefs and PetParameter. It also picks a Spine
 * animation from the direction flags, turns TurretAim toward the target, and counts the attack
 * timers down only while the saved "Battle" value is above zero. The trigger callbacks keep
 * enemiesInRadius and target current. PositionTurretToTarget and the attack coroutines set the
 * flags the animation chain reads, and the buttons level the pet up with saved coin or fill a
 * tagged status board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
public class PetControllerIncreaseDemageAttack : MonoBehaviour {
    private AudioSource buttonSound;
    public GameObject SkillAura;
    public float shootingRange;
    public float fireRate;
    public float rotateSpeed;
    public GameObject TurretAim;
    /// <summary>
    /// Enemies that entered the trigger and have not left yet. The list is created in Start, so no
    /// trigger or Update code can run safely before Start. Entries can become destroyed objects,
    /// which is why the scans check each one for null.
    /// </summary>
    List<GameObject> enemiesInRadius;
    /// <summary>
    /// The enemy being aimed at and shot. Setting it to null makes Update scan enemiesInRadius
    /// again for a new target.
    /// </summary>
    GameObject target;
    /// <summary>
    /// Holds the running lowest hp during the target scans, despite its name.
    /// </summary>
    float hpEnemyMax;
    public float startAtkPower;
    /// <summary>
    /// This is overwritten every frame by BonusAttackPet with the saved base plus all bonuses.
    /// Beams copy whatever value it holds at the moment they are spawned.
    /// </summary>
    public float AtkPower;
    public float lvUpAtkPower;
    public string keyPetPowerUp;
    public float attackSpeed;
    /// <summary>
    /// Seconds left before the next normal attack. It is reset to attackSpeed after each shot and
    /// after each skill shot.
    /// </summary>
    public float attackDelay;
    public float attackSkillSpeed;
    /// <summary>
    /// Seconds left before the next skill attack. It is reset to attackSkillSpeed after each skill
    /// shot.
    /// </summary>
    public float attackSkillDelay;
    public bool attack;
    /// <summary>
    /// Set to true while the skill timer sits at or below zero. While it is true, the normal-attack
    /// timer neither counts down nor fires.
    /// </summary>
    public bool attackSkill;
    public Rigidbody2D Beam;
    public Transform ShootingPos;
    public Rigidbody2D BeamSkill;
    public int level = 1;
    /// <summary>
    /// The level for which levelPetBonusAttack was last computed. It starts at 0, so the first
    /// BonusAttackPet call always computes the level bonus.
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
    SkeletonAnimation myAnim;
    /// <summary>
    /// Update checks these flags in the order they are declared and plays the first one that is
    /// true. The attack flags therefore win over the idle flags.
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
    /// Tracks the current mirroring of CharacterSpine. Flip toggles this flag and negates the x
    /// scale together, so the two stay in step.
    /// </summary>
    public bool faceright;
    public bool petTouched;
    public float percentageIncreaseDemage;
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
    /// The unbuffed attack interval, captured in Start. SpeedUpAttack derives attackSpeed from it,
    /// so a buff never compounds on an already shortened value.
    /// </summary>
    public float attackSpeedUpTemp;
    public float bonusBuffAttackBoostTotem;
    /// <summary>
    /// A copy of the saved "Battle" value, refreshed each Update. ButtonStatus also reads it to
    /// tell battle from non-battle.
    /// </summary>
    int battle;
    /// <summary>
    /// Loads the saved attack base, level-up price and level. When a key is missing, it writes the
    /// default back, so later PlayerPrefs reads of the same key find a value.
    /// </summary>
    void Start()
    {
        buttonSound = GetComponent<AudioSource>();
        myAnim = GetComponentInChildren<SkeletonAnimation>();
        if (PlayerPrefs.HasKey(keyPetPowerUp))
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
        }
        else {
            AtkPower = startAtkPower;
            PlayerPrefs.SetFloat(keyPetPowerUp, AtkPower);
        }
        if (PlayerPrefs.HasKey(keyPriceLevelUp))
        {
            priceLevelUp = PlayerPrefs.GetInt(keyPriceLevelUp);
        }
        else {
            priceLevelUp = startPriceLevelUp;
            PlayerPrefs.SetInt(keyPriceLevelUp, priceLevelUp);
        }
        if (PlayerPrefs.HasKey(keyPetLevel))
        {
            level = PlayerPrefs.GetInt(keyPetLevel);
        }
        else {
            level = 1;
            PlayerPrefs.SetInt(keyPetLevel, level);
        }
        levelText.text = "Lv"+level;
        enemiesInRadius = new List<GameObject>();
        CircleCollider2D shootingRadius = GetComponent<CircleCollider2D>();
        // The trigger circle's radius is the shooting range, so enter and exit events mark enemies
        // coming into and leaving range.
        shootingRadius.radius = shootingRange;
        // Both timers start full, so the first normal shot waits attackSpeed seconds and the first
        // skill shot waits attackSkillSpeed seconds.
        attackDelay = attackSpeed;
        attackSkillDelay = attackSkillSpeed;
        // The try-again flag is read once here. BonusAttackPet consumes it and clears the saved
        // key.
        bonustryAgain = PlayerPrefs.GetInt("BonusTryAgain");
        attackSpeedUpTemp = attackSpeed;
    }
    /// <summary>
    /// Per-frame order: refresh attack power, pick the animation, aim, run the timers, reselect a
    /// target if needed, apply freeze, then adjust attack speed.
    /// </summary>
    void Update()
    {
        // This runs first so any beam launched later in this frame carries the attack power
        // computed this frame.
        BonusAttackPet();
        priceLevelUpText.text = priceLevelUp.ToString("F0");
        if (attackBackKanan)
        {
            // Attack animations play once and idle animations loop. When no flag is set, the pet
            // falls back to "Idle kiri".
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
        else {
            myAnim.loop = true;
            myAnim.AnimationName = "Idle kiri";
        }
        if (enemiesInRadius.Count > 0 && target != null)
        {
            // The vector points from the target to the turret, and adding 180 degrees turns it
            // toward the target. For a target straight to the right of the turret, targetDir is
            // (-1,0), atan2 gives 180 and the result is 360, which faces right. MoveTowardsAngle
            // limits the turn to rotateSpeed degrees per second.
            Vector3 targetDir = TurretAim.transform.position - target.transform.position;
            float angle = Mathf.Atan2(targetDir.y, targetDir.x) * Mathf.Rad2Deg + 180;
            float angleZ = Mathf.MoveTowardsAngle(TurretAim.transform.localEulerAngles.z, angle, Time.deltaTime * rotateSpeed);
            TurretAim.transform.eulerAngles = new Vector3(0, 0, angleZ);
            PositionTurretToTarget();
        }
        battle = PlayerPrefs.GetInt("Battle");
        // Outside battle the timers freeze where they are, so no attacks are started.
        if (battle > 0)
        {
            if (attackDelay > 0 && attackSkill == false)
            {
                attackDelay -= 1 * Time.deltaTime;
            }
            else if (attackDelay <= 0 && attackSkill == false)
            {
                // If the timer runs out while attack is off or no target is held, it stays at or
                // below zero and fires as soon as both are there.
                if (attack == true && target != null)
                {
                    StartCoroutine(PetAttackDelay());
                    attackDelay = attackSpeed;
                }
            }
            // While the skill timer runs, attackSkill is forced false, which lets the normal timer
            // keep counting.
            if (attackSkillDelay > 0)
            {
                attackSkill = false;
                attackSkillDelay -= 1 * Time.deltaTime;
                            }
            else if (attackSkillDelay <= 0)
            {
                // attackSkill stays true until the skill fires, and firing needs attack on and a
                // target.
                attackSkill = true;
                if (attack == true && attackSkill == true && target != null)
                {
                    StartCoroutine(PetAttackSkillDelay());
                    attackSkillDelay = attackSkillSpeed;
                    // The normal timer is also reset here, so a normal shot cannot follow right
                    // after the skill shot.
                    attackDelay = attackSpeed;
                }
            }
        }
        // Picks the living enemy with the lowest hp. Each outer pass starts from one living
        // entry's hp and keeps a running minimum, with ties going to the later index. For hp
        // values 30, 10, 10, the final target is the third enemy. If no enemy has hp above zero,
        // target stays null.
        if (enemiesInRadius.Count > 0 && target == null)
        {
            for (int i = 0; i < enemiesInRadius.Count; i++) {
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
                                target = enemiesInRadius[j];
                            }
                        }
                    }
                }
            }            
        }
        // A freeze turns attack off and stops the Spine animation. Lifting the freeze turns attack
        // back on only while enemies are in range.
        if (GetComponent<PetParameter>().attackFreeze)
        {
            attack = false;
            myAnim.GetComponent<SkeletonAnimation>().enabled = false;
        }
        else if (!GetComponent<PetParameter>().attackFreeze && enemiesInRadius.Count > 0) {
            attack = true;
        }
        if (GetComponent<PetParameter>().attackFreeze)
        {
            myAnim.GetComponent<SkeletonAnimation>().enabled = false;
        }
        else {
            myAnim.GetComponent<SkeletonAnimation>().enabled = true;
        }
        // This runs last, so a changed attackSpeed takes effect the next time a timer is reset.
        SpeedUpAttack();
    }
    /// <summary>
    /// Only objects tagged "Enemy" count. The first enemy to enter, when the pet is not frozen,
    /// becomes the target at once; later arrivals only join the list.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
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
    /// Removes the leaving enemy and reselects the lowest-hp living enemy with the same scan Update
    /// uses. This happens even when the leaving enemy was not the target. An empty list clears the
    /// target and stops attacking.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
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
                            target = enemiesInRadius[j];
                            }
                        }
                    }
                }                
           }
           else {
            target = null;
                  attack = false;
           }
        }
    }
    /// <summary>
    /// Chooses a case from the target's position relative to the pet and the current facing. A
    /// target below sets attackKiri and a target above sets attackBackKiri. An x equal to the pet's
    /// counts as the left side. The 0.4 second wait lets the attack animation play before the beam
    /// spawns, and the flag is cleared 0.1 seconds later. When no case matches, for example an
    /// equal y or a facing that does not match the side, nothing is fired, even though Update has
    /// already reset the timer.
    /// </summary>
    IEnumerator PetAttackDelay() {
        if (target.transform.position.x == transform.position.x || target.transform.position.x < transform.position.x) {
            if (target.transform.position.y < transform.position.y && faceright == false) {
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
            if (target.transform.position.x == transform.position.x || target.transform.position.x < transform.position.x)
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
    /// Uses the same position and facing cases as PetAttackDelay. Each case also spawns a SkillAura
    /// at the pet that is destroyed after 0.5 seconds, and fires the skill beam instead of the
    /// normal one.
    /// </summary>
    IEnumerator PetAttackSkillDelay()
    {
        if (target.transform.position.x == transform.position.x || target.transform.position.x < transform.position.x)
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
        if (target.transform.position.x == transform.position.x || target.transform.position.x < transform.position.x)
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
    /// The beam takes AtkPower at spawn time and is pushed with a force of 300 along
    /// ShootingPos.right. It is destroyed after 0.35 seconds, so its lifetime limits how far it
    /// travels.
    /// </summary>
    void PetAttack()
    {
        Rigidbody2D newBeam = Instantiate(Beam, ShootingPos.position, ShootingPos.rotation) as Rigidbody2D;
        newBeam.GetComponent<BeamManager>().atkBeam = AtkPower;
        newBeam.AddForce(ShootingPos.right * 300);
        Destroy(newBeam.gameObject, 0.35f);
    }
    void PetAttackSkill()
    {
        Rigidbody2D newBeam = Instantiate(BeamSkill, ShootingPos.position, ShootingPos.rotation) as Rigidbody2D;
        newBeam.GetComponent<BeamManager>().atkBeam = AtkPower;
        // Only the skill beam passes percentageIncreaseDemage on to its BeamManager.
        newBeam.GetComponent<BeamManager>().percentageIncreaseDemage = percentageIncreaseDemage;
        newBeam.AddForce(ShootingPos.right * 300);
        Destroy(newBeam.gameObject, 0.35f);
    }
    /// <summary>
    /// Sets idleKiri for a target below the pet and idleBackKiri for one above, clearing the other
    /// flag. It calls Flip when the facing does not match the target's side: a target on the left
    /// needs faceright false, and one on the right needs faceright true. The assignment after each
    /// Flip sets the value Flip already produced. An x or y exactly equal to the pet's matches no
    /// case and leaves the flags unchanged.
    /// </summary>
    void PositionTurretToTarget()
    {
        if (target.transform.position.x < transform.position.x)
        {
            if (target.transform.position.y < transform.position.y && faceright == true)
            {
                idleKiri = true;
                Flip();
                faceright = false;
                idleBackKiri = false;
                return;
            }
        }
        if (target.transform.position.x < transform.position.x)
        {
            if (target.transform.position.y < transform.position.y && faceright == false)
            {
                idleKiri = true;
                idleBackKiri = false;
                return;
            }
        }
        if (target.transform.position.x > transform.position.x)
        {
            if (target.transform.position.y < transform.position.y && faceright == false)
            {
                idleKiri = true;
                Flip();
                faceright = true;
                idleBackKiri = false;
                return;
            }
        }
        if (target.transform.position.x > transform.position.x)
        {
            if (target.transform.position.y < transform.position.y && faceright == true)
            {
                idleKiri = true;
                idleBackKiri = false;
                return;
            }
        }
        if (target.transform.position.x < transform.position.x)
        {
            if (target.transform.position.y > transform.position.y && faceright == false)
            {
                idleBackKiri = true;
                idleKiri = false;
                return;
            }
        }
        if (target.transform.position.x < transform.position.x)
        {
            if (target.transform.position.y > transform.position.y && faceright == true)
            {
                idleBackKiri = true;
                Flip();
                faceright = false;
                idleKiri = false;
                return;
            }
        }
        if (target.transform.position.x > transform.position.x)
        {
            if (target.transform.position.y > transform.position.y && faceright == true)
            {
                idleBackKiri = true;
                idleKiri = false;
                return;
            }
        }
        if (target.transform.position.x > transform.position.x)
        {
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
    /// Mirrors the Spine character by negating its x scale and toggles faceright to match.
    /// </summary>
    void Flip()
    {
        faceright = !faceright;
        Vector3 Scaler = CharacterSpine.transform.localScale;
        Scaler.x *= -1;
        CharacterSpine.transform.localScale = Scaler;
    }
    /// <summary>
    /// The price is read again from PlayerPrefs, and coin keeps its previous value when "Coin" is
    /// missing. The button sound plays whether or not the pet can afford the level. Example: price
    /// 100, increasePriceLevelUp 50 and coin 250 give one more level, coin 150 and a new price of
    /// 150. BonusAttackPet picks up the new level on the next frame.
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
            level += 1;
            PlayerPrefs.SetInt(keyPetLevel, level);
            levelText.text = "Lv" + level;
            coin -= priceLevelUp;
            PlayerPrefs.SetFloat("Coin", coin);
            priceLevelUp += increasePriceLevelUp;
            PlayerPrefs.SetInt(keyPriceLevelUp, priceLevelUp);
            GameObject levelUpSkillAura = Instantiate(SkillAura, transform.position, transform.rotation);
            Destroy(levelUpSkillAura, 0.5f);
        }
    }
    public void ButtonStatus()
    {
        // Only outside battle does this hide every pet's range indicator, close the upgrade
        // canvases and fill the status board. StartCoroutine runs StatusDelay up to its first
        // yield right away, so the hiding happens before this pet's indicator is shown below.
        if (battle == 0) {
            StartCoroutine(StatusDelay());
            petTouched = true;
            StatusOnBoard();
        }
        // This part runs in battle too, showing this pet's range without hiding the others.
        transform.Find("RangeOfAttack").gameObject.SetActive(true);
        transform.Find("RangeOfAttack").GetComponent<Animator>().enabled = true;
    }
    /// <summary>
    /// Hides the range indicator and animator on every object tagged "Pet" and deactivates every
    /// "CanvasUpgradePet" object. It then copies this pet's name, class, level, grade, power and
    /// speed into the StatusBoard. The wait at the end has nothing after it.
    /// </summary>
    IEnumerator StatusDelay(){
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
        StatusBoard.GetComponent<StatusBoard>().namePet = GetComponent<PetParameter>().namePet;
        StatusBoard.GetComponent<StatusBoard>().classPetNumb = GetComponent<PetParameter>().classPet;
        StatusBoard.GetComponent<StatusBoard>().levelPet = level;
        StatusBoard.GetComponent<StatusBoard>().gradePetNumb = GetComponent<PetParameter>().gradePet;
        StatusBoard.GetComponent<StatusBoard>().powerPet = AtkPower;
        StatusBoard.GetComponent<StatusBoard>().speedPet = attackSpeed;
        StatusBoard.GetComponent<StatusBoard>().skillPet = GetComponent<PetParameter>().skillInfo;
        yield return new WaitForSeconds(0.1f);
    }
    /// <summary>
    /// Writes the same values to the board again and enables every Image and Text found on the
    /// board's direct children, so the board becomes visible.
    /// </summary>
    void StatusOnBoard()
    {
        GameObject StatusBoard = GameObject.FindGameObjectWithTag("BoardStatus");
        if (battle == 0) {
            StatusBoard.GetComponent<StatusBoard>().namePet = GetComponent<PetParameter>().namePet;
            StatusBoard.GetComponent<StatusBoard>().classPetNumb = GetComponent<PetParameter>().classPet;
            StatusBoard.GetComponent<StatusBoard>().levelPet = level;
            StatusBoard.GetComponent<StatusBoard>().gradePetNumb = GetComponent<PetParameter>().gradePet;
            StatusBoard.GetComponent<StatusBoard>().powerPet = AtkPower;
            StatusBoard.GetComponent<StatusBoard>().speedPet = attackSpeed;
            StatusBoard.GetComponent<StatusBoard>().skillPet = GetComponent<PetParameter>().skillInfo;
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
    /// Computes each bonus from the saved base plus the level bonus. The result is reassigned at
    /// the end, so the bonuses never build on one another.
    /// </summary>
    void BonusAttackPet() {
        if (level != levelCurrently)
        {
            levelCurrently = level;
            // Level 5 with lvUpAtkPower 10 gives a level bonus of 40.
            levelPetBonusAttack = (levelCurrently - 1) * lvUpAtkPower;
            // The grade and boost bonuses below are taken again with the new level bonus.
            gradePet = percentageMonsterAttackBoost = percentageMonsterAttackBoostWithGem = 0;
        }
        gradePetTemp = GetComponent<PetParameter>().gradePet;
        if (gradePetTemp != gradePet)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            gradePet = gradePetTemp;
            // This is recomputed when the grade or the level changes. Each grade above 1 adds 50%:
            // grade 3 with base 100 and level bonus 40 gives 140.
            gradePetBonusAttack = (levelPetBonusAttack + AtkPower) * ((gradePet - 1) * 50) / 100;
        }
        // This applies once: the saved flag is cleared and bonusAttcakTryAgain guards against
        // repeats, because bonustryAgain itself was only read in Start.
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
        // This is recomputed when the saved percentage differs from the last one seen or the
        // level changes.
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
        // The double-attack bonus is twice base plus level, so base 100 with level bonus 40 adds
        // 280, giving 420 before the other bonuses.
        doubleAttackActive = PlayerPrefs.GetFloat("ActiveDoubleAttack");
        if (doubleAttackActive == 1 && doubleAttack == false)
        {
            doubleAttack = true;
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            doubleAttackBonusAttack = (AtkPower + levelPetBonusAttack) * 2;
        }
        // The attack boost buff adds 50% of base plus level: 70 for base 100 with level bonus 40.
        attackBoost = PlayerPrefs.GetFloat("AttackBoostBuff");
        if (attackBoost > 0 && buffAttackBoost == false)
        {
            buffAttackBoost = true;
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            // This is set once while the buff value is above zero, and cleared when it drops to
            // zero.
            bonusBuffAttackBoost = (AtkPower + levelPetBonusAttack) * 50 / 100;
        }
        else if (attackBoost <= 0)
        {
            buffAttackBoost = false;
            bonusBuffAttackBoost = 0;
        }
        // The totem bonus is recomputed every frame from PetParameter's percentage while its buff
        // flag is set, and it drops to zero once the flag clears.
        if (GetComponent<PetParameter>().buffBoostAttack)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            bonusBuffAttackBoostTotem = (AtkPower + levelPetBonusAttack) * GetComponent<PetParameter>().percentageBuffBoostAttack / 100;
        }
        else
        {
            bonusBuffAttackBoostTotem = 0;
        }
        // The sum always restarts from the saved base. For example, base 100, level bonus 40 and
        // grade 3 with no other bonuses give 100 + 40 + 140 = 280.
        AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
        AtkPower = AtkPower + levelPetBonusAttack + gradePetBonusAttack + skillboostBonusAttack + skillboostWithGemBonusAttack + tryAgainBonusAttack + bonusBuffAttackBoost + doubleAttackBonusAttack + bonusBuffAttackBoostTotem;
    }
    /// <summary>
    /// A shorter interval means faster attacks. An unbuffed interval of 2 seconds with a 25% buff
    /// gives 2 - 0.5 = 1.5 seconds. Removing the buff restores the unbuffed value.
    /// </summary>
    void SpeedUpAttack() {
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
