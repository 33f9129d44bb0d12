/*
 * Runs a turret pet that restores its grade, level-up price, level and attack power from
 * PlayerPrefs, tracks enemies inside a trigger circle sized to its shooting range, and fires beams
 * at the living enemy with the lowest hp. Update does the per-frame work: it pushes stats to the
 * status board, picks a Spine animation from the flag fields, turns the aim object, counts down
 * the basic and skill timers, and retargets when the target is lost. The attack coroutines raise
 * an animation flag, wait, spawn a beam, and then clear the flag. The button handlers spend the
 * shared "Coin" pref on level-ups, select this pet for the status board, or remove it. Start must
 * run before Update because it creates the enemy list and caches the animation component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PetTurretController : MonoBehaviour
{
	public string namePet;
	public int classPet;
	public int level = 1;
	public float gradePet;
	public string keyPetGrade;
	public string skillPet;
	public Text levelText;

	public float shootingRange;
	public float fireRate;
	public float rotateSpeed;
	public GameObject TurretAim;

	/// <summary>
	/// Filled by the trigger callbacks and read by the targeting loops; it is created in Start, so
	/// it is null before Start runs.
	/// </summary>
	List<GameObject> enemiesInRadius;
	GameObject target;
	/// <summary>
	/// Holds the running minimum hp during target selection, despite its name.
	/// </summary>
	float hpEnemyMax;

	public float startAtkPower;
	public float AtkPower;
	public float lvUpAtkPower;
	public string keyPetPowerUp;

	public float attackSpeed;
	public float attackDelay;
	public float attackSkillSpeed;
	public float attackSkillDelay;
	public bool attack;
	public Rigidbody2D Beam;
	public Transform ShootingPos;
	public Rigidbody2D BeamSkill;

	public GameObject CharacterSpine;
	Spine.Unity.SkeletonAnimation myAnim;
	public bool attackBackKanan;
	public bool attackBackKiri;
	public bool attackKanan;
	public bool attackKiri;
	public bool idleBackKanan;
	public bool idleBackKiri;
	public bool idleKanan;
	public bool idleKiri;
	/// <summary>
	/// Tracks whether CharacterSpine is currently mirrored; Flip toggles it, and
	/// PositionTurretToTarget compares it with the target's side.
	/// </summary>
	public bool faceright;

	public string keyPetLevel;
	public int priceLevelUp;
	public int startPriceLevelUp;
	public Text priceLevelUpText;
	public string keyPriceLevelUp;

	/// <summary>
	/// Keeps its last value when the "Coin" key is absent, and starts at 0.
	/// </summary>
	float coin;

	public bool petTouched;

	void Start()
	{
		// Each of the four prefs follows the same rule: load the value if the key exists,
		// otherwise seed the default and save it, so later reads such as the one in ButtonLevelUp
		// find the key.
		if (PlayerPrefs.HasKey(keyPetGrade))
		{
			gradePet = PlayerPrefs.GetFloat(keyPetGrade);
		}
		else
		{
			gradePet = 1;
			PlayerPrefs.SetFloat(keyPetGrade, gradePet);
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

		if (PlayerPrefs.HasKey(keyPetPowerUp))
		{
			AtkPower = PlayerPrefs.GetFloat(keyPetPowerUp);
		}
		else
		{
			AtkPower = startAtkPower;
			PlayerPrefs.SetFloat(keyPetPowerUp, AtkPower);
		}

		myAnim = GetComponentInChildren<Spine.Unity.SkeletonAnimation>();
		enemiesInRadius = new List<GameObject>();

		CircleCollider2D circle = GetComponent<CircleCollider2D>();
		// Makes the trigger circle match shootingRange, so the enter and exit callbacks mark the
		// attack range.
		circle.radius = shootingRange;

		// Starting both timers at their full interval means the first shot waits one whole period
		// after the pet starts.
		attackDelay = attackSpeed;
		attackSkillDelay = attackSkillSpeed;
		levelText.text = "Lv" + level;
	}

	void Update()
	{
		StatusOnBoard();
		priceLevelUpText.text = priceLevelUp.ToString("F0");

		// Attack flags are checked before idle flags, so an attack animation overrides the idle
		// pose while a coroutine holds its flag. With no flag set, the chain falls back to "Idle
		// kiri".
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
			// The aim-minus-target vector plus 180 degrees gives the heading from the aim object
			// toward the target. For example, a target straight to the right gives atan2 = 180
			// degrees, plus 180 = 360, which is the same as 0. MoveTowardsAngle limits the turn to
			// rotateSpeed degrees per second.
			var dir = TurretAim.transform.position - target.transform.position;
			var angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg + 180;
			var angle2 = Mathf.MoveTowardsAngle(TurretAim.transform.localEulerAngles.z, angle, Time.deltaTime * rotateSpeed);
			TurretAim.transform.eulerAngles = new Vector3(0, 0, angle2);
			PositionTurretToTarget();
		}

		if (attack)
		{
			// Both timers run only while an enemy is in range, and the basic shot takes priority.
			// Example with attackSpeed 1 and attackSkillSpeed 5: basic shots fire at 1, 2, 3, 4
			// and 5 s. At 5 s the skill timer is also due but is blocked, so the skill fires on
			// the next frame and resets the basic timer as well.
			attackDelay -= 1 * Time.deltaTime;
			attackSkillDelay -= 1 * Time.deltaTime;
			if (attackDelay <= 0 && target != null)
			{
				StartCoroutine(PetAttackDelay());
				attackDelay = attackSpeed;
			}
			else if (attackSkillDelay <= 0 && target != null)
			{
				StartCoroutine(PetAttackSkillDelay());
				attackSkillDelay = attackSkillSpeed;
				attackDelay = attackSpeed;
			}
		}

		// Retargets whenever the target was cleared. Each valid outer index seeds the running
		// minimum with its own hp, and the inner pass then walks down to the global minimum.
		// Because the comparison uses <=, ties go to the later index: hp [30, 10, 10] selects
		// index 2.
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
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Enemy")
		{  
			// Only the first enemy in an empty list becomes the target immediately and switches
			// attacking on. Later arrivals are just queued until a retarget happens.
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
			// Any exit forces a full reselection among the remaining enemies, even if the one
			// leaving was not the target. An empty list stops attacking.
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
	/// The four cases cover a target below or above the pet on the side it is facing. A mirrored
	/// sprite reuses the kiri animations for both sides. If the target shares the pet's x or y, or
	/// the facing does not match, no case applies: nothing fires, but Update has already reset the
	/// timer. The 0.4 s wait lets the animation reach its release point before the beam spawns.
	/// </summary>
	IEnumerator PetAttackDelay()
	{
		if (target.transform.position.x < transform.position.x)
		{
			if (target.transform.position.y < transform.position.y && !faceright)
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
			if (target.transform.position.y < transform.position.y && faceright)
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
			if (target.transform.position.y > transform.position.y && !faceright)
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
			if (target.transform.position.y > transform.position.y && faceright)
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
	/// Follows the same quadrant logic and timing as PetAttackDelay, but fires PetAttackSkill
	/// instead.
	/// </summary>
	IEnumerator PetAttackSkillDelay()
	{
		if (target.transform.position.x < transform.position.x)
		{
			if (target.transform.position.y < transform.position.y && !faceright)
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
			if (target.transform.position.y < transform.position.y && faceright)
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
			if (target.transform.position.y > transform.position.y && !faceright)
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
			if (target.transform.position.y > transform.position.y && faceright)
			{
				attackBackKiri = true;
				yield return new WaitForSeconds(0.4f);
				PetAttackSkill();
				yield return new WaitForSeconds(0.1f);
				attackBackKiri = false;
			}
		}
	}

	void PetAttack()
	{
		// The beam's damage is taken from AtkPower at the moment of spawning. It is pushed along
		// the muzzle's right axis and destroyed after 0.2 s, so its reach depends on that force
		// and lifetime.
		Rigidbody2D Shooting = Instantiate(Beam, ShootingPos.position, ShootingPos.rotation) as Rigidbody2D;
		Shooting.GetComponent<BeamManager>().atkBeam = AtkPower;
		Shooting.AddForce(ShootingPos.right * 300);
		Destroy(Shooting.gameObject, 0.2f);
		return;
	}

	void PetAttackSkill()
	{
		Rigidbody2D Shooting = Instantiate(BeamSkill, ShootingPos.position, ShootingPos.rotation) as Rigidbody2D;
		// The skill beam deals double the current attack power. Otherwise it is launched exactly
		// like the basic beam.
		Shooting.GetComponent<BeamManager>().atkBeam = AtkPower * 2;
		Shooting.AddForce(ShootingPos.right * 300);
		Destroy(Shooting.gameObject, 0.2f);
		return;
	}

	void PositionTurretToTarget()
	{
		// Targets below the pet set idleKiri, and targets above set idleBackKiri. When the
		// target's side differs from faceright, Flip mirrors the sprite. For example, a target to
		// the lower left while faceright is true flips the sprite and leaves faceright false. The
		// explicit assignment after Flip matches what Flip already set.
		if (target.transform.position.x < transform.position.x)
		{
			if (target.transform.position.y < transform.position.y && faceright)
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
			if (target.transform.position.y < transform.position.y && !faceright)
			{
				idleKiri = true;
				idleBackKiri = false;
				return;
			}
		}
		if (target.transform.position.x > transform.position.x)
		{
			if (target.transform.position.y < transform.position.y && !faceright)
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
			if (target.transform.position.y < transform.position.y && faceright)
			{
				idleKiri = true;
				idleBackKiri = false;
				return;
			}
		}
		if (target.transform.position.x < transform.position.x)
		{
			if (target.transform.position.y > transform.position.y && !faceright)
			{
				idleBackKiri = true;
				idleKiri = false;
				return;
			}
		}
		if (target.transform.position.x < transform.position.x)
		{
			if (target.transform.position.y > transform.position.y && faceright)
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
			if (target.transform.position.y > transform.position.y && faceright)
			{
				idleBackKiri = true;
				idleKiri = false;
				return;
			}
		}
		if (target.transform.position.x > transform.position.x)
		{
			if (target.transform.position.y > transform.position.y && !faceright)
			{
				idleBackKiri = true;
				Flip();
				faceright = true;
				idleKiri = false;
				return;
			}
		}
	}

	void Flip()
	{
		// Mirrors only CharacterSpine by negating its x scale, leaving TurretAim's rotation
		// unaffected.
		faceright = !faceright;
		Vector3 myScale = CharacterSpine.transform.localScale;
		myScale.x *= -1;
		CharacterSpine.transform.localScale = myScale;
	}

	public void ButtonLevelUp()
	{
		// Reads the saved price rather than the field, relying on Start having seeded the key.
		// Example: price 100 and coin 250 give one level, coin 150, and a price of 150. Each
		// purchase adds 50 to the price and lvUpAtkPower to the attack power, and saves all of
		// them.
		priceLevelUp = PlayerPrefs.GetInt(keyPriceLevelUp);
		if (PlayerPrefs.HasKey("Coin"))
		{
			coin = PlayerPrefs.GetFloat("Coin");
		}

		if (coin >= priceLevelUp)
		{
			level++;
			AtkPower += lvUpAtkPower;
			PlayerPrefs.SetInt(keyPetLevel, level);
			PlayerPrefs.SetFloat(keyPetPowerUp, AtkPower);
			levelText.text = "Lv" + level;
			
			coin -= priceLevelUp;
			PlayerPrefs.SetFloat("Coin", coin);

			priceLevelUp += 50;
			PlayerPrefs.SetInt(keyPriceLevelUp, priceLevelUp);
		}
	}

	/// <summary>
	/// petTouched is only set here and is not read anywhere in this class.
	/// </summary>
	public void ButtonStatus()
	{
		StartCoroutine(StatusDelay());
		petTouched = true;
	}

	IEnumerator StatusDelay()
	{
		// Hides the range indicator on every "Pet"-tagged object, then shows this pet's own
		// indicator again after 0.1 s. Because StatusOnBoard writes only while its own indicator
		// is active, this leaves this pet as the one feeding the board each frame. Every tagged
		// pet must have a "RangeOfAttack" child.
		GameObject[] Pet = GameObject.FindGameObjectsWithTag("Pet");

		for (int i = 0; i < Pet.Length; i++)
		{
			Pet[i].transform.Find("RangeOfAttack").gameObject.SetActive(false);
			Pet[i].transform.Find("RangeOfAttack").GetComponent<Animator>().enabled = false;
		}

		GameObject StatusBoard = GameObject.FindGameObjectWithTag("BoardStatus");
		StatusBoard.GetComponent<StatusBoard>().namePet = namePet;
		StatusBoard.GetComponent<StatusBoard>().classPetNumb = classPet;
		StatusBoard.GetComponent<StatusBoard>().levelPet = level;
		StatusBoard.GetComponent<StatusBoard>().gradePetNumb = gradePet;
		StatusBoard.GetComponent<StatusBoard>().powerPet = AtkPower;
		StatusBoard.GetComponent<StatusBoard>().speedPet = attackSpeed;
		StatusBoard.GetComponent<StatusBoard>().skillPet = skillPet;
		yield return new WaitForSeconds(0.1f);
		transform.Find("RangeOfAttack").gameObject.SetActive(true);
		transform.Find("RangeOfAttack").GetComponent<Animator>().enabled = true;
	}

	public void ButtonRemove()
	{
		Destroy(gameObject);
	}

	void StatusOnBoard()
	{
		// Runs every frame from Update and looks up the board by tag each time. When the range
		// indicator is active, it copies the stats and enables every Image and Text on the board's
		// direct children, so the board becomes visible.
		GameObject StatusBoard = GameObject.FindGameObjectWithTag("BoardStatus");

		if (transform.Find("RangeOfAttack").gameObject.activeSelf)
		{
			StatusBoard.GetComponent<StatusBoard>().namePet = namePet;
			StatusBoard.GetComponent<StatusBoard>().classPetNumb = classPet;
			StatusBoard.GetComponent<StatusBoard>().levelPet = level;
			StatusBoard.GetComponent<StatusBoard>().gradePetNumb = gradePet;
			StatusBoard.GetComponent<StatusBoard>().powerPet = AtkPower;
			StatusBoard.GetComponent<StatusBoard>().speedPet = attackSpeed;
			StatusBoard.GetComponent<StatusBoard>().skillPet = skillPet;

			for (int j = 0; j < StatusBoard.transform.childCount; j++)
			{
				if (StatusBoard.transform.GetChild(j).GetComponent<Image>() != null)
				{
					StatusBoard.transform.GetChild(j).GetComponent<Image>().enabled = true;
				}
				if (StatusBoard.transform.GetChild(j).GetComponent<Text>() != null)
				{
					StatusBoard.transform.GetChild(j).GetComponent<Text>().enabled = true;
				}
			}
		}
	}
}
