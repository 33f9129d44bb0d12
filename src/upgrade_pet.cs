/*
 * Unity components for a tower-defence style scene. OpenPanelSummon polls the saved Gem and
 * Crystal amounts to show a particle, and on click opens the summon panel and switches off every
 * enemy and active buff effect it finds by tag. The four PathFinder classes share one walking
 * routine: pick one of two start transforms, jitter the first waypoint, walk to it, then follow
 * the nextPath handed over by each "Pos" trigger, reading speed and hp from EnemyController every
 * frame. The boss variants add a timed skill: a beam fired at a random pet, or a buff flag set on
 * every enemy. PetBody copies its buff flags up to PetParameter each frame.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// Opens the summon panel on click and freezes the battle by disabling enemy scripts, colliders and
/// visuals plus every buff effect object; Update separately keeps ParticleTreeGem in step with
/// whether the player can afford a summon.
/// </summary>
public class OpenPanelSummon : MonoBehaviour
{
    private AudioSource buttonSound;
    public GameObject PanelSummon;
    /// <summary>
    /// Refilled by a tag search on every click and only used inside OnMouseDown.
    /// </summary>
    private GameObject[] Enemies;
    private int battleStart;
    private int tutorial;
    /// <summary>
    /// Mirrors the saved "Gem" value, reread every frame; a missing key reads as 0.
    /// </summary>
    public float gem;
    public float crystal;
    /// <summary>
    /// True when either currency reaches its threshold (gem at least 60 or crystal at least 10),
    /// recomputed every frame.
    /// </summary>
    public bool summonActive;
    public GameObject ParticleTreeGem;

    void Start()
    {
        buttonSound = GetComponent<AudioSource>();
    }

    void Update()
    {
        gem = PlayerPrefs.GetFloat("Gem");
        crystal = PlayerPrefs.GetFloat("Crystal");
        // Either currency alone is enough: gem 59 with crystal 10 gives true through the second
        // branch, while gem 59 with crystal 9.5 gives false.
        if (gem >= 60f)
        {
            summonActive = true;
        }
        else if (crystal >= 10f)
        {
            summonActive = true;
        }
        else
        {
            summonActive = false;
        }

        // The particle is shown exactly while summonActive is true, so it switches on or off the
        // frame after the saved amounts change.
        if (summonActive == true)
        {
            ParticleTreeGem.SetActive(true);
        }
        else
        {
            ParticleTreeGem.SetActive(false);
        }
    }
    /// <summary>
    /// Unity calls this when the object's collider is clicked; the collider is disabled below, so
    /// later clicks do nothing until something else enables it again, and this component never
    /// does.
    /// </summary>
    public void OnMouseDown()
    {
        // Stores 0 under "Battle" before anything else runs.
        PlayerPrefs.SetInt("Battle", 0);
        buttonSound.Play();
        tutorial = PlayerPrefs.GetInt("Tutorial");
        // Only tutorial step 9 advances (to 10); any other step is left unchanged.
        if (tutorial == 9)
        {
            PlayerPrefs.SetInt("Tutorial", 10);
        }
        PanelSummon.SetActive(true);
        GetComponent<Collider2D>().enabled = false;
        // EnemyController and Collider2D are disabled without a null check, so every "Enemy"
        // tagged object must carry both or a NullReferenceException stops the loop; the path and
        // boss scripts are optional and disabled only when present.
        Enemies = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < Enemies.Length; i++)
        {
            Enemies[i].GetComponent<EnemyController>().enabled = false;
            Enemies[i].GetComponent<Collider2D>().enabled = false;
            if (Enemies[i].GetComponent<PathFollow>() != null)
            {
                Enemies[i].GetComponent<PathFollow>().enabled = false;
            }

            if (Enemies[i].GetComponent<PathFinderEnemyCommon>() != null)
            {
                Enemies[i].GetComponent<PathFinderEnemyCommon>().enabled = false;
            }
            if (Enemies[i].GetComponent<PathFinderEnemyRockBreaker>() != null)
            {
                Enemies[i].GetComponent<PathFinderEnemyRockBreaker>().enabled = false;
            }
            if (Enemies[i].GetComponent<EnemyRockBreaker>() != null)
            {
                Enemies[i].GetComponent<EnemyRockBreaker>().enabled = false;
            }
            if (Enemies[i].GetComponent<PathFinderEnemyThieve>() != null)
            {
                Enemies[i].GetComponent<PathFinderEnemyThieve>().enabled = false;
            }
            if (Enemies[i].GetComponent<PathFinderEnemyBossBuffDefense>() != null)
            {
                Enemies[i].GetComponent<PathFinderEnemyBossBuffDefense>().enabled = false;
            }
            if (Enemies[i].GetComponent<PathFinderEnemyBossAttackFreeze>() != null)
            {
                Enemies[i].GetComponent<PathFinderEnemyBossAttackFreeze>().enabled = false;
            }
            if (Enemies[i].GetComponent<PathFinderEnemyBossBuffSpeed>() != null)
            {
                Enemies[i].GetComponent<PathFinderEnemyBossBuffSpeed>().enabled = false;
            }
            // Only direct children are scanned; a child tagged "SpineEnemy" or named "Canvas" is
            // deactivated, hiding the enemy's animation and its UI.
            for (int j = 0; j < Enemies[i].transform.childCount; j++)
            {
                if (Enemies[i].transform.GetChild(j).tag == "SpineEnemy")
                {
                    Enemies[i].transform.GetChild(j).gameObject.SetActive(false);
                }
                if (Enemies[i].transform.GetChild(j).name == "Canvas")
                {
                    Enemies[i].transform.GetChild(j).gameObject.SetActive(false);
                }
            }
        }
        // Each effect tag below expects certain components without a null check: here
        // SpriteRenderer and BuffDemage must exist, while the Animator is optional.
        GameObject[] BuffDemage = GameObject.FindGameObjectsWithTag("BuffDemage");
        for (int i = 0; i < BuffDemage.Length; i++)
        {
            BuffDemage[i].GetComponent<SpriteRenderer>().enabled = false;
            BuffDemage[i].GetComponent<BuffDemage>().enabled = false;
            if(BuffDemage[i].GetComponent<Animator>() != null)
            {
                BuffDemage[i].GetComponent<Animator>().enabled = false;
            }
        }
        // For freeze effects the Animator is required and BuffFreeze is optional, the reverse of
        // the group above.
        GameObject[] freeze = GameObject.FindGameObjectsWithTag("FreezeSkill");
        for (int i = 0; i < freeze.Length; i++)
        {
            freeze[i].GetComponent<SpriteRenderer>().enabled = false;
            freeze[i].GetComponent<Animator>().enabled = false;
            if(freeze[i].GetComponent<BuffFreeze>() != null)
            {
                freeze[i].GetComponent<BuffFreeze>().enabled = false;
            }
        }
        GameObject[] buffDefense = GameObject.FindGameObjectsWithTag("BuffReduceDefense");
        for (int i = 0; i < buffDefense.Length; i++)
        {
            buffDefense[i].GetComponent<SpriteRenderer>().enabled = false;
            buffDefense[i].GetComponent<Animator>().enabled = false;
            buffDefense[i].GetComponent<BuffReduceDefense>().enabled = false;
        }
        GameObject[] buffSpeed = GameObject.FindGameObjectsWithTag("BuffReduceSpeed");
        for (int i = 0; i < buffSpeed.Length; i++)
        {
            buffSpeed[i].GetComponent<SpriteRenderer>().enabled = false;
            buffSpeed[i].GetComponent<Animator>().enabled = false;
            buffSpeed[i].GetComponent<BuffReduceSpeed>().enabled = false;
        }
        // Damage areas also lose their Collider2D, so their triggers stop firing as well as their
        // visuals and script.
        GameObject[] buffDemageArea = GameObject.FindGameObjectsWithTag("DemageArea");
        for (int i = 0; i < buffDemageArea.Length; i++)
        {
            buffDemageArea[i].GetComponent<SpriteRenderer>().enabled = false;
            buffDemageArea[i].GetComponent<Animator>().enabled = false;
            buffDemageArea[i].GetComponent<BuffDemageArea>().enabled = false;
            buffDemageArea[i].GetComponent<Collider2D>().enabled = false;
        }
    }
}
/// <summary>
/// Opens the same kind of summon panel with a sound, but pauses nothing and reads or writes no
/// saved values.
/// </summary>
public class OpenPanelSummonFromGallery : MonoBehaviour
{
    private AudioSource buttonSound;
    public GameObject PanelSummon;

    void Start()
    {
        buttonSound = GetComponent<AudioSource>();
    }
 
    void Update()
    {

    }
    /// <summary>
    /// Needs Start to have run first, because buttonSound is only fetched there; an object without
    /// an AudioSource leaves it null and the Play call throws.
    /// </summary>
    public void OpenPanelSummon()
    {
       
        buttonSound.Play();
        PanelSummon.SetActive(true);
    }
}
/// <summary>
/// Boss enemy that walks the lane like the others and, once a "Pos" trigger has set startAttack,
/// waits attackDelay and then repeatedly stops, aims TurretAim at a random pet and fires a
/// BeamSkill rigidbody.
/// </summary>
public class PathFinderEnemyBossAttackFreeze : MonoBehaviour
{
    public Transform ShootingPos;
    public GameObject TurretAim;
    public float rotateSpeed;
    public GameObject target;
    private GameObject[] Pet;
    public Transform path;
    public Transform nextPath;
    public float speed;
    public float hp;
    public int currentPoint;
    public bool fighting;
    public bool stopMove;
    public Vector3 customPathPoin;
    private bool randomize;

    private Transform startPos1;
    private Transform startPos2;
    private int startPosRandom;

    public Spine.Unity.SkeletonAnimation SpineCharacter;
    public bool walk;
    public bool dead;
    public bool skill;
    public bool idle;
    /// <summary>
    /// Copied into attackDelay in Start; the copy only counts down after startAttack is set by the
    /// first "Pos" trigger.
    /// </summary>
    public float startAttackDelay;
    public float attackDelay;
    public bool startAttack;
    public float skillStartCount;
    /// <summary>
    /// Set to 0 in Start, so the first skill fires as soon as attackDelay runs out; after each
    /// skill it is reset to skillStartCount.
    /// </summary>
    public float skillCount;
    public bool attackSkill;
    public float timerSkillBuff;
    public Rigidbody2D BeamSkill;
    public GameObject SkillEffect;
    public float deadDelay;

    public bool faceright = true;
    /// <summary>
    /// Half-width of the random offset applied to the first waypoint, so each boss aims at a
    /// slightly different point up to 0.2 units away on each axis.
    /// </summary>
    private float posPoint = .2f;

    void Start()
    {        
        attackDelay = startAttackDelay;
        skillCount = 0f;
        startPos1 = GameObject.Find("StartPos1").transform;
        startPos2 = GameObject.Find("StartPos2").transform;
        // The integer overload excludes its upper bound, so the result is 1 or 2 and one of the
        // two branches always assigns path.
        startPosRandom = UnityEngine.Random.Range(1, 3);
        if (startPosRandom == 1)
        {
            path = startPos1;
        } else if (startPosRandom == 2)
        {
            path = startPos2;
        }
        // Starts at the exact start position; the first frame with nonzero speed replaces it with
        // a jittered point.
        customPathPoin = path.position;
    }

    void Update()
    {
        // Animation priority is walk, then idle, then dead, then skill; only the first true flag
        // takes effect, so states that play Dead or Ice must clear walk first.
        if (walk)
        {
            SpineCharacter.loop = true;
            SpineCharacter.AnimationName = "Walk";
        }
        else if(idle)
        {
            SpineCharacter.loop = true;
            SpineCharacter.AnimationName = "Idle";
        }
        else if(dead)
        {
            SpineCharacter.loop = false;
            SpineCharacter.AnimationName = "Dead";
        }
        else if(skill)
        {
            SpineCharacter.loop = false;
            SpineCharacter.AnimationName = "Ice";
        }

        if(target != null)
        {
            // Atan2 of the aim-minus-target offset, turned into degrees and shifted by 180, gives
            // the direction from the aim toward the target. Example: target straight to the right
            // makes dy 0 and dx negative, atan2 is pi, 180 + 180 = 360, which is the same as 0
            // degrees.
            float AngleRad = Mathf.Atan2(TurretAim.transform.position.y - target.transform.position.y, TurretAim.transform.position.x - target.transform.position.x);
            float angle = (180 / Mathf.PI) * AngleRad + 180;

            // MoveTowardsAngle turns by at most rotateSpeed degrees per second along the shorter
            // way round, so the turret sweeps toward the target during the skill wind-up.
            float rotateZ = Mathf.MoveTowardsAngle(TurretAim.transform.localEulerAngles.z, angle, Time.deltaTime * rotateSpeed);
            TurretAim.transform.eulerAngles = new Vector3(0f, 0f, rotateZ);
        }

        // stopMove forces speed to 0, which skips the movement block below; otherwise speed is
        // taken from EnemyController each frame and walk is forced back on.
        if (stopMove)
        {
            speed = 0;
        }
        else
        {
            walk = true;
            speed = GetComponent<EnemyController>().speed;
        }

        // attackDelay is clamped to exactly 0 because the skill check below compares it with 0
        // using equality.
        if (attackDelay > 0 && startAttack)
        {
            attackDelay -= 1 * Time.deltaTime;
            if (attackDelay <= 0)
            {
                attackDelay = 0;
            }
        }

        // The countdown runs only while no skill is in progress and the initial delay is over;
        // when it reaches zero, attackSkill blocks re-entry until the coroutine has fired the
        // beam.
        if (skillCount > 0 && attackSkill == false && attackDelay == 0)
        {
            skillCount -= 1 * Time.deltaTime;
        }
        else if(skillCount <= 0 && attackSkill == false && attackDelay == 0)
        {
            attackSkill = true;
            RandomTarget();
            StartCoroutine(SkillDelay());
        }

        // After hp reaches 0 the boss stops and plays Dead, and deadDelay counts down each frame
        // until the object is destroyed.
        hp = GetComponent<EnemyController>().hp;
        if (hp <= 0)
        {
            dead = true;
            walk = false;
            stopMove = true;
            deadDelay -= 1 * Time.deltaTime;
            if(deadDelay <= 0)
            {
                Destroy(this.gameObject);
            }
        }

        if(speed != 0)
        {
            // Runs once, on the first moving frame, turning the exact start point into a jittered
            // one.
            if (!randomize)
            {
                RandomizePath();
                randomize = true;
            }

            NeedFlip(customPathPoin);

            // MoveTowards never overshoots the target, which lets the position land exactly on the
            // waypoint for the arrival check below.
            transform.position = Vector2.MoveTowards(transform.position, customPathPoin, Time.deltaTime * speed);
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            Vector2 getPos = new Vector2(transform.position.x, transform.position.y);
            Vector2 endPos = new Vector2(customPathPoin.x, customPathPoin.y);

            // Unity's Vector2 equality uses a small tolerance; on arrival the next target is
            // nextPath's exact position with no jitter, and with no nextPath yet the enemy simply
            // stays put.
            if (getPos == endPos)
            {
                if (nextPath != null)
                {
                    customPathPoin = nextPath.position;
                }
            }
        }
    }
    /// <summary>
    /// Random.Range on floats includes both ends: with path at (3, 1) the point falls between 2.8
    /// and 3.2 in x and between 0.8 and 1.2 in y, with z kept.
    /// </summary>
    void RandomizePath()
    {
        customPathPoin = new Vector3(path.position.x + UnityEngine.Random.Range(-posPoint, posPoint), path.position.y + UnityEngine.Random.Range(-posPoint, posPoint), path.position.z);
    }
    /// <summary>
    /// Keeps the sprite facing the target's x; equal x counts as facing right, and Flip is called
    /// only when the facing must change.
    /// </summary>
    public void NeedFlip(Vector3 customPos)
    {
        if (customPos.x >= transform.position.x && !faceright)
        {
            Flip();
        }
        if (customPos.x < transform.position.x && faceright)
        {
            Flip();
        }
    }
    /// <summary>
    /// Mirrors only the Spine child by negating its local x scale; the root transform keeps its
    /// scale.
    /// </summary>
    void Flip()
    {
        faceright = !faceright;
        Vector3 Scaler = SpineCharacter.transform.localScale;
        Scaler.x *= -1;
        SpineCharacter.transform.localScale = Scaler;
    }
    /// <summary>
    /// A "Pos" marker must carry a PathPosition with at least one CrossingPath entry: when RockOpen
    /// is set the last entry is taken, otherwise the first.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Pos")
        {
            if (other.GetComponent<PathPosition>().RockOpen == true)
            {
                nextPath = other.GetComponent<PathPosition>().CrossingPath[other.GetComponent<PathPosition>().CrossingPath.Length - 1];
            }
            else
            {
                nextPath = other.GetComponent<PathPosition>().CrossingPath[0];
            }
            // Each "Pos" contact sets startAttack, which starts the attackDelay countdown in
            // Update.
            startAttack = true;
        }
    }
    /// <summary>
    /// Each pass overwrites target with a uniformly random Pet, so the result is one random pet;
    /// with no Pet-tagged objects the loop never runs and target keeps its current value.
    /// </summary>
    void RandomTarget()
    {
        GameObject[] listPet = GameObject.FindGameObjectsWithTag("Pet");
        for (int i = 0; i < listPet.Length; i++)
        {
            int random = UnityEngine.Random.Range(0, listPet.Length);
            target = listPet[random].gameObject;
        }
    }

    /// <summary>
    /// The wind-up takes 0.7 seconds while the turret turns, then the beam fires, and after a
    /// further 0.5 seconds the boss walks again; movement is stopped for the whole 1.2 seconds.
    /// </summary>
    IEnumerator SkillDelay()
    {
        skill = true;
        walk = false;
        stopMove = true;
        SkillEffect.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        Debug.Log("Beam Freeze");
        if (attackSkill && skillCount <= 0)
        {
            // The beam is spawned at ShootingPos, pushed along its right axis with force 200,
            // given timerSkillBuff as its EnemyAttack timer, and destroyed after 3 seconds.
            Rigidbody2D bulletInstance = Instantiate(BeamSkill, ShootingPos.position, ShootingPos.rotation) as Rigidbody2D;
            bulletInstance.GetComponent<EnemyAttack>().timer = timerSkillBuff;
            bulletInstance.AddForce(ShootingPos.right * 200);
            Destroy(bulletInstance.gameObject, 3f);
            attackSkill = false;
        }
        // The countdown restarts here whether or not the beam fired, and clearing target stops the
        // turret tracking until the next RandomTarget.
        skillCount = skillStartCount;
        target = null;
        yield return new WaitForSeconds(0.5f);
        SkillEffect.SetActive(false);
        stopMove = false;
        walk = true;
        skill = false;
    }
}
/// <summary>
/// Boss enemy that walks the lane and, after its first "Pos" trigger, counts down skillStartCount
/// seconds, then sets the defense buff flag on every enemy and pauses for one second.
/// </summary>
public class PathFinderEnemyBossBuffDefense : MonoBehaviour
{
    public Transform path;
    public Transform nextPath;
    public float speed;
    public float hp;
    public int currentPoint;
    public bool fighting;
    public bool stopMove;
    public Vector3 customPathPoin;
    private bool randomize;

    private Transform startPos1;
    private Transform startPos2;
    private int startPosRandom;

    public Spine.Unity.SkeletonAnimation SpineCharacter;
    public bool walk;
    public bool dead;
    public bool skill;
    public bool skillActive;
    /// <summary>
    /// Defaults to 9.5 seconds; Start copies it into skillCount, and the arming check in
    /// OnTriggerEnter2D relies on the two being equal.
    /// </summary>
    public float skillStartCount = 9.5f;
    public float skillCount;
    public GameObject SkillEffect;
    public float deadDelay;

    public bool faceright = true;
    private float posPoint = .2f;

    void Start()
    {       
        skillCount = skillStartCount;
        startPos1 = GameObject.Find("StartPos1").transform;
        startPos2 = GameObject.Find("StartPos2").transform;
        startPosRandom = UnityEngine.Random.Range(1, 3);
        if (startPosRandom == 1)
        {
            path = startPos1;
        }
        else if (startPosRandom == 2)
        {
            path = startPos2;
        }
        customPathPoin = path.position;
    }

    void Update()
    {
        // No idle state here; walk outranks dead, which outranks skill.
        if (walk)
        {
            SpineCharacter.loop = true;
            SpineCharacter.AnimationName = "Walk";
        }
        else if(dead)
        {
            SpineCharacter.loop = false;
            SpineCharacter.AnimationName = "Dead";
        }
        else if(skill)
        {
            SpineCharacter.loop = false;
            SpineCharacter.AnimationName = "Buff";
        }

        if (stopMove)
        {
            speed = 0;
        }
        else
        {
            walk = true;
            speed = GetComponent<EnemyController>().speed;
        }

        // When the countdown ends it is pinned at 0 and disarmed, so with a positive
        // skillStartCount the buff is cast at most once per boss.
        if(skillActive)
        {
            skillCount -= 1 * Time.deltaTime; 
            if (skillCount <= 0)
            {
                skillCount = 0;
                skillActive = false;
                StartCoroutine(SkillDelay());
                // Only enemies present at that moment get the flag, this boss included; each one
                // needs an EnemyController or the loop throws.
                GameObject[] listEnemy = GameObject.FindGameObjectsWithTag("Enemy");
                for(int i = 0; i < listEnemy.Length; i++)
                {
                    listEnemy[i].GetComponent<EnemyController>().skillBossBuffIncreaseDefense = true;
                }
                // The effect stays active afterwards; this component never turns it off.
                SkillEffect.SetActive(true);
            }
        }

        hp = GetComponent<EnemyController>().hp;
        if (hp <= 0)
        {
            dead = true;
            walk = false;
            stopMove = true;
            deadDelay -= 1 * Time.deltaTime;
            if (deadDelay <= 0)
            {
                Destroy(this.gameObject);
            }
        }

        if (speed != 0)
        {
            if (!randomize)
            {
                RandomizePath();
                randomize = true;
            }

            NeedFlip(customPathPoin);

            transform.position = Vector2.MoveTowards(transform.position, customPathPoin, Time.deltaTime * speed);
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            Vector2 getPos = new Vector2(transform.position.x, transform.position.y);
            Vector2 endPos = new Vector2(customPathPoin.x, customPathPoin.y);

            if (getPos == endPos)
            {
                if (nextPath != null)
                {
                    customPathPoin = nextPath.position;
                }
            }
        }
    }
    void RandomizePath()
    {
        customPathPoin = new Vector3(path.position.x + UnityEngine.Random.Range(-posPoint, posPoint), path.position.y + UnityEngine.Random.Range(-posPoint, posPoint), path.position.z);
    }
    public void NeedFlip(Vector3 customPos)
    {
        if (customPos.x >= transform.position.x && !faceright)
        {
            Flip();
        }
        if (customPos.x < transform.position.x && faceright)
        {
            Flip();
        }
    }
    void Flip()
    {
        faceright = !faceright;
        Vector3 Scaler = SpineCharacter.transform.localScale;
        Scaler.x *= -1;
        SpineCharacter.transform.localScale = Scaler;
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Pos")
        {
            if (other.GetComponent<PathPosition>().RockOpen == true)
            {
                nextPath = other.GetComponent<PathPosition>().CrossingPath[other.GetComponent<PathPosition>().CrossingPath.Length - 1];
            }
            else
            {
                nextPath = other.GetComponent<PathPosition>().CrossingPath[0];
            }
            // Arms the skill only while skillCount still equals its start value, so later "Pos"
            // contacts after the cast do nothing.
            if (skillActive == false && skillCount == skillStartCount)
            {
                skillActive = true;
            }
        }
    }
    /// <summary>
    /// Holds the boss in place playing "Buff" for one second, then restores walking.
    /// </summary>
    IEnumerator SkillDelay()
    {
        skill = true;
        walk = false;
        stopMove = true;
        yield return new WaitForSeconds(1f);
        stopMove = false;
        walk = true;
        skill = false;
    }
}
/// <summary>
/// Same walking and one-time countdown as the defense boss, but it sets the speed buff flag on
/// every enemy and plays "Idle" during the pause; skillStartCount has no default here and is only
/// set in the Inspector.
/// </summary>
public class PathFinderEnemyBossBuffSpeed : MonoBehaviour
{
    public Transform path;
    public Transform nextPath;
    public float speed;
    public float hp;
    public int currentPoint;
    public bool fighting;
    public bool stopMove;
    public Vector3 customPathPoin;
    private bool randomize;

    private Transform startPos1;
    private Transform startPos2;
    private int startPosRandom;

    public Spine.Unity.SkeletonAnimation SpineCharacter;
    public bool walk;
    public bool dead;
    public bool skill;
    public bool skillActive;
    public float skillStartCount;
    public float skillCount;
    public GameObject SkillEffect;
    public float deadDelay;

    public bool faceright = true;
    private float posPoint = .2f;

    void Start()
    {
        // With skillStartCount left at 0, skillCount starts at 0 and the arming check still
        // matches it, so the buff fires on the first frame after a "Pos" contact.
        skillCount = skillStartCount;
        startPos1 = GameObject.Find("StartPos1").transform;
        startPos2 = GameObject.Find("StartPos2").transform;
        startPosRandom = UnityEngine.Random.Range(1, 3);
        if (startPosRandom == 1)
        {
            path = startPos1;
        }
        else if (startPosRandom == 2)
        {
            path = startPos2;
        }
        customPathPoin = path.position;
    }

    void Update()
    {
        if (walk)
        {
            SpineCharacter.loop = true;
            SpineCharacter.AnimationName = "Walk";
        }
        else if(dead)
        {
            SpineCharacter.loop = false;
            SpineCharacter.AnimationName = "Dead";
        }
        else if(skill)
        {
            SpineCharacter.loop = false;
            SpineCharacter.AnimationName = "Idle";
        }

        if (stopMove)
        {
            speed = 0;
        }
        else
        {
            walk = true;
            speed = GetComponent<EnemyController>().speed;
        }

        if (skillActive)
        {
            skillCount -= 1 * Time.deltaTime;
            if (skillCount <= 0)
            {
                skillCount = 0;
                skillActive = false;
                StartCoroutine(SkillDelay());
                GameObject[] listEnemy = GameObject.FindGameObjectsWithTag("Enemy");
                for (int i = 0; i < listEnemy.Length; i++)
                {
                    listEnemy[i].GetComponent<EnemyController>().skillBossBuffIncreaseSpeed = true;
                }
                SkillEffect.SetActive(true);
            }
        }

        hp = GetComponent<EnemyController>().hp;
        if (hp <= 0)
        {
            dead = true;
            walk = false;
            stopMove = true;
            deadDelay -= 1 * Time.deltaTime;
            if (deadDelay <= 0)
            {
                Destroy(this.gameObject);
            }
        }

        if (speed != 0)
        {
            if (!randomize)
            {
                RandomizePath();
                randomize = true;
            }

            NeedFlip(customPathPoin);

            transform.position = Vector2.MoveTowards(transform.position, customPathPoin, Time.deltaTime * speed);
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            Vector2 getPos = new Vector2(transform.position.x, transform.position.y);
            Vector2 endPos = new Vector2(customPathPoin.x, customPathPoin.y);

            if (getPos == endPos)
            {
                if (nextPath != null)
                {
                    customPathPoin = nextPath.position;
                }
            }
        }
    }
    void RandomizePath()
    {
        customPathPoin = new Vector3(path.position.x + UnityEngine.Random.Range(-posPoint, posPoint), path.position.y + UnityEngine.Random.Range(-posPoint, posPoint), path.position.z);
    }
    public void NeedFlip(Vector3 customPos)
    {
        if (customPos.x >= transform.position.x && !faceright)
        {
            Flip();
        }
        if (customPos.x < transform.position.x && faceright)
        {
            Flip();
        }
    }
    void Flip()
    {
        faceright = !faceright;
        Vector3 Scaler = SpineCharacter.transform.localScale;
        Scaler.x *= -1;
        SpineCharacter.transform.localScale = Scaler;
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Pos")
        {
            if (other.GetComponent<PathPosition>().RockOpen == true)
            {
                nextPath = other.GetComponent<PathPosition>().CrossingPath[other.GetComponent<PathPosition>().CrossingPath.Length - 1];
            }
            else
            {
                nextPath = other.GetComponent<PathPosition>().CrossingPath[0];
            }
            if (skillActive == false && skillCount == skillStartCount)
            {
                skillActive = true;
            }
        }
    }
    IEnumerator SkillDelay()
    {
        skill = true;
        walk = false;
        stopMove = true;
        yield return new WaitForSeconds(1f);
        stopMove = false;
        walk = true;
        skill = false;
    }
}
/// <summary>
/// Lane walker with no skill; it differs from the bosses only in that some "Pos" markers divert it
/// to a dedicated exit.
/// </summary>
public class PathFinderEnemyThieve : MonoBehaviour
{
    public Transform path;
    public Transform nextPath;
    public float speed;
    public float hp;
    public int currentPoint;
    public bool fighting;
    public bool stopMove;
    public Vector3 customPathPoin;
    private bool randomize;

    private Transform startPos1;
    private Transform startPos2;
    private int startPosRandom;

    public Spine.Unity.SkeletonAnimation SpineCharacter;
    public bool walk;
    public bool dead;
    public float deadDelay;

    public bool faceright = true;
    private float posPoint = .2f;

    void Start()
    {
        startPos1 = GameObject.Find("StartPos1").transform;
        startPos2 = GameObject.Find("StartPos2").transform;
        startPosRandom = UnityEngine.Random.Range(1, 3);
        if (startPosRandom == 1)
        {
            path = startPos1;
        }
        else if (startPosRandom == 2)
        {
            path = startPos2;
        }
        customPathPoin = path.position;
    }

    void Update()
    {
        if (walk)
        {
            SpineCharacter.loop = true;
            SpineCharacter.AnimationName = "Walk";
        }
        else if(dead)
        {
            SpineCharacter.loop = false;
            SpineCharacter.AnimationName = "Dead";
        }

        if (stopMove)
        {
            speed = 0;
        }
        else
        {
            walk = true;
            speed = GetComponent<EnemyController>().speed;
        }

        hp = GetComponent<EnemyController>().hp;
        if (hp <= 0)
        {
            dead = true;
            walk = false;
            stopMove = true;
            deadDelay -= 1 * Time.deltaTime;
            if (deadDelay <= 0)
            {
                Destroy(this.gameObject);
            }
        }

        if (speed != 0)
        {
            if (!randomize)
            {
                RandomizePath();
                randomize = true;
            }

            NeedFlip(customPathPoin);

            transform.position = Vector2.MoveTowards(transform.position, customPathPoin, Time.deltaTime * speed);
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            Vector2 getPos = new Vector2(transform.position.x, transform.position.y);
            Vector2 endPos = new Vector2(customPathPoin.x, customPathPoin.y);

            if (getPos == endPos)
            {
                if (nextPath != null)
                {
                    customPathPoin = nextPath.position;
                }
            }
        }
    }
    void RandomizePath()
    {
        customPathPoin = new Vector3(path.position.x + UnityEngine.Random.Range(-posPoint, posPoint), path.position.y + UnityEngine.Random.Range(-posPoint, posPoint), path.position.z);
    }
    public void NeedFlip(Vector3 customPos)
    {
        if (customPos.x >= transform.position.x && !faceright)
        {
            Flip();
        }
        if (customPos.x < transform.position.x && faceright)
        {
            Flip();
        }
    }
    void Flip()
    {
        faceright = !faceright;
        Vector3 Scaler = SpineCharacter.transform.localScale;
        Scaler.x *= -1;
        SpineCharacter.transform.localScale = Scaler;
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Pos")
        {
            // pathEndForThieve takes priority over RockOpen; the exit is looked up by the name
            // "EndPosForThieve" on each such contact, so that object must exist in the scene.
            if (other.GetComponent<PathPosition>().pathEndForThieve == true)
            {
                nextPath = GameObject.Find("EndPosForThieve").transform;
            }
            else if (other.GetComponent<PathPosition>().RockOpen == true)
            {
                nextPath = other.GetComponent<PathPosition>().CrossingPath[other.GetComponent<PathPosition>().CrossingPath.Length - 1];
            }
            else
            {
                nextPath = other.GetComponent<PathPosition>().CrossingPath[0];
            }
        }
    }
}
/// <summary>
/// Every frame pushes its five buff fields up to the nearest PetParameter found by
/// GetComponentInParent, which also searches this object; values set here overwrite whatever
/// PetParameter held, and a missing PetParameter throws.
/// </summary>
public class PetBody : MonoBehaviour
{
    public bool attackFreeze;

    public float percentageBuffAttackSpeed;
    public bool buffAttackSpeedUp;

    public bool buffBoostAttack;
    public float percentageBuffBoostAttack;
    void Update()
    {
        gameObject.GetComponentInParent<PetParameter>().attackFreeze = attackFreeze;

        gameObject.GetComponentInParent<PetParameter>().percentageBuffAttackSpeed = percentageBuffAttackSpeed;
        gameObject.GetComponentInParent<PetParameter>().buffAttackSpeedUp = buffAttackSpeedUp;

        gameObject.GetComponentInParent<PetParameter>().percentageBuffBoostAttack = percentageBuffBoostAttack;
        gameObject.GetComponentInParent<PetParameter>().buffBoostAttack = buffBoostAttack;
    }
}
