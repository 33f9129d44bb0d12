/*
 * Runs a pet turret that waits for enemies to enter its circular trigger, picks the living enemy
 * with the lowest hp, turns its aim and facing toward it, and fires either a normal beam or, on a
 * separate timer, a buff-damage explosion. Each frame Update first rebuilds the attack power from
 * the base value saved in PlayerPrefs plus level, grade and percentage bonuses. It then drives the
 * Spine animation from the flag fields, advances both timers and reselects a target when needed.
 * The attack coroutines set an attack flag, fire after 0.4 s and clear the flag 0.1 s later, so
 * the animation shows the attack for that half second. Level-up spends the saved coin count and
 * raises the saved price, and the status board shows whichever pet last had its RangeOfAttack
 * child left active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class PetControllerBuffDemageNearby : MonoBehaviour
{
    public GameObject SkillAura;
    /// <summary>
    /// Copied into the CircleCollider2D radius in Start, so it sets how close an enemy must come to
    /// reach OnTriggerEnter2D.
    /// </summary>
    public float shootingRange;
    public float fireRate;
    public float rotateSpeed;
    public GameObject TurretAim;
    /// <summary>
    /// Enemies currently inside the trigger, in entry order; entries are removed in OnTriggerExit2D
    /// and target selection scans this list.
    /// </summary>
    List<GameObject> enemiesInRadius;
    GameObject target;
    /// <summary>
    /// Scratch value for the target search: the lowest hp found so far in the current scan.
    /// </summary>
    float hpEnemyMax;
    /// <summary>
    /// AtkPower is rebuilt every frame by BonusAttackPet from the saved base plus bonuses;
    /// startAtkPower only seeds the base on first run, and lvUpAtkPower is added once per level
    /// above 1.
    /// </summary>
    public float startAtkPower,AtkPower,lvUpAtkPower;
    public string keyPetPowerUp;
    /// <summary>
    /// attackSpeed is the seconds between normal shots and attackDelay the countdown to the next
    /// one; the skill pair works the same way for the skill shot.
    /// </summary>
    public float attackSpeed, attackDelay;
    public float attackSkillSpeed,attackSkillDelay;
    /// <summary>
    /// attack is true while an enemy is in range; attackSkill turns true when the skill countdown
    /// reaches zero and holds the normal timer until the skill fires.
    /// </summary>
    public bool attack,attackSkill;
    public Rigidbody2D Beam;
    public Transform ShootingPos;
    public Rigidbody2D BeamSkill;

    public int level = 1,levelCurrently;
    public float levelPetBonusAttack;
    public Text levelText;
    public string keyPetLevel;
    /// <summary>
    /// Read from and written back to keyPriceLevelUp; it grows by 50 after each level-up.
    /// </summary>
    public int priceLevelUp, startPriceLevelUp;
    public Text priceLevelUpText;
    public string keyPriceLevelUp;
    /// <summary>
    /// Balance copied from the Coin key in ButtonLevelUp; if that key is absent, the last copied
    /// value is used.
    /// </summary>
    float coin;

    public GameObject CharacterSpine;
    private SkeletonAnimation myAnim;
    /// <summary>
    /// Update reads these flags in a fixed priority: attack flags before idle flags and back before
    /// front, so a true attack flag hides any idle flag.
    /// </summary>
    public bool attackBackKanan, attackBackKiri, attackKanan, attackKiri;
    public bool idleBackKanan, idleBackKiri, idleKanan, idleKiri;
    /// <summary>
    /// Tracks which way CharacterSpine is mirrored; Flip toggles it together with the x scale.
    /// </summary>
    public bool faceright ;
    public bool petTouched;
    /// <summary>
    /// Percent of AtkPower given to the skill explosion as its atkBeam; for example, 200 power at
    /// 25 gives 50.
    /// </summary>
    public float percentageBuffDemage;
    public float timerBuff;

    /// <summary>
    /// Each percentage and Temp pair compares the value just read from PlayerPrefs with the one
    /// last applied, so the matching bonus is recomputed only when the stored percentage changes.
    /// </summary>
    public float percentageMonsterAttackBoost;
    public float percentageMonsterAttackBoostTemp;
    public float skillboostBonusAttack;
    public float percentageMonsterAttackBoostWithGem;
    public float percentageMonsterAttackBoostWithGemTemp;
    public float skillboostWithGemBonusAttack;
    public float percentageTryAgain;
    public float percentageTryAgainTepm;
    public float tryAgainBonusAttack;
    public float gradePet;
    public float gradePetTemp,gradePetBonusAttack;
    /// <summary>
    /// Value of the BonusTryAgain key captured in Start; bonusAttcakTryAgain records that the
    /// try-again bonus has been applied, so it is taken once.
    /// </summary>
    public int bonustryAgain;
    public bool bonusAttcakTryAgain;

    void Start()
    {
        myAnim = GetComponentInChildren<SkeletonAnimation>();

        // Each saved value is loaded if present, or seeded from its default and written back so
        // later reads of the key find it.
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
        
        // Requires a CircleCollider2D on this object; its radius becomes the attack range.
        CircleCollider2D RangeOfAttack = GetComponent<CircleCollider2D>();
        RangeOfAttack.radius = shootingRange;
        // Both countdowns start full, so the first normal shot waits attackSpeed seconds and the
        // first skill waits attackSkillSpeed seconds.
        attackDelay = attackSpeed;
        attackSkillDelay = attackSkillSpeed;
        // A missing key reads as 0, which leaves the try-again bonus off.
        bonustryAgain = PlayerPrefs.GetInt("BonusTryAgain");
    }
    
    void Update()
    {
        // Runs before anything fires, so shots spawned this frame carry this frame's total power.
        BonusAttackPet();
        priceLevelUpText.text = priceLevelUp.ToString("F0");
        // Only the first true flag in this chain is shown; attack animations play once, and with
        // no flag set the pet falls back to the looping Idle kiri animation.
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
        if (enemiesInRadius.Count > 0 && target != null)
        {
            
            // Angle from TurretAim to the target: atan2 of aim minus target points the opposite
            // way, and adding 180 turns it round. A target directly to the right gives atan2(0,
            // negative) = 180, plus 180 = 360, the same as 0 degrees.
            float targetAngle = 180+Mathf.Atan2((TurretAim.transform.position.y - target.transform.position.y), (TurretAim.transform.position.x - target.transform.position.x)) * Mathf.Rad2Deg ;
            // Turns at most rotateSpeed degrees per second, taking the shorter way round.
            float angle = Mathf.MoveTowardsAngle(TurretAim.transform.localEulerAngles.z, targetAngle, Time.deltaTime * rotateSpeed);
            TurretAim.transform.eulerAngles = new Vector3(0f, 0f, angle);
            PositionTurretToTarget();
        }
        // The normal shot timer pauses while attackSkill is true. It fires only while attack is
        // true and a target is held; otherwise the delay stays at or below zero, so a shot starts
        // as soon as an enemy enters range.
        if (attackDelay > 0 && attackSkill==false)
        {
            attackDelay -= 1 * Time.deltaTime;
        }
        else if (attackDelay <= 0 && attackSkill == false && attack == true && target != null)
        {
            StartCoroutine(PetAttackDelay());
            attackDelay = attackSpeed;
        }
        // While the skill counts down, attackSkill stays false. Once it reaches zero it stays true
        // and blocks normal shots until a target is present and the skill fires, which resets both
        // timers so a normal shot does not follow at once.
        if (attackSkillDelay > 0)
        {
            attackSkill = false;
            attackSkillDelay -= 1 * Time.deltaTime;
        }
        else if (attackSkillDelay <= 0)
        {
            attackSkill = true;
            if(attack == true && attackSkill == true && target != null)
            {
                StartCoroutine(PetAttackSkillDelay());
                attackSkillDelay = attackSkillSpeed;
                attackDelay = attackSpeed;
            }

        }
        // Runs when the target was cleared but enemies remain, for example when no living enemy
        // was found on exit; it retries every frame.
        if (enemiesInRadius.Count > 0 && target == null)
        {
            // Each outer pass seeds the scan with one living enemy's hp, and the inner scan with
            // <= ends on the last enemy in list order with the lowest hp, so every pass picks the
            // same one. For hp 5, 3, 3 the target becomes the third.
            for(int e = 0; e < enemiesInRadius.Count; e++)
            {
                if ( enemiesInRadius[e].gameObject!=null && enemiesInRadius[e].GetComponent<EnemyController>().hp > 0)
                {
                    hpEnemyMax = enemiesInRadius[e].GetComponent<EnemyController>().hp;
                    for (int i = 0; i < enemiesInRadius.Count; i++)
                    {
                        if (enemiesInRadius[i].gameObject!=null && enemiesInRadius[i].GetComponent<EnemyController>().hp > 0 && enemiesInRadius[i].GetComponent<EnemyController>().hp <= hpEnemyMax)
                        {
                            hpEnemyMax = enemiesInRadius[i].GetComponent<EnemyController>().hp;
                            target = enemiesInRadius[i];
                        }

                    }
                }
                
            }
        }
        // Pushes this pet's stats to the board only while this pet's RangeOfAttack child is
        // active.
        StatusOnBoard();
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            // Only the first enemy to enter becomes the target at once; later arrivals wait for a
            // reselection in OnTriggerExit2D or Update.
            if (enemiesInRadius.Count == 0)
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
            enemiesInRadius.Remove(other.gameObject);
            // Any exit, even of an enemy that is not the target, clears the target and reselects
            // the lowest-hp living enemy with the same scan as Update; if none is alive, the
            // target stays null for Update to retry.
            if (enemiesInRadius.Count > 0)
            {
                target = null;
                for (int e = 0; e < enemiesInRadius.Count; e++)
                {
                    if (enemiesInRadius[e].gameObject!=null && enemiesInRadius[e].GetComponent<EnemyController>().hp > 0)
                    {
                        hpEnemyMax = enemiesInRadius[e].GetComponent<EnemyController>().hp;
                        for (int i = 0; i < enemiesInRadius.Count; i++)
                        {
                            
                            if (enemiesInRadius[i].gameObject!=null && enemiesInRadius[i].GetComponent<EnemyController>().hp > 0 && enemiesInRadius[i].GetComponent<EnemyController>().hp <= hpEnemyMax)
                            {
                                hpEnemyMax = enemiesInRadius[i].GetComponent<EnemyController>().hp;
                                target = enemiesInRadius[i];
                            }
                        }
                    }
                }
            }
            // With no enemies left the attack stops; the timers keep counting down and then wait
            // at zero.
            if (enemiesInRadius.Count <= 0)
            {
                target = null;
                attack = false;
            }
        }
    }
    /// <summary>
    /// Picks an attack animation from the target's quadrant relative to the pet and the current
    /// facing: a target below gives attackKiri, one above gives attackBackKiri. If the target
    /// shares the pet's x or y, or the facing does not match its side, no case runs and nothing
    /// fires, though Update has already reset the timer.
    /// </summary>
    IEnumerator PetAttackDelay()
    {
        // The target's position is read only before the waits, and each case ends with yield
        // break, so at most one shot fires per call.
        if (target.transform.position.x < transform.position.x)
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
        if (target.transform.position.x < transform.position.x)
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
                
                attackBackKiri= true;
                yield return new WaitForSeconds(0.4f);
                PetAttack();
                yield return new WaitForSeconds(0.1f);
                attackBackKiri = false;
                yield break;
            }
        }
    }
    /// <summary>
    /// Follows the same quadrant and timing rules as PetAttackDelay, but the hit after 0.4 s is the
    /// skill explosion.
    /// </summary>
    IEnumerator PetAttackSkillDelay()
    {
        if (target.transform.position.x < transform.position.x)
        {
            if (target.transform.position.y < transform.position.y && faceright == false)
            {
                
                attackKiri = true;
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
                yield return new WaitForSeconds(0.4f);
                PetAttackSkill();
                yield return new WaitForSeconds(0.1f);
                attackKiri = false;
                yield break;
            }
        }
        if (target.transform.position.x < transform.position.x)
        {
            if (target.transform.position.y > transform.position.y && faceright == false)
            {
                
                attackBackKiri = true;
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
                yield return new WaitForSeconds(0.4f);
                PetAttackSkill();
                yield return new WaitForSeconds(0.1f);
                attackBackKiri = false;
                yield break;
            }
        }
        
    }
    void PetAttack()
    {
        // The beam gets AtkPower as it stands at spawn time.
        Rigidbody2D bulletClone = Instantiate(Beam, ShootingPos.position, ShootingPos.rotation);
        bulletClone.GetComponent<BeamManager>().atkBeam = AtkPower;
        bulletClone.AddForce(ShootingPos.right * 200f);
        // Destroy with a 0.5 s delay gives the beam a fixed lifetime.
        Destroy(bulletClone.gameObject, 0.5f);
    }
    void PetAttackSkill()
    {
        // Spawned at the pet's own position and rotation rather than at ShootingPos, with no force
        // or lifetime set here.
        Rigidbody2D bulletClone = Instantiate(BeamSkill, transform.position, transform.rotation);
        bulletClone.GetComponent<ExplosionBuffDemageNearby>().atkBeam = AtkPower * percentageBuffDemage / 100;
        bulletClone.GetComponent<ExplosionBuffDemageNearby>().buffCount = timerBuff;
    }
    /// <summary>
    /// Keeps the pet facing the target's side: when the target's x side differs from faceright,
    /// Flip mirrors the sprite. A target below sets idleKiri and one above sets idleBackKiri. The
    /// other flag is cleared because idleBackKiri outranks idleKiri in Update's chain. A target
    /// level with the pet in x or y changes nothing.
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
            }
            else if ((target.transform.position.y < transform.position.y && faceright == false))
            {
                
                idleKiri = true;
                idleBackKiri = false;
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
            }
            else if ((target.transform.position.y < transform.position.y && faceright == true))
            {
                
                idleKiri = true;
                idleBackKiri = false;
            }

        }

        if (target.transform.position.x < transform.position.x)
        {
            if (target.transform.position.y > transform.position.y && faceright == false)
            {
                
                idleBackKiri = true;
                idleKiri  = false ;

            }
            else if ((target.transform.position.y > transform.position.y && faceright == true))
            {
                
                idleBackKiri = true;
                Flip();
                faceright = false;
                idleKiri  = false;
            }

        }
        if (target.transform.position.x > transform.position.x)
        {
            if (target.transform.position.y > transform.position.y && faceright == true)
            {
                
                idleBackKiri = true;
                idleKiri  = false ;

            }
            else if ((target.transform.position.y > transform.position.y && faceright == false))
            {
                
                idleBackKiri = true;
                Flip();
                faceright = true;
                idleKiri = false;
            }

        }
    }
    private void Flip()
    {
        faceright = !faceright;
        Vector3 theScale = CharacterSpine.transform.localScale;
        // Negating the x scale mirrors the Spine character horizontally.
        theScale.x *= -1;

        CharacterSpine.transform.localScale = theScale;
    }
    public void ButtonLevelUp()
    {
        // The price is re-read from PlayerPrefs, so the saved value rather than the field decides
        // whether the level-up is affordable.
        priceLevelUp = PlayerPrefs.GetInt(keyPriceLevelUp);
        if (PlayerPrefs.HasKey("Coin"))
        {
            coin = PlayerPrefs.GetFloat("Coin");
        }
        // Example: 300 coin at price 100 gives one more level, 200 coin and a new price of 150.
        // The added attack appears next frame, when BonusAttackPet sees level differ from
        // levelCurrently.
        if (coin >= priceLevelUp)
        {
            level++;
            PlayerPrefs.SetInt(keyPetLevel, level);
            levelText.text = "Lv" + level;
            coin -= priceLevelUp;
            PlayerPrefs.SetFloat("Coin", coin);
            priceLevelUp += 50;
            PlayerPrefs.SetInt(keyPriceLevelUp, priceLevelUp);
        }
    }
    public void ButtonStatus()
    {
        StartCoroutine(StatusDelay());
        petTouched = true;
    }
    IEnumerator StatusDelay()
    {
        // Hides the range indicator and stops its Animator on every object tagged Pet, this one
        // included. After the 0.1 s wait only this pet's indicator is switched back on, so
        // StatusOnBoard lets only this pet write to the board.
        GameObject[] Pet = GameObject.FindGameObjectsWithTag("Pet");
        for(int i = 0; i < Pet.Length; i++)
        {
            Pet[i].transform.Find("RangeOfAttack").gameObject.SetActive(false);
            Pet[i].transform.Find("RangeOfAttack").GetComponent<Animator>().enabled = false;
        }
        
        // Fills the board at once instead of waiting for StatusOnBoard, because during the wait no
        // pet's indicator is active.
        GameObject StatusBoard = GameObject.FindGameObjectWithTag("BoardStatus");
        StatusBoard.GetComponent<StatusBoard>().namePet = GetComponent<PetParameter>().namePet;
        StatusBoard.GetComponent<StatusBoard>().classPetNumb = GetComponent<PetParameter>().classPet;
        StatusBoard.GetComponent<StatusBoard>().levelPet = level;
        StatusBoard.GetComponent<StatusBoard>().gradePetNumb = GetComponent<PetParameter>().gradePet;
        StatusBoard.GetComponent<StatusBoard>().powerPet = AtkPower;
        StatusBoard.GetComponent<StatusBoard>().speedPet = attackSpeed;
        StatusBoard.GetComponent<StatusBoard>().skillPet = GetComponent<PetParameter>().skillInfo;
        yield return new WaitForSeconds(0.1f);
        transform.Find("RangeOfAttack").gameObject.SetActive(true);
        transform.Find("RangeOfAttack").GetComponent<Animator>().enabled = true;
    }
    private void StatusOnBoard()
    {
        GameObject StatusBoard = GameObject.FindGameObjectWithTag("BoardStatus");
        if (transform.Find("RangeOfAttack").gameObject.activeSelf)
        {
            StatusBoard.GetComponent<StatusBoard>().namePet = GetComponent<PetParameter>().namePet;
            StatusBoard.GetComponent<StatusBoard>().classPetNumb = GetComponent<PetParameter>().classPet;
            StatusBoard.GetComponent<StatusBoard>().levelPet = level;
            StatusBoard.GetComponent<StatusBoard>().gradePetNumb = GetComponent<PetParameter>().gradePet;
            StatusBoard.GetComponent<StatusBoard>().powerPet = AtkPower;
            StatusBoard.GetComponent<StatusBoard>().speedPet = attackSpeed;
            StatusBoard.GetComponent<StatusBoard>().skillPet = GetComponent<PetParameter>().skillInfo;
            // Enables the Image and Text on each direct child of the board; deeper children are
            // not touched.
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
        // Level bonus is a flat lvUpAtkPower per level above 1, recomputed only when level
        // changes; for example, level 3 with 10 gives 20.
        if (level != levelCurrently)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            levelCurrently = level;
            levelPetBonusAttack = (levelCurrently - 1) * lvUpAtkPower;
        }
       
        gradePetTemp = GetComponent<PetParameter>().gradePet;
        if (gradePetTemp != gradePet)
        {
            // Each branch reloads the saved base first, because AtkPower still holds last frame's
            // total and percentage bonuses would otherwise compound.
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            gradePet = gradePetTemp;
            // Grade adds 50 percent of the base per grade above 1: a base of 100 at grade 3 gives
            // 100 * 100 / 100 = 100.
            gradePetBonusAttack = (AtkPower * ((gradePet - 1) * 50f)) / 100;
        }
        // Applied once: the saved flag is cleared at once, and bonusAttcakTryAgain keeps later
        // frames from entering again.
        if (bonustryAgain == 1 && bonusAttcakTryAgain == false)
        {
            PlayerPrefs.SetInt("BonusTryAgain", 0);
            bonusAttcakTryAgain = true;
            percentageTryAgainTepm = PlayerPrefs.GetFloat("PercentageMonsterAttackTryAgain");
            if (percentageTryAgainTepm != percentageTryAgain)
            {
                AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
                percentageTryAgain = percentageTryAgainTepm;
                tryAgainBonusAttack = (AtkPower * percentageTryAgain) / 100;
            }

        }
        // Read every frame; a missing key reads as 0, which equals the starting field value, so no
        // bonus is computed.
        percentageMonsterAttackBoostTemp = PlayerPrefs.GetFloat("PercentageMonsterAttackBoost");
        if (percentageMonsterAttackBoostTemp != percentageMonsterAttackBoost)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            percentageMonsterAttackBoost = percentageMonsterAttackBoostTemp;
            skillboostBonusAttack = (AtkPower * percentageMonsterAttackBoostTemp) / 100;
        }
        percentageMonsterAttackBoostWithGemTemp = PlayerPrefs.GetFloat("PercentageMonsterAttackBoostWithGem");
        if (percentageMonsterAttackBoostWithGemTemp != percentageMonsterAttackBoostWithGem)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            percentageMonsterAttackBoostWithGem = percentageMonsterAttackBoostWithGemTemp;
            skillboostWithGemBonusAttack = (AtkPower * percentageMonsterAttackBoostWithGemTemp) / 100;
        }
        
        // The total is the saved base plus every bonus, for example 100 + 20 + 100 + 10 + 0 + 0 =
        // 230; this method never raises the saved base itself.
        AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
        AtkPower = AtkPower + levelPetBonusAttack + gradePetBonusAttack + skillboostBonusAttack + skillboostWithGemBonusAttack +tryAgainBonusAttack;
    }
}
