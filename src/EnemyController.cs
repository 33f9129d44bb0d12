/*
 * Drives one enemy's stats and life cycle in a Unity scene: Start scales hit points from the saved
 * wave number, picks a base speed from flags, then keeps those starting values. Trigger callbacks
 * turn each hit from a tagged collider into damage after a defence share of the attack, and record
 * buff objects for damage over time, defence reduction, slowing and freezing. Update reads those
 * recorded objects every frame, reapplies or clears their effects while they still exist, and
 * refreshes the health bar. Once hit points reach zero, a delayed coroutine grants one reward roll
 * to saved currency and raises two kill counters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Defence is not a flat stat here: each hit sets def to a share of that hit's own attack, so most
/// hits deal a fixed fraction of their attack. For example, a beam hit on a low-defence enemy with
/// no buffs deals 90 percent of its attack. Within each flag group the flags are checked in a fixed
/// order and the first true one wins.
/// </summary>
public class EnemyController : MonoBehaviour
{
    /// <summary>
    /// Starts as the wave-scaled value from Start and drops with each hit; at zero or below the
    /// collider is turned off and the reward coroutine can pay out.
    /// </summary>
    public float hp;
    public bool hpLow;
    public bool hpMedium;
    public bool hpHigh;
    /// <summary>
    /// Base hit points from the first true flag of hpLow, hpMedium and hpHigh (20, 30 or 40); it
    /// stays 0 when none is set, leaving only the wave term.
    /// </summary>
    private float hpType;

    /// <summary>
    /// Overwritten on every hit that uses defence, and reset to startDef by Update once no
    /// defence-reduction object remains.
    /// </summary>
    public float def;
    /// <summary>
    /// Choose the defence share per hit: 10, 25 or 40 percent of the attack, checked in that order;
    /// with none set, def keeps its last value.
    /// </summary>
    public bool defLow;
    public bool defMedium;
    public bool defHigh;

    /// <summary>
    /// Checked in Start in the order low, medium, high, very high, very low; if none is set, speed
    /// keeps its Inspector value.
    /// </summary>
    public bool speedLow;
    public bool speedMedium;
    public bool speedHigh;
    public bool speedVeryLow;
    public bool speedVeryHigh;

    /// <summary>
    /// Set after the first reward pays out; Update and every hit start a new reward coroutine, so
    /// this flag is what limits the reward to one per enemy.
    /// </summary>
    public bool itemDropped;

    public float speed;
    /// <summary>
    /// Last damage figure computed, shown by the floating text; results at or below zero are set to
    /// 0 before display.
    /// </summary>
    public float demage;
    /// <summary>
    /// Per-second damage captured when a damage-over-time object was entered; Update copies it back
    /// into demage each frame.
    /// </summary>
    private float demageBuff;

    //UI
    public Image barFill;
    /// <summary>
    /// Fraction of hit points left, written each frame for the health bar.
    /// </summary>
    public float currentHp;
    /// <summary>
    /// Captured at the end of Start, so buffs are measured against, and restored to, the unbuffed
    /// stats.
    /// </summary>
    private float startHp;
    private float startDef;
    private float startSpeed;
    private float defReduce;
    /// <summary>
    /// Slowed speed computed on entering a BuffReduceSpeed trigger; Update applies it while that
    /// object stays alive.
    /// </summary>
    public float speedReduce;
    public float speedReduceWaterFlood;
    /// <summary>
    /// Speed while frozen, derived from whatever speed was current when the freeze hit, so a freeze
    /// on an already slowed enemy stacks on the slow.
    /// </summary>
    public float speedFreeze;

    /// <summary>
    /// Read once from saved data in Start and used only to scale hit points.
    /// </summary>
    private int wave;
    /// <summary>
    /// Objects of the buffs currently affecting this enemy; Update treats a null reference,
    /// including one whose object was destroyed, as the buff having ended.
    /// </summary>
    private GameObject buffSpeedObject;
    private GameObject buffDefenseObject;
    private GameObject buffDemageObject;
    private GameObject buffFrezeObject;
    public bool buffReduseSpeed;
    public bool buffReduseDefense;
    public bool buffDemage;
    /// <summary>
    /// Countdown in seconds between floating damage numbers while a damage-over-time buff is
    /// active.
    /// </summary>
    private float buffDemageDelay = 1.0f;
    /// <summary>
    /// Copied each frame from the active defence-reduction object and applied as a percentage cut
    /// to def on the next hit.
    /// </summary>
    public float defReducePercentage;
    //Skill Buff Increase Defense
    public bool skillBossBuffIncreaseDefense;
    /// <summary>
    /// Extra defence, as a percentage of the hit-based def, granted while
    /// skillBossBuffIncreaseDefense is set.
    /// </summary>
    private float defIncreasePercentage = 30.0f;
    public float defIncrease;

    //Skill Buff Increase Speed
    public bool skillBossBuffIncreaseSpeed;

    public GameObject BuffIncreaseSpeedEffect;
    /// <summary>
    /// Set by a freeze hit and cleared by Update once the freeze object is gone; the speed block
    /// checks it so slow handling does not override a freeze.
    /// </summary>
    public bool freeze;
    public bool dead;
    /// <summary>
    /// PlayerPrefs key under which Start writes 1 for this enemy.
    /// </summary>
    public string keyEnemy;
    public GameObject SpawnText;
    public GameObject SpawnCoinText;
    public GameObject SpawnCrystalText;
    public GameObject SpawnGemText;
    /// <summary>
    /// Last roll, from 1 to 100, used to choose a drop.
    /// </summary>
    public int dropItem;
    /// <summary>
    /// Base coin and crystal amounts for ordinary drops; the doubling paths multiply these fields
    /// in place.
    /// </summary>
    public float dropCoin = 1.0f;
    public float dropCrystal = 1.0f;
    public float dropGem;

    /// <summary>
    /// thieve enemies ignore freeze, meteor and lightning hits and use their own reward table; boss
    /// enemies get a fixed coin reward and are not sped up by the boss speed skill.
    /// </summary>
    public bool thieve;
    public bool boss;
    public GameObject BuffIncreaseDefenseEffect;

    // Start is called before the first frame update
    void Start()
    {
        // PlayerPrefs returns 0 for a missing key, giving wave 0 and the plain base hit points.
        wave = PlayerPrefs.GetInt("Wave");
        PlayerPrefs.SetInt(keyEnemy, 1);

        if (hpLow)
        {
            hpType = 20.0f;
        }
        else if (hpMedium)
        {
            hpType = 30.0f;
        }
        else if (hpHigh)
        {
            hpType = 40.0f;
        }

        // Up to wave 20, hit points grow by 10 per wave; for example, hpLow at wave 5 gives 20 +
        // 50 = 70.
        if (wave <= 20)
        {
            hp = hpType + 10.0f * wave;
        }
        else if (wave > (wave / 10) * 10)
        {
            // Past wave 20, the linear value is multiplied by half of the wave's tens group,
            // rounded up. For hpLow at wave 25, newWave = 2 + 1 = 3 and hp = (20 + 250) * 1.5 =
            // 405.
            var newWave = (wave / 10) + 1;
            hp = (hpType + 10.0f * wave) * (0.5f * newWave);
        }
        else if (wave == (wave / 10) * 10)
        {
            // Exact multiples of ten use the tens digit without rounding up, so wave 30 gives
            // newWave 3 and hp = (20 + 300) * 1.5 = 480, the same multiplier as waves 21 to 29.
            var newWave = wave / 10;
            hp = (hpType + 10.0f * wave) * (0.5f * newWave);
        }

        if (speedLow)
        {
            speed = 0.4f;
        }
        else if (speedMedium)
        {
            speed = 0.5f;
        }
        else if (speedHigh)
        {
            speed = 0.7f;
        }
        else if (speedVeryHigh)
        {
            speed = 1.0f;
        }
        else if (speedVeryLow)
        {
            speed = 0.3f;
        }

        // Taken after the wave scaling, so the health bar measures against the scaled maximum, and
        // after speed selection, so slows use the chosen base speed.
        startHp = hp;
        startDef = def;
        startSpeed = speed;
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed first, so the bar shows hit points as left by the previous frame's hits.
        HealthbarManager();

        //Demage update
        if (buffDemageObject != null && !dead)
        {
            // While a damage-over-time object exists, damage is applied continuously at demageBuff
            // per second, so its total over time does not depend on frame rate.
            buffDemage = true;
            if (buffDemageObject.GetComponent<BuffDemage>() != null)
            {
                // Other hits overwrite demage, so the buff's own rate is taken back each frame.
                demage = demageBuff;
                if (demage > 0)
                {
                    // For example, 20 per second at 60 frames per second removes about 0.33 each
                    // frame.
                    hp = hp - demage * Time.deltaTime;
                }
                else
                {
                    demage = 0.0f;
                }

                // A damage number pops up once per second of buff time rather than every frame.
                if (buffDemageDelay > 0.0f)
                {
                    buffDemageDelay -= 1.0f * Time.deltaTime;
                }
                else if (buffDemageDelay <= 0.0f)
                {
                    buffDemageDelay = 1.0f;
                    SpawnDemageText();
                }
            }
        }
        else if (buffDemageObject == null && !dead)
        {
            buffDemage = false;
        }

        //Defense update
        if (buffDefenseObject != null && !dead)
        {
            // The percentage is only copied here; def itself is recomputed on the next hit.
            if (buffDefenseObject.GetComponent<BuffReduceDefense>() != null)
            {
                defReducePercentage = buffDefenseObject.GetComponent<BuffReduceDefense>().percentageBuff;
            }
        }
        else if (buffDefenseObject == null && !dead)
        {
            // Restores the Inspector defence and clears the reduction once the reduction object is
            // destroyed, so later hits compute defence without the cut.
            def = startDef;
            defReducePercentage = 0.0f;
            buffReduseDefense = false;
        }

        // Skill Boss Buff Increase Speed

        if (skillBossBuffIncreaseSpeed)
        {
            // Non-boss enemies consume the flag once and gain 0.3 on their base speed, for example
            // 0.5 becomes 0.8. Raising startSpeed rather than speed keeps the bonus through later
            // slows and after they end. A boss with the flag set sees no change here.
            if (!boss)
            {
                skillBossBuffIncreaseSpeed = false;
                startSpeed = startSpeed + 0.3f;
                speed = startSpeed;
                //effect
                BuffIncreaseSpeedEffect.SetActive(true);
            }
        }
        //Speed update
        if (buffSpeedObject != null && !dead)
        {
            // Speed is reassigned every frame from the live buff object, because other blocks may
            // have changed it; freeze takes precedence over either slow.
            if (buffReduseSpeed == true)
            {
                if (freeze == true)
                {
                    speed = speedFreeze;
                }
                else if (buffSpeedObject.GetComponent<BuffReduceSpeedWaterFlood>() != null)
                {
                    // Water-flood slows are recomputed each frame from startSpeed and the object's
                    // current percentage; for example, 0.5 with 40 percent gives 0.3.
                    speedReduceWaterFlood = startSpeed - ((startSpeed * buffSpeedObject.GetComponent<BuffReduceSpeedWaterFlood>().percentageBuff) / 100);
                    speed = speedReduceWaterFlood;
                }
                else if (buffSpeedObject.GetComponent<BuffReduceSpeed>() != null)
                {
                    // The plain slow uses the value fixed on entry instead of reading the object
                    // again.
                    speed = speedReduce;
                }
            }
        }
        else if (buffSpeedObject == null && !dead)
        {
            // With no slow object left, the base speed returns unless the enemy is still frozen.
            if (freeze == true)
            {
                speed = speedFreeze;
            }
            else
            {
                speed = startSpeed;
            }
            buffReduseSpeed = false;
        }

        //Freeze Update
        if (buffFrezeObject != null && !dead)
        {
            // Runs after the slow handling, so while a freeze object exists, its speed wins for
            // the frame.
            speed = speedFreeze;
        }
        else if (buffFrezeObject == null && !dead)
        {
            // freeze is cleared only here, after the speed block has run, so the base or slowed
            // speed comes back on the following frame.
            freeze = false;
        }

        if (dead)
        {
            // Runs after every speed assignment above, so none of them can move a dead enemy.
            speed = 0.0f;
        }

        if (hp <= 0.0f)
        {
            // Turning off the collider stops further trigger callbacks, so no more hits land once
            // hit points reach zero.
            GetComponent<Collider2D>().enabled = false;
        }

        if (skillBossBuffIncreaseDefense)
        {
            if (BuffIncreaseDefenseEffect != null)
            {
                BuffIncreaseDefenseEffect.SetActive(true);
            }
        }

        // Started every frame; it ends at once while hp is above zero, and the itemDropped flag
        // limits the payout to one.
        StartCoroutine(DropItemDelay());
    }

    /// <summary>
    /// Spawns a floating number at the enemy's position showing the current demage value, with a
    /// reference back to this enemy.
    /// </summary>
    void SpawnDemageText()
    {
        var Text = Instantiate(SpawnText, transform.position, Quaternion.identity);
        Text.GetComponent<SpawnText>().score = demage;
        Text.GetComponent<SpawnText>().objectTemp = gameObject;
    }

    /// <summary>
    /// Handles one-off contacts by tag; a collider has one tag, so it goes through at most one
    /// branch. Damaging branches work out defIncrease from the boss defence skill, recompute def
    /// from the hit's attack with any reduction, subtract both from the attack, then show the text
    /// and start the reward check.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Beam")
        {
            // The boss defence skill adds 30 percent of the unreduced hit-based def; this value
            // stays even when the reduction branch below rewrites def.
            if (skillBossBuffIncreaseDefense)
            {
                if (defLow)
                {
                    def = other.GetComponent<BeamManager>().atkBeam * 10.0f / 100.0f;
                    defIncrease = def * defIncreasePercentage / 100.0f;
                }
                else if (defMedium)
                {
                    def = other.GetComponent<BeamManager>().atkBeam * 25.0f / 100.0f;
                    defIncrease = def * defIncreasePercentage / 100.0f;
                }
                else if (defHigh)
                {
                    def = other.GetComponent<BeamManager>().atkBeam * 40.0f / 100.0f;
                    defIncrease = def * defIncreasePercentage / 100.0f;
                }
            }
            else
            {
                defIncrease = 0.0f;
            }

            // Worked example: attack 100 on a medium-defence enemy gives def 25. With the skill,
            // defIncrease is 7.5. A 20 percent reduction brings def to 20, and damage is 100 - (20
            // + 7.5) = 72.5.
            if (buffReduseDefense == true)
            {
                if (defLow)
                {
                    def = other.GetComponent<BeamManager>().atkBeam * 10.0f / 100.0f;
                    def = def - ((def * defReducePercentage / 100.0f));
                }
                else if (defMedium)
                {
                    def = other.GetComponent<BeamManager>().atkBeam * 25.0f / 100.0f;
                    def = def - ((def * defReducePercentage / 100.0f));
                }
                else if (defHigh)
                {
                    def = other.GetComponent<BeamManager>().atkBeam * 40.0f / 100.0f;
                    def = def - ((def * defReducePercentage / 100.0f));
                }
            }
            else if (defLow)
            {
                def = other.GetComponent<BeamManager>().atkBeam * 10.0f / 100.0f;
            }
            else if (defMedium)
            {
                def = other.GetComponent<BeamManager>().atkBeam * 25.0f / 100.0f;
            }
            else if (defHigh)
            {
                def = other.GetComponent<BeamManager>().atkBeam * 40.0f / 100.0f;
            }

            // Damage never heals: a result at or below zero is shown as 0 and hp is left
            // unchanged.
            demage = other.GetComponent<BeamManager>().atkBeam - (def + defIncrease);
            if (demage > 0)
            {
                hp = hp - demage;
            }
            else
            {
                demage = 0.0f;
            }
            SpawnDemageText();
            StartCoroutine(DropItemDelay());
        }
        // Percentage beams take their attack from a share of this enemy's starting hit points, so
        // they hurt tough enemies more. For startHp 400 and 10 percent, the attack is 40, low
        // defence makes def 4, and damage is 36.
        if (other.tag == "BeamDemagePercentage")
        {
            if (skillBossBuffIncreaseDefense)
            {

                if (defLow)
                {
                    def = (startHp * other.GetComponent<BeamDemagePercentage>().percentageAttackDemage / 100.0f) * 10.0f / 100.0f;
                    defIncrease = def * defIncreasePercentage / 100.0f;
                }
                else if (defMedium)
                {
                    def = (startHp * other.GetComponent<BeamDemagePercentage>().percentageAttackDemage / 100.0f) * 25.0f / 100.0f;
                    defIncrease = def * defIncreasePercentage / 100.0f;
                }
                else if (defHigh)
                {
                    def = (startHp * other.GetComponent<BeamDemagePercentage>().percentageAttackDemage / 100.0f) * 40.0f / 100.0f;
                    defIncrease = def * defIncreasePercentage / 100.0f;
                }
            }
            else
            {
                defIncrease = 0.0f;
            }

            if (buffReduseDefense == true)
            {
                if (defLow)
                {
                    def = (startHp * other.GetComponent<BeamDemagePercentage>().percentageAttackDemage / 100.0f) * 10.0f / 100.0f;
                    def = def - ((def * defReducePercentage / 100.0f));
                }
                else if (defMedium)
                {
                    def = (startHp * other.GetComponent<BeamDemagePercentage>().percentageAttackDemage / 100.0f) * 25.0f / 100.0f;
                    def = def - ((def * defReducePercentage / 100.0f));
                }
                else if (defHigh)
                {
                    def = (startHp * other.GetComponent<BeamDemagePercentage>().percentageAttackDemage / 100.0f) * 40.0f / 100.0f;
                    def = def - ((def * defReducePercentage / 100.0f));
                }
            }
            else if (defLow)
            {
                def = (startHp * other.GetComponent<BeamDemagePercentage>().percentageAttackDemage / 100.0f) * 10.0f / 100.0f;
            }
            else if (defMedium)
            {
                def = (startHp * other.GetComponent<BeamDemagePercentage>().percentageAttackDemage / 100.0f) * 25.0f / 100.0f;
            }
            else if (defHigh)
            {
                def = (startHp * other.GetComponent<BeamDemagePercentage>().percentageAttackDemage / 100.0f) * 40.0f / 100.0f;
            }

            // startHp rather than hp is used, so the hit size stays the same as the enemy weakens.
            demage = startHp * other.GetComponent<BeamDemagePercentage>().percentageAttackDemage / 100.0f - (def + defIncrease);
            if (demage > 0)
            {
                hp = hp - demage;
            }
            else
            {
                demage = 0.0f;
            }
            SpawnDemageText();
            StartCoroutine(DropItemDelay());
        }
        // A damage-over-time object gets its per-second damage worked out once on entry, using the
        // same defence rules; no hp is removed here, because Update applies it while the object
        // lives.
        if (other.tag == "BuffDemage")
        {
            if (skillBossBuffIncreaseDefense)
            {
                if (defLow)
                {
                    def = other.GetComponent<BuffDemage>().atkBeam * 10.0f / 100.0f;
                    defIncrease = def * defIncreasePercentage / 100.0f;
                }
                else if (defMedium)
                {
                    def = other.GetComponent<BuffDemage>().atkBeam * 25.0f / 100.0f;
                    defIncrease = def * defIncreasePercentage / 100.0f;
                }
                else if (defHigh)
                {
                    def = other.GetComponent<BuffDemage>().atkBeam * 40.0f / 100.0f;
                    defIncrease = def * defIncreasePercentage / 100.0f;
                }
            }

            else
            {
                defIncrease = 0.0f;
            }

            if (buffReduseDefense == true)
            {
                if (defLow)
                {
                    def = other.GetComponent<BuffDemage>().atkBeam * 10.0f / 100.0f;
                    def = def - (def * defReducePercentage / 100.0f);
                }
                else if (defMedium)
                {
                    def = other.GetComponent<BuffDemage>().atkBeam * 25.0f / 100.0f;
                    def = def - (def * defReducePercentage / 100.0f);
                }
                else if (defHigh)
                {
                    def = other.GetComponent<BuffDemage>().atkBeam * 40.0f / 100.0f;
                    def = def - (def * defReducePercentage / 100.0f);
                }
            }
            else if (defLow)
            {
                def = other.GetComponent<BuffDemage>().atkBeam * 10.0f / 100.0f;
            }
            else if (defMedium)
            {
                def = other.GetComponent<BuffDemage>().atkBeam * 25.0f / 100.0f;
            }
            else if (defHigh)
            {
                def = other.GetComponent<BuffDemage>().atkBeam * 40.0f / 100.0f;
            }
            // Stored so Update can tell when the object is gone; a new object entering replaces
            // the old one.
            buffDemageObject = other.gameObject;
            demage = other.GetComponent<BuffDemage>().atkBeam - (def + defIncrease);
            // Kept separately because later hits overwrite demage; it is not clamped here, and
            // Update treats values at or below 0 as no damage.
            demageBuff = demage;
            StartCoroutine(DropItemDelay());
        }
        // Only records the buff; Update reads its percentage, and later hits use it.
        if (other.tag == "BuffReduceDefense")
        {
            buffReduseDefense = true;
            buffDefenseObject = other.gameObject;
        }
        if (other.tag == "BuffReduceSpeed")
        {
            buffReduseSpeed = true;
            buffSpeedObject = other.gameObject;
            // Water-flood slows take effect at once; the plain slow only stores speedReduce, which
            // Update applies. For example, startSpeed 0.5 with 20 percent gives 0.4.
            if (other.GetComponent<BuffReduceSpeedWaterFlood>() != null)
            {
                speedReduceWaterFlood = startSpeed - ((startSpeed * other.GetComponent<BuffReduceSpeedWaterFlood>().percentageBuff) / 100);
                speed = speedReduceWaterFlood;
            }
            else if (other.GetComponent<BuffReduceSpeed>() != null)
            {
                speedReduce = startSpeed - ((startSpeed * other.GetComponent<BuffReduceSpeed>().percentageBuff) / 100);
            }

        }
        if (other.tag == "FreezeSkill")
        {
            // thieve enemies cannot be frozen.
            if(thieve == false)
            {
                freeze = true;
                buffFrezeObject = other.gameObject;
                // Based on the current speed, so a 50 percent freeze on an enemy already slowed to
                // 0.4 gives 0.2.
                speedFreeze = speed - ((speed * other.GetComponent<BuffFreeze>().percentageBuff) / 100);
            }
        }
        if (other.tag == "MeteorSkill")
        {
            // Meteors use the same defence rules as beams but skip thieve enemies.
            if (thieve == false)
            {
                if (skillBossBuffIncreaseDefense)
                {
                    if (defLow)
                    {
                        def = other.GetComponent<BeamManager>().atkBeam * 10.0f / 100.0f;
                        defIncrease = def * defIncreasePercentage / 100.0f;
                    }
                    else if (defMedium)
                    {
                        def = other.GetComponent<BeamManager>().atkBeam * 25.0f / 100.0f;
                        defIncrease = def * defIncreasePercentage / 100.0f;
                    }
                    else if (defHigh)
                    {
                        def = other.GetComponent<BeamManager>().atkBeam * 40.0f / 100.0f;
                        defIncrease = def * defIncreasePercentage / 100.0f;
                    }
                }

                else
                {
                    defIncrease = 0.0f;
                }

                if (buffReduseDefense == true)
                {
                    if (defLow)
                    {
                        def = other.GetComponent<BeamManager>().atkBeam * 10.0f / 100.0f;
                        def = def - ((def * defReducePercentage / 100.0f));
                    }
                    else if (defMedium)
                    {
                        def = other.GetComponent<BeamManager>().atkBeam * 25.0f / 100.0f;
                        def = def - ((def * defReducePercentage / 100.0f));
                    }
                    else if (defHigh)
                    {
                        def = other.GetComponent<BeamManager>().atkBeam * 40.0f / 100.0f;
                        def = def - ((def * defReducePercentage / 100.0f));
                    }
                }
                else if (defLow)
                {
                    def = other.GetComponent<BeamManager>().atkBeam * 10.0f / 100.0f;
                }
                else if (defMedium)
                {
                    def = other.GetComponent<BeamManager>().atkBeam * 25.0f / 100.0f;
                }
                else if (defHigh)
                {
                    def = other.GetComponent<BeamManager>().atkBeam * 40.0f / 100.0f;
                }

                demage = other.GetComponent<BeamManager>().atkBeam - (def + defIncrease);

                if (demage > 0)
                {
                    hp = hp - demage;
                }
                else
                {
                    demage = 0.0f;
                }
                SpawnDemageText();
                StartCoroutine(DropItemDelay());
            }
        }
        if (other.tag == "LightningSkill")
        {
            // Lightning ignores defence and both defence skills: its full attack comes off hp, and
            // thieve enemies are skipped.
            if (thieve == false)
            {
                demage = other.GetComponent<BeamManager>().atkBeam;
                if (demage > 0)
                {
                    hp = hp - demage;
                }
                else
                {
                    demage = 0.0f;
                }
                SpawnDemageText();
                StartCoroutine(DropItemDelay());
            }
        }

    }
    /// <summary>
    /// Runs for each physics step while overlapping a damage area. Defence is worked out as for
    /// beams, and the result is scaled by the step time, so the area deals about attack minus
    /// defence per second, with no floating text.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "DemageArea")
        {
            if (skillBossBuffIncreaseDefense)
            {
                if (defLow)
                {
                    def = other.GetComponent<BuffDemageArea>().atkBeam * 10.0f / 100.0f;
                    defIncrease = def * defIncreasePercentage / 100.0f;
                }
                else if (defMedium)
                {
                    def = other.GetComponent<BuffDemageArea>().atkBeam * 25.0f / 100.0f;
                    defIncrease = def * defIncreasePercentage / 100.0f;
                }
                else if (defHigh)
                {
                    def = other.GetComponent<BuffDemageArea>().atkBeam * 40.0f / 100.0f;
                    defIncrease = def * defIncreasePercentage / 100.0f;
                }
            }

            else
            {
                defIncrease = 0.0f;
            }

            if (buffReduseDefense == true)
            {
                if (defLow)
                {
                    def = other.GetComponent<BuffDemageArea>().atkBeam * 10.0f / 100.0f;
                    def = def - ((def * defReducePercentage / 100.0f));
                }
                else if (defMedium)
                {
                    def = other.GetComponent<BuffDemageArea>().atkBeam * 25.0f / 100.0f;
                    def = def - ((def * defReducePercentage / 100.0f));
                }
                else if (defHigh)
                {
                    def = other.GetComponent<BuffDemageArea>().atkBeam * 40.0f / 100.0f;
                    def = def - ((def * defReducePercentage / 100.0f));
                }
            }
            else if (defLow)
            {
                def = other.GetComponent<BuffDemageArea>().atkBeam * 10.0f / 100.0f;
            }
            else if (defMedium)
            {
                def = other.GetComponent<BuffDemageArea>().atkBeam * 25.0f / 100.0f;
            }
            else if (defHigh)
            {
                def = other.GetComponent<BuffDemageArea>().atkBeam * 40.0f / 100.0f;
            }
            demage = other.GetComponent<BuffDemageArea>().atkBeam - (def + defIncrease);
            if (demage > 0)
            {
                hp = hp - (demage) * Time.deltaTime;
            }
            else
            {
                demage = 0.0f;
            }
            StartCoroutine(DropItemDelay());
        }
    }

    /// <summary>
    /// Waits 0.8 seconds after death before paying out. Many copies can be waiting at once; the
    /// first one to resume sets itemDropped, so the rest do nothing.
    /// </summary>
    IEnumerator DropItemDelay()
    {
        if (hp <= 0.0f)
        {
            yield return new WaitForSeconds(0.8f);
            if (!itemDropped)
            {
                // thieve is checked before boss, so an enemy with both flags uses the thieve
                // table.
                if (thieve)
                {
                    DropItemThieve();
                }
                else if (boss)
                {
                    DropItemBoss();
                }
                else
                {
                    DropItem();
                }
                itemDropped = true;
                // Both counters rise by one per enemy, stored as floats, whichever reward table
                // was used.
                float kill100Enemies = PlayerPrefs.GetFloat("Kill100Enemies");
                kill100Enemies += 1;
                PlayerPrefs.SetFloat("Kill100Enemies", kill100Enemies);
                float kill1000Enemies = PlayerPrefs.GetFloat("Kill1000Enemies");
                kill1000Enemies += 1;
                PlayerPrefs.SetFloat("Kill1000Enemies", kill1000Enemies);
            }
        }
    }

    void HealthbarManager()
    {
        // Fill is the fraction of the scaled maximum left; for example, 35 of 70 gives 0.5.
        currentHp = (float)hp / (float)startHp;
        barFill.GetComponent<Image>().fillAmount = currentHp;
    }

    void DropItem()
    {
        // Random.Range with integer bounds excludes the upper one, so the roll is 1 to 100: 1 to
        // 90 pays coins (90 percent) and 91 to 100 pays crystals (10 percent).
        dropItem = Random.Range(1, 101);
        if (dropItem <= 90)
        {
            float dropCoinDoubleBuff = PlayerPrefs.GetFloat("DoubleDropCoin");
            float dropCoinBuff = PlayerPrefs.GetFloat("DoubleDropCoinBuff");
            // Either DoubleDropCoin equal to 1 or DoubleDropCoinBuff above 0 doubles the default 1
            // coin to 2; both together make it 4; any other combination pays the plain amount.
            if (dropCoinDoubleBuff == 1.0f && dropCoinBuff <= 0.0f)
            {
                dropCoin = dropCoin * 2.0f;
                // Each payout shows the amount at the enemy and adds it to the saved total.
                var Text = Instantiate(SpawnCoinText, transform.position, Quaternion.identity);
                Text.GetComponent<SpawnText>().score = dropCoin;
                Text.GetComponent<SpawnText>().objectTemp = gameObject;
                float dropCoinLocal = PlayerPrefs.GetFloat("Coin");
                dropCoinLocal += dropCoin;
                PlayerPrefs.SetFloat("Coin", dropCoinLocal);
            }
            else if (dropCoinDoubleBuff == 0.0f && dropCoinBuff > 0.0f)
            {
                dropCoin = dropCoin * 2.0f;
                var Text = Instantiate(SpawnCoinText, transform.position, Quaternion.identity);
                Text.GetComponent<SpawnText>().score = dropCoin;
                Text.GetComponent<SpawnText>().objectTemp = gameObject;
                float dropCoinLocal = PlayerPrefs.GetFloat("Coin");
                dropCoinLocal += dropCoin;
                PlayerPrefs.SetFloat("Coin", dropCoinLocal);
            }
            else if (dropCoinDoubleBuff == 1.0f && dropCoinBuff > 0.0f)
            {
                dropCoin = (dropCoin * 2.0f) * 2.0f;
                var Text = Instantiate(SpawnCoinText, transform.position, Quaternion.identity);
                Text.GetComponent<SpawnText>().score = dropCoin;
                Text.GetComponent<SpawnText>().objectTemp = gameObject;
                float dropCoinLocal = PlayerPrefs.GetFloat("Coin");
                dropCoinLocal += dropCoin;
                PlayerPrefs.SetFloat("Coin", dropCoinLocal);
            }
            else
            {
                var Text = Instantiate(SpawnCoinText, transform.position, Quaternion.identity);
                Text.GetComponent<SpawnText>().score = dropCoin;
                Text.GetComponent<SpawnText>().objectTemp = gameObject;
                float dropCoinLocal = PlayerPrefs.GetFloat("Coin");
                dropCoinLocal += dropCoin;
                PlayerPrefs.SetFloat("Coin", dropCoinLocal);
            }
        }
        else if (dropItem > 90)
        {
            // Crystals double only when DoubleDropCrystal equals 1.
            float dropCrystalDoubleBuff = PlayerPrefs.GetFloat("DoubleDropCrystal");
            if (dropCrystalDoubleBuff == 1.0f)
            {
                dropCrystal = dropCrystal * 2.0f;
                var Text = Instantiate(SpawnCrystalText, transform.position, Quaternion.identity);
                Text.GetComponent<SpawnText>().score = dropCrystal;
                Text.GetComponent<SpawnText>().objectTemp = gameObject;
                float dropCrystalLocal = PlayerPrefs.GetFloat("Crystal");
                dropCrystalLocal += dropCrystal;
                PlayerPrefs.SetFloat("Crystal", dropCrystalLocal);
            }
            else
            {
                var Text = Instantiate(SpawnCrystalText, transform.position, Quaternion.identity);
                Text.GetComponent<SpawnText>().score = dropCrystal;
                Text.GetComponent<SpawnText>().objectTemp = gameObject;
                float dropCrystalLocal = PlayerPrefs.GetFloat("Crystal");
                dropCrystalLocal += dropCrystal;
                PlayerPrefs.SetFloat("Crystal", dropCrystalLocal);
            }
        }
    }

    void DropItemBoss()
    {
        // Bosses always pay coins, starting from 10 whatever the Inspector value, so the same
        // doubling rules give 10, 20 or 40.
        dropCoin = 10.0f;
        float dropCoinDoubleBuff = PlayerPrefs.GetFloat("DoubleDropCoin");
        float dropCoinBuff = PlayerPrefs.GetFloat("DoubleDropCoinBuff");
        if (dropCoinDoubleBuff == 1.0f && dropCoinBuff <= 0.0f)
        {
            dropCoin = dropCoin * 2.0f;
            var Text = Instantiate(SpawnCoinText, transform.position, Quaternion.identity);
            Text.GetComponent<SpawnText>().score = dropCoin;
            Text.GetComponent<SpawnText>().objectTemp = gameObject;
            float dropCoinLocal = PlayerPrefs.GetFloat("Coin");
            dropCoinLocal += dropCoin;
            PlayerPrefs.SetFloat("Coin", dropCoinLocal);
        }
        else if (dropCoinDoubleBuff == 0.0f && dropCoinBuff > 0.0f)
        {
            dropCoin = dropCoin * 2.0f;
            var Text = Instantiate(SpawnCoinText, transform.position, Quaternion.identity);
            Text.GetComponent<SpawnText>().score = dropCoin;
            Text.GetComponent<SpawnText>().objectTemp = gameObject;
            float dropCoinLocal = PlayerPrefs.GetFloat("Coin");
            dropCoinLocal += dropCoin;
            PlayerPrefs.SetFloat("Coin", dropCoinLocal);
        }
        else if (dropCoinDoubleBuff == 1.0f && dropCoinBuff > 0.0f)
        {
            dropCoin = (dropCoin * 2.0f) * 2.0f;
            var Text = Instantiate(SpawnCoinText, transform.position, Quaternion.identity);
            Text.GetComponent<SpawnText>().score = dropCoin;
            Text.GetComponent<SpawnText>().objectTemp = gameObject;
            float dropCoinLocal = PlayerPrefs.GetFloat("Coin");
            dropCoinLocal += dropCoin;
            PlayerPrefs.SetFloat("Coin", dropCoinLocal);
        }
        else
        {
            var Text = Instantiate(SpawnCoinText, transform.position, Quaternion.identity);
            Text.GetComponent<SpawnText>().score = dropCoin;
            Text.GetComponent<SpawnText>().objectTemp = gameObject;
            float dropCoinLocal = PlayerPrefs.GetFloat("Coin");
            dropCoinLocal += dropCoin;
            PlayerPrefs.SetFloat("Coin", dropCoinLocal);
        }
    }

    void DropItemThieve()
    {
        // Roll 1 to 100 against cumulative bands: 70 percent pays crystals, from 6 (16 percent)
        // down to 10 (12 percent), and 30 percent pays gems, from 1 (8 percent) down to 5 (4
        // percent). No doubling buffs apply here.
        dropItem = Random.Range(1, 101);
        if (dropItem <= 16)
        {
            dropCrystal = 6.0f;
            var Text = Instantiate(SpawnCrystalText, transform.position, Quaternion.identity);
            Text.GetComponent<SpawnText>().score = dropCrystal;
            Text.GetComponent<SpawnText>().objectTemp = gameObject;
            float dropCrystalLocal = PlayerPrefs.GetFloat("Crystal");
            dropCrystalLocal += dropCrystal;
            PlayerPrefs.SetFloat("Crystal", dropCrystalLocal);
        }
        else if (dropItem > 16 && dropItem <= 31)
        {
            dropCrystal = 7.0f;
            var Text = Instantiate(SpawnCrystalText, transform.position, Quaternion.identity);
            Text.GetComponent<SpawnText>().score = dropCrystal;
            Text.GetComponent<SpawnText>().objectTemp = gameObject;
            float dropCrystalLocal = PlayerPrefs.GetFloat("Crystal");
            dropCrystalLocal += dropCrystal;
            PlayerPrefs.SetFloat("Crystal", dropCrystalLocal);
        }
        else if (dropItem > 31 && dropItem <= 45)
        {
            dropCrystal = 8.0f;
            var Text = Instantiate(SpawnCrystalText, transform.position, Quaternion.identity);
            Text.GetComponent<SpawnText>().score = dropCrystal;
            Text.GetComponent<SpawnText>().objectTemp = gameObject;
            float dropCrystalLocal = PlayerPrefs.GetFloat("Crystal");
            dropCrystalLocal += dropCrystal;
            PlayerPrefs.SetFloat("Crystal", dropCrystalLocal);
        }
        else if (dropItem > 45 && dropItem <= 58)
        {
            dropCrystal = 9.0f;
            var Text = Instantiate(SpawnCrystalText, transform.position, Quaternion.identity);
            Text.GetComponent<SpawnText>().score = dropCrystal;
            Text.GetComponent<SpawnText>().objectTemp = gameObject;
            float dropCrystalLocal = PlayerPrefs.GetFloat("Crystal");
            dropCrystalLocal += dropCrystal;
            PlayerPrefs.SetFloat("Crystal", dropCrystalLocal);
        }
        else if (dropItem > 58 && dropItem <= 70)
        {
            dropCrystal = 10.0f;
            var Text = Instantiate(SpawnCrystalText, transform.position, Quaternion.identity);
            Text.GetComponent<SpawnText>().score = dropCrystal;
            Text.GetComponent<SpawnText>().objectTemp = gameObject;
            float dropCrystalLocal = PlayerPrefs.GetFloat("Crystal");
            dropCrystalLocal += dropCrystal;
            PlayerPrefs.SetFloat("Crystal", dropCrystalLocal);
        }
        else if (dropItem > 70 && dropItem <= 78)
        {
            // Rolls 71 to 78, 8 percent of the range, give one gem; each later band narrows by one
            // percent.
            dropGem = 1.0f;
            var Text = Instantiate(SpawnGemText, transform.position, Quaternion.identity);
            Text.GetComponent<SpawnText>().score = dropGem;
            Text.GetComponent<SpawnText>().objectTemp = gameObject;
            float dropGemLocal = PlayerPrefs.GetFloat("Gem");
            dropGemLocal += dropGem;
            PlayerPrefs.SetFloat("Gem", dropGemLocal);
        }
        else if (dropItem > 78 && dropItem <= 85)
        {
            dropGem = 2.0f;
            var Text = Instantiate(SpawnGemText, transform.position, Quaternion.identity);
            Text.GetComponent<SpawnText>().score = dropGem;
            Text.GetComponent<SpawnText>().objectTemp = gameObject;
            float dropGemLocal = PlayerPrefs.GetFloat("Gem");
            dropGemLocal += dropGem;
            PlayerPrefs.SetFloat("Gem", dropGemLocal);
        }
        else if (dropItem > 85 && dropItem <= 91)
        {
            dropGem = 3.0f;
            var Text = Instantiate(SpawnGemText, transform.position, Quaternion.identity);
            Text.GetComponent<SpawnText>().score = dropGem;
            Text.GetComponent<SpawnText>().objectTemp = gameObject;
            float dropGemLocal = PlayerPrefs.GetFloat("Gem");
            dropGemLocal += dropGem;
            PlayerPrefs.SetFloat("Gem", dropGemLocal);
        }
        else if (dropItem > 91 && dropItem <= 96)
        {
            dropGem = 4.0f;
            var Text = Instantiate(SpawnGemText, transform.position, Quaternion.identity);
            Text.GetComponent<SpawnText>().score = dropGem;
            Text.GetComponent<SpawnText>().objectTemp = gameObject;
            float dropGemLocal = PlayerPrefs.GetFloat("Gem");
            dropGemLocal += dropGem;
            PlayerPrefs.SetFloat("Gem", dropGemLocal);
        }
        else if (dropItem > 96)
        {
            dropGem = 5.0f;
            var Text = Instantiate(SpawnGemText, transform.position, Quaternion.identity);
            Text.GetComponent<SpawnText>().score = dropGem;
            Text.GetComponent<SpawnText>().objectTemp = gameObject;
            float dropGemLocal = PlayerPrefs.GetFloat("Gem");
            dropGemLocal += dropGem;
            PlayerPrefs.SetFloat("Gem", dropGemLocal);
        }
    }
}
