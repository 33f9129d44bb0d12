/*
 * Drives one pet turret: it collects enemies that enter its circular trigger, aims a rotating part
 * at the alive one with the lowest hp, and fires while the saved "Battle" value is positive. A
 * beam fires on one countdown and a skill on a longer one, and Spine animation flags are picked
 * and the sprite mirrored to match the target's side. Attack power is rebuilt every frame in
 * BonusAttackPet from the base value saved in PlayerPrefs plus level, grade and buff bonuses, so
 * the AtkPower field is always derived. Level and level-up price also persist in PlayerPrefs under
 * inspector-set keys and change through ButtonLevelUp, while ButtonStatus pushes this pet's stats
 * to a shared status board. A freeze flag on the sibling PetParameter stops attacking and pauses
 * the animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PetControllerBuffSpeedNearbyLegend2 : MonoBehaviour
{
    /// <summary>
    /// Played on every level-up press, whether or not the purchase goes through.
    /// </summary>
    AudioSource buttonSound;

    public GameObject SkillAura;

    public int level = 1;
    /// <summary>
    /// shootingRange becomes the trigger collider radius in Start; rotateSpeed is the most degrees
    /// the aim may turn per second.
    /// </summary>
    public float shootingRange, fireRate, rotateSpeed;

    public GameObject TurretAim;
    /// <summary>
    /// Enemies currently inside the trigger, in entry order; OnTriggerEnter2D adds them,
    /// OnTriggerExit2D removes them, and both target scans read them.
    /// </summary>
    private List<GameObject> enemiesInRadius;
    private GameObject target;
    /// <summary>
    /// Used during target selection as the running lowest hp found so far.
    /// </summary>
    private float hpEnemyMax;

    /// <summary>
    /// AtkPower is overwritten each frame by BonusAttackPet; startAtkPower only seeds the saved
    /// base the first time, and lvUpAtkPower is the flat gain per level above 1.
    /// </summary>
    public float startAtkPower, AtkPower, lvUpAtkPower;
    public string keyPetPowerUp;

    /// <summary>
    /// attackSpeed and attackSkillSpeed are intervals in seconds; the Delay fields count down from
    /// them in Update.
    /// </summary>
    public float attackSpeed, attackDelay;
    public float attackSkillSpeed, attackSkillDelay;
    public bool attack;
    public Rigidbody2D Beam;
    public Transform ShootingPos;
    public Rigidbody2D BeamSkill;

    //Level
    public int levelCurrently;
    /// <summary>
    /// Derived from the level in BonusAttackPet and shared by every percentage bonus as part of its
    /// base.
    /// </summary>
    public float levelPetBonusAttack;
    public Text levelText;
    public string keyPetLevel;

    //Level Up Price
    public int increasePriceLevelUp, priceLevelUp, startPriceLevelUp;
    public Text priceLevelUpText;
    /// <summary>
    /// Key of the saved current price; the price grows by increasePriceLevelUp after each purchase.
    /// </summary>
    public string keyPriceLevelUp;
    /// <summary>
    /// Local copy of the saved "Coin" balance, refreshed at level-up time only when that key
    /// exists.
    /// </summary>
    float coin;

    //Spine
    public GameObject CharacterSpine;
    Spine.Unity.SkeletonAnimation myAnim;

    /// <summary>
    /// Animation request flags read by Update in priority order: any attack or skill flag outranks
    /// every idle flag. The attack coroutines raise attack flags for the length of a strike, and
    /// PositionTurretToTarget sets the idle ones.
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
    /// True once the skill countdown has run out; while true, the normal attack countdown is paused
    /// until the skill fires.
    /// </summary>
    public bool skill;
    /// <summary>
    /// Tracks whether Flip has mirrored CharacterSpine; the attack coroutines only act when it
    /// agrees with the side the target is on.
    /// </summary>
    public bool faceright;

    //StatusBoardOnClick
    public bool petTouched;

    //BuffAbility
    public float percentageBuffDemage, timerBuff, percentageMonsterAttackBoost, percentageMonsterAttackBoostTemp, skillboostBonusAttack,
                percentageMonsterAttackBoostWithGem, percentageMonsterAttackBoostWithGemTemp, skillboostWithGemBonusAttack, doubleAttackActive, doubleAttackBonusAttack;
    /// <summary>
    /// Lets the double attack bonus be computed only once after ActiveDoubleAttack becomes 1.
    /// </summary>
    public bool doubleAttack;

    public float percentageTryAgain, percentageTryAgainTepm, tryAgainBonusAttack, gradePet, gradePetTemp, gradePetBonusAttack;

    public float attackBoost, bonusBuffAttackBoost;
    public bool buffAttackBoost;

    /// <summary>
    /// Read once in Start; a value of 1 lets BonusAttackPet grant the try-again bonus, and
    /// bonusAttcakTryAgain keeps it to a single grant.
    /// </summary>
    public int bonustryAgain;
    public bool bonusAttcakTryAgain;
    /// <summary>
    /// Unbuffed attack interval captured in Start; SpeedUpAttack derives attackSpeed from it, so
    /// repeated speed buffs do not compound.
    /// </summary>
    public float attackSpeedUpTemp;
    public float bonusBuffAttackBoostTotem;

    /// <summary>
    /// Copy of the saved "Battle" value refreshed each Update; at zero no attacks run and
    /// ButtonStatus may open the status board.
    /// </summary>
    int battle;

    void Start()
    {
        buttonSound = GetComponent<AudioSource>();
        myAnim = GetComponentInChildren<Spine.Unity.SkeletonAnimation>();

        // The saved base is seeded only when its key is missing; afterwards it is read back, so
        // changing startAtkPower in the inspector no longer has an effect.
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
            PlayerPrefs.SetInt(keyPetLevel, (int)level);
        }
        // The label is set here and after each level-up, not every frame.
        levelText.text = "Lv" + level;

        enemiesInRadius = new List<GameObject>();
        CircleCollider2D myCollider = GetComponent<CircleCollider2D>();
        // With the trigger sized to the range, entering or leaving it is what adds enemies to or
        // removes them from enemiesInRadius.
        myCollider.radius = shootingRange;

        // Both countdowns start full, so the first beam comes attackSpeed seconds into battle and
        // the first skill after attackSkillSpeed seconds.
        attackDelay = attackSpeed;
        attackSkillDelay = attackSkillSpeed;

        bonustryAgain = PlayerPrefs.GetInt("BonusTryAgain");

        attackSpeedUpTemp = attackSpeed;
    }

    void Update()
    {
        // Runs first so beams fired later this frame carry freshly rebuilt power.
        BonusAttackPet();

        priceLevelUpText.text = priceLevelUp.ToString("F0");

        // Spine Animation
        if (attackBackKanan == true)
        {
            myAnim.loop = false;
            myAnim.AnimationName = "Attack back kanan";
        }
        else if (attackBackKiri == true)
        {
            myAnim.loop = false;
            myAnim.AnimationName = "Back attack kiri";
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
            myAnim.AnimationName = "Skill kiri";
        }
        else if (attackSkillBack == true)
        {
            myAnim.loop = false;
            myAnim.AnimationName = "back skill kiri";
        }
        else if (idleBackKanan == true)
        {
            myAnim.loop = true;
            myAnim.AnimationName = "Idle back kanan";
        }
        else if (idleBackKiri == true)
        {
            myAnim.loop = true;
            myAnim.AnimationName = "Back idle kiri";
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
            // With no flag raised the pet falls back to the front idle loop.
            myAnim.loop = true;
            myAnim.AnimationName = "Idle kiri";
        }

        if (enemiesInRadius.Count > 0 && target != null)
        {
            // dir points from the target to the aim, so adding 180 to its angle gives the heading
            // toward the target; e.g. a target straight to the right gives dir (-1,0), atan2 of
            // 180, plus 180 is 360, which is 0 degrees.
            Vector3 dir = TurretAim.transform.position - target.transform.position;

            //Mendapatkan arah rotasi
            float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg + 180;
            //Membuat object menjadi dalam bentuk rotasi euler angle
            float angle2 = Mathf.MoveTowardsAngle(TurretAim.transform.localEulerAngles.z, angle, Time.deltaTime * rotateSpeed);
            // MoveTowardsAngle caps the turn at rotateSpeed degrees per second, e.g. 90 at 60 fps
            // is 1.5 degrees a frame, and takes the shorter way round.
            TurretAim.transform.eulerAngles = new Vector3(0, 0, angle2);

            PositionTurretToTarget();
        }

        // Attacks only count down while the saved "Battle" value is positive.
        battle = PlayerPrefs.GetInt("Battle");
        if (battle > 0)
        {
            // The normal countdown only runs while no skill is pending. If it has run out but
            // there is no target or attack is off, it stays at or below zero, so the next beam
            // starts on the first frame a target is ready.
            if (attackDelay > 0 && skill == false)
            {
                attackDelay -= 1 * Time.deltaTime;
            }
            else if (attackDelay <= 0 && skill == false && attack == true && target != null)
            {
                StartCoroutine(PetAttackDelay());
                attackDelay = attackSpeed;
            }

            // While this countdown runs, skill is forced false each frame; when it runs out, skill
            // stays true until the skill actually starts.
            if (attackSkillDelay > 0)
            {
                skill = false;
                attackSkillDelay -= 1 * Time.deltaTime;
            }
            else if (attackSkillDelay <= 0)
            {
                skill = true;

                if (attack == true && skill == true && target != null)
                {
                    StartCoroutine(PetAttackSkillDelay());
                    attackSkillDelay = attackSkillSpeed;
                    // Resetting attackDelay as well keeps a normal beam from following the skill
                    // at once. Example: attackSpeed 1 and attackSkillSpeed 5 give a beam about
                    // every second and a skill about every five, each skill restarting the beam
                    // countdown.
                    attackDelay = attackSpeed;
                }
            }
        }

        // Unity's null check is also true for a destroyed object, so a killed target leads here on
        // the next frame. The nested scan settles on the alive enemy with the lowest hp, the last
        // one in list order on ties; e.g. hp 30, 10, 20 picks the second.
        if (enemiesInRadius.Count > 0 && target == null)
        {
            for (int i = 0, l = enemiesInRadius.Count; i < l; i++)
            {
                if (enemiesInRadius[i].gameObject != null && enemiesInRadius[i].GetComponent<EnemyController>().hp > 0)
                {
                    hpEnemyMax = enemiesInRadius[i].GetComponent<EnemyController>().hp;
                    for (int a = 0, t = enemiesInRadius.Count; a < t; a++)
                    {
                        if (enemiesInRadius[a].gameObject != null && enemiesInRadius[a].GetComponent<EnemyController>().hp > 0 && enemiesInRadius[a].GetComponent<EnemyController>().hp <= hpEnemyMax)
                        {
                            hpEnemyMax = enemiesInRadius[a].GetComponent<EnemyController>().hp;
                            target = enemiesInRadius[a];
                        }
                    }
                }
            }
        }

        // The freeze flag overrides attack every frame; after unfreezing, attack comes back only
        // if enemies are still in range.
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
            // Disabling the SkeletonAnimation holds the current pose for as long as the freeze
            // lasts.
            myAnim.GetComponent<Spine.Unity.SkeletonAnimation>().enabled = false;
        }
        else
        {
            myAnim.GetComponent<Spine.Unity.SkeletonAnimation>().enabled = true;
        }

        // Runs last, so a change in the speed buff shows at the next countdown reset, not in the
        // countdown already running.
        SpeedUpAttack();
    }

    //Untuk Deteksi Musuh
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only the first enemy entering an empty range is targeted at once; later ones just join
        // the list and wait for selection in Update or on exit.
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

    //Untuk Melepaskan Deteksi Musuh
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            // Any exit, even of an enemy that was not the target, clears target and reruns the
            // lowest-hp scan over those remaining.
            enemiesInRadius.Remove(other.gameObject);

            if (enemiesInRadius.Count > 0)
            {
                target = null;
                for (int i = 0, l = enemiesInRadius.Count; i < l; i++)
                {
                    if (enemiesInRadius[i].gameObject != null && enemiesInRadius[i].GetComponent<EnemyController>().hp > 0)
                    {
                        hpEnemyMax = enemiesInRadius[i].GetComponent<EnemyController>().hp;
                        for (int a = 0, t = enemiesInRadius.Count; a < t; a++)
                        {
                            if (enemiesInRadius[a].gameObject != null && enemiesInRadius[a].GetComponent<EnemyController>().hp > 0 && enemiesInRadius[a].GetComponent<EnemyController>().hp <= hpEnemyMax)
                            {
                                hpEnemyMax = enemiesInRadius[a].GetComponent<EnemyController>().hp;
                                target = enemiesInRadius[a];
                            }
                        }
                    }
                }
            }
            else
            {
                // With nobody left in range, attacking stops until the next enemy enters.
                target = null;
                attack = false;
            }
        }
    }

    /// <summary>
    /// Plays a strike that matches where the target is and fires the beam partway through. Targets
    /// below the pet use the front attack flag and targets above use the back one, and a case only
    /// runs when faceright agrees with the target's side; if none match, no beam fires this cycle.
    /// target is read only before the first wait, so the beam still fires if it dies meanwhile. The
    /// 0.4 s wait lets the animation reach its release before PetAttack, and the flag is cleared
    /// 0.1 s later so Update drops back to idle.
    /// </summary>
    IEnumerator PetAttackDelay()
    {
        if (target.transform.position.x <= transform.position.x && target.transform.position.y < transform.position.y && faceright == false)
        {
            attackKiri = true;
            yield return new WaitForSeconds(0.4f);
            PetAttack();
            yield return new WaitForSeconds(0.1f);
            attackKiri = false;
            yield break;
        }

        if (target.transform.position.x > transform.position.x && target.transform.position.y < transform.position.y && faceright == true)
        {
            attackKiri = true;
            yield return new WaitForSeconds(0.4f);
            PetAttack();
            yield return new WaitForSeconds(0.1f);
            attackKiri = false;
            yield break;
        }

        if (target.transform.position.x <= transform.position.x && target.transform.position.y > transform.position.y && faceright == false)
        {
            attackBackKiri = true;
            yield return new WaitForSeconds(0.4f);
            PetAttack();
            yield return new WaitForSeconds(0.1f);
            attackBackKiri = false;
            yield break;
        }

        if (target.transform.position.x > transform.position.x && target.transform.position.y > transform.position.y && faceright == true)
        {
            attackBackKiri = true;
            yield return new WaitForSeconds(0.4f);
            PetAttack();
            yield return new WaitForSeconds(0.1f);
            attackBackKiri = false;
        }
    }

    /// <summary>
    /// Uses the same quadrant and facing rules as PetAttackDelay but raises the skill flags, shows
    /// the aura effect for the 0.5 s wind-up, and clears skill at the end along with the flag.
    /// </summary>
    IEnumerator PetAttackSkillDelay()
    {
        if (target.transform.position.x <= transform.position.x && target.transform.position.y < transform.position.y && faceright == false)
        {
            attackSkill = true;
            GameObject skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
            Destroy(skillAura, 0.5f);
            yield return new WaitForSeconds(0.5f);
            PetAttackSkill();
            yield return new WaitForSeconds(0.1f);
            attackSkill = false;
            skill = false;
            yield break;
        }

        if (target.transform.position.x > transform.position.x && target.transform.position.y < transform.position.y && faceright == true)
        {
            attackSkill = true;
            GameObject skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
            Destroy(skillAura, 0.5f);
            yield return new WaitForSeconds(0.5f);
            PetAttackSkill();
            yield return new WaitForSeconds(0.1f);
            attackSkill = false;
            skill = false;
            yield break;
        }

        if (target.transform.position.x <= transform.position.x && target.transform.position.y > transform.position.y && faceright == false)
        {
            attackSkillBack = true;
            GameObject skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
            Destroy(skillAura, 0.5f);
            yield return new WaitForSeconds(0.5f);
            PetAttackSkill();
            yield return new WaitForSeconds(0.1f);
            attackSkillBack = false;
            skill = false;
            yield break;
        }

        if (target.transform.position.x > transform.position.x && target.transform.position.y > transform.position.y && faceright == true)
        {
            attackSkillBack = true;
            GameObject skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
            Destroy(skillAura, 0.5f);
            yield return new WaitForSeconds(0.5f);
            PetAttackSkill();
            yield return new WaitForSeconds(0.1f);
            attackSkillBack = false;
            skill = false;
        }
    }

    /// <summary>
    /// Fires one beam from ShootingPos along its right axis. Its BeamManager receives the current
    /// AtkPower and this pet's damage-buff timer and percentage, and the beam is destroyed after
    /// 0.5 s whether or not it hits.
    /// </summary>
    void PetAttack()
    {
        Rigidbody2D BeamCopy = Instantiate(Beam, ShootingPos.position, ShootingPos.rotation);
        BeamCopy.GetComponent<BeamManager>().atkBeam = AtkPower;
        BeamCopy.GetComponent<BeamManager>().timer = timerBuff;
        BeamCopy.GetComponent<BeamManager>().percentageBuff = percentageBuffDemage;
        BeamCopy.AddForce(ShootingPos.right * 300);
        Destroy(BeamCopy.gameObject, 0.5f);
    }

    void PetAttackSkill()
    {
        // Spawned at the prefab's own position and rotation rather than at the pet. Only its
        // WaterCollider child is given damage, half of AtkPower, e.g. 200 gives 100, and the whole
        // effect lasts 2.7 s.
        Rigidbody2D BeamSkillCopy = Instantiate(BeamSkill);
        BeamSkillCopy.transform.Find("WaterCollider").GetComponent<BeamManager>().atkBeam = AtkPower / 2;
        Destroy(BeamSkillCopy.gameObject, 2.7f);
    }

    /// <summary>
    /// Turns the sprite toward the target's side and chooses front idle for targets below and back
    /// idle for targets above. Flip already toggles faceright, so the assignment after it restates
    /// the same value. A target level with the pet on either axis matches no case and leaves the
    /// state as it was.
    /// </summary>
    void PositionTurretToTarget()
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

    //Untuk Flip
    void Flip()
    {
        // faceright and the scale sign must change together, since faceright is how the other
        // methods know the current mirroring.
        faceright = !faceright;

        Vector3 Scaler = CharacterSpine.transform.localScale;
        Scaler.x *= -1;
        CharacterSpine.transform.localScale = Scaler;
    }

    /// <summary>
    /// Spends saved coins on one level. The price is reread from PlayerPrefs so the saved value
    /// governs; if "Coin" is missing, the previous coin value is used, which starts at 0.
    /// </summary>
    public void ButtonLevelUp()
    {
        priceLevelUp = PlayerPrefs.GetInt(keyPriceLevelUp);

        buttonSound.Play();

        if (PlayerPrefs.HasKey("Coin"))
        {
            coin = PlayerPrefs.GetFloat("Coin");
        }

        // Example: 500 coins, price 300 and increase 50 leave 200 coins, a price of 350 and one
        // more level; BonusAttackPet adds the new level bonus on the next frame.
        if (coin >= priceLevelUp)
        {

            level += 1;
            PlayerPrefs.SetInt(keyPetLevel, ((int)level));
            levelText.text = "Lv" + level;
            coin -= priceLevelUp;
            PlayerPrefs.SetFloat("Coin", coin);
            priceLevelUp += increasePriceLevelUp;
            PlayerPrefs.SetInt(keyPriceLevelUp, priceLevelUp);

            GameObject skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
            Destroy(skillAura, 0.5f);
        }
    }


    /// <summary>
    /// Outside battle, StartCoroutine runs StatusDelay up to its first yield at once, so every
    /// pet's range marker and the upgrade canvases are hidden before this pet's marker is shown
    /// below. In battle only this marker is shown, and other pets' markers stay as they were.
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
    /// FindGameObjectsWithTag returns only active objects, so a pet or canvas already inactive is
    /// skipped. The board receives this pet's name, class, level, grade, power, attack interval and
    /// skill text.
    /// </summary>
    IEnumerator StatusDelay()
    {
        GameObject[] Pet = GameObject.FindGameObjectsWithTag("Pet");
        for (int i = 0, u = Pet.Length; i < u; i++)
        {
            Pet[i].transform.Find("RangeOfAttack").gameObject.SetActive(false);
            Pet[i].transform.Find("RangeOfAttack").GetComponent<Animator>().enabled = false;
        }

        GameObject[] CvUpgrade = GameObject.FindGameObjectsWithTag("CanvasUpgradePet");
        for (int i = 0, j = CvUpgrade.Length; i < j; i++)
        {
            CvUpgrade[i].gameObject.SetActive(false);
        }

        GameObject StatusBoard = GameObject.FindGameObjectWithTag("BoardStatus");
        StatusBoard.GetComponent<StatusBoard>().namePet = this.GetComponent<PetParameter>().namePet;
        StatusBoard.GetComponent<StatusBoard>().classPetNumb = this.GetComponent<PetParameter>().classPet;
        StatusBoard.GetComponent<StatusBoard>().levelPet = (int)level;
        StatusBoard.GetComponent<StatusBoard>().gradePetNumb = this.GetComponent<PetParameter>().gradePet;
        StatusBoard.GetComponent<StatusBoard>().powerPet = AtkPower;
        StatusBoard.GetComponent<StatusBoard>().speedPet = attackSpeed;
        StatusBoard.GetComponent<StatusBoard>().skillPet = this.GetComponent<PetParameter>().skillInfo;

        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Writes the same values as StatusDelay, then enables every Image and Text on the board's
    /// direct children to make it visible; deeper descendants are not touched.
    /// </summary>
    void StatusOnBoard()
    {
        GameObject StatusBoard = GameObject.FindGameObjectWithTag("BoardStatus");
        if (battle == 0)
        {
            StatusBoard.GetComponent<StatusBoard>().namePet = this.GetComponent<PetParameter>().namePet;
            StatusBoard.GetComponent<StatusBoard>().classPetNumb = this.GetComponent<PetParameter>().classPet;
            StatusBoard.GetComponent<StatusBoard>().levelPet = (int)level;
            StatusBoard.GetComponent<StatusBoard>().gradePetNumb = this.GetComponent<PetParameter>().gradePet;
            StatusBoard.GetComponent<StatusBoard>().powerPet = AtkPower;
            StatusBoard.GetComponent<StatusBoard>().speedPet = attackSpeed;
            StatusBoard.GetComponent<StatusBoard>().skillPet = this.GetComponent<PetParameter>().skillInfo;

            for (int i = 0, j = StatusBoard.transform.childCount; i < j; i++)
            {
                if (StatusBoard.transform.GetChild(i).GetComponent<UnityEngine.UI.Image>() != null)
                {
                    StatusBoard.transform.GetChild(i).GetComponent<UnityEngine.UI.Image>().enabled = true;
                }

                if (StatusBoard.transform.GetChild(i).GetComponent<Text>() != null)
                {
                    StatusBoard.transform.GetChild(i).GetComponent<Text>().enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds AtkPower as the saved base plus eight bonuses. Each percentage bonus is a share of
    /// base plus level bonus, cached and recomputed only when its input changes. AtkPower is reset
    /// from the saved base before each recomputation, so no bonus is ever built on an already
    /// boosted value.
    /// </summary>
    void BonusAttackPet()
    {
        if (level != levelCurrently)
        {
            levelCurrently = (int)level;

            // E.g. level 5 with lvUpAtkPower 10 gives 40; level 1 gives none.
            levelPetBonusAttack = (levelCurrently - 1) * lvUpAtkPower;
            // The grade and boost bonuses below are taken again with the new level bonus.
            gradePet = percentageMonsterAttackBoost = percentageMonsterAttackBoostWithGem = 0;
        }

        gradePetTemp = GetComponent<PetParameter>().gradePet;
        if (gradePetTemp != gradePet)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            gradePet = gradePetTemp;
            // Recomputed when the grade or the level changes. Each grade above 1 adds 50 %, e.g. base
            // 100, level bonus 40, grade 3 gives 140.
            gradePetBonusAttack = (levelPetBonusAttack + AtkPower) * ((gradePet - 1) * 50) / 100;
        }

        // Granted at most once per component: the saved flag is cleared at once so it does not
        // carry into a later load, and bonusAttcakTryAgain blocks a second grant.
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
        // Recomputed whenever the saved percentage changes; e.g. base 100, level bonus 40 and 25
        // percent give 35.
        if (percentageMonsterAttackBoostTemp != percentageMonsterAttackBoost)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            percentageMonsterAttackBoost = percentageMonsterAttackBoostTemp;
            skillboostBonusAttack = (AtkPower + levelPetBonusAttack) * percentageMonsterAttackBoostTemp / 100;
        }

        percentageMonsterAttackBoostWithGemTemp = PlayerPrefs.GetFloat("PercentageMonsterAttackBoostWithGem");
        // Same rule as the boost above, with its own saved percentage.
        if (percentageMonsterAttackBoostWithGemTemp != percentageMonsterAttackBoostWithGem)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            percentageMonsterAttackBoostWithGem = percentageMonsterAttackBoostWithGemTemp;
            skillboostWithGemBonusAttack = (AtkPower + levelPetBonusAttack) * percentageMonsterAttackBoostWithGemTemp / 100;
        }

        doubleAttackActive = PlayerPrefs.GetFloat("ActiveDoubleAttack");
        // The doubled share is added on top of the normal power, so base 100 with level bonus 40
        // gains 280 and totals at least 420.
        if (doubleAttackActive == 1 && doubleAttack == false)
        {
            doubleAttack = true;
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            doubleAttackBonusAttack = (AtkPower + levelPetBonusAttack) * 2;
        }

        attackBoost = PlayerPrefs.GetFloat("AttackBoostBuff");
        // The 50 percent bonus is fixed when the buff starts and kept while it stays positive; at
        // zero or below it is dropped and can start again later.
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

        // Recomputed every frame while the totem buff is on, so changes to its percentage apply at
        // once.
        if (GetComponent<PetParameter>().buffBoostAttack == true)
        {
            AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
            bonusBuffAttackBoostTotem = (AtkPower + levelPetBonusAttack) * GetComponent<PetParameter>().percentageBuffBoostAttack / 100;
        }
        else
        {
            bonusBuffAttackBoostTotem = 0;
        }

        AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
        // Example: base 100, level bonus 40, a grade 3 bonus of 140 and no buffs give 280.
        AtkPower = AtkPower + levelPetBonusAttack + gradePetBonusAttack + skillboostBonusAttack + skillboostWithGemBonusAttack + tryAgainBonusAttack + bonusBuffAttackBoost + doubleAttackBonusAttack + bonusBuffAttackBoostTotem;
    }

    /// <summary>
    /// Shortens the interval by the buff percentage, e.g. 1.0 s with 20 percent gives 0.8 s;
    /// without the buff the unbuffed interval is restored.
    /// </summary>
    void SpeedUpAttack()
    {
        if(GetComponent<PetParameter>().buffAttackSpeedUp == true)
        {
            attackSpeed = attackSpeedUpTemp - attackSpeedUpTemp * GetComponent<PetParameter>().percentageBuffAttackSpeed / 100;
        }
        else
        {
            attackSpeed = attackSpeedUpTemp;
        }
    }
}
