/*
 * A pet turret that tracks enemies inside its trigger circle, aims at the one with the lowest hp
 * and fires beam rigidbodies on a normal timer and a skill timer while the PlayerPrefs value
 * "Battle" is positive. Each frame BonusAttackPet rebuilds AtkPower from the stored base power
 * plus bonuses for level, grade and buffs. These bonuses come from PlayerPrefs and the sibling
 * PetParameter. PositionTurretToTarget and the attack coroutines set boolean flags that Update
 * turns into Spine animation names. Level, upgrade price and base power persist under the
 * inspector keys, and ButtonLevelUp spends "Coin". Start must run first because it creates the
 * enemy list and primes both timers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;

public class PetControllerBuffSpeed : MonoBehaviour {
	private AudioSource buttonSound;
	
	public GameObject SkillAura;

	public float shootingRange;
	public float fireRate;
	public float rotateSpeed;

	public GameObject TurretAim;
	
	/// <summary>
	/// Filled by OnTriggerEnter2D and drained by OnTriggerExit2D. The selection loops skip entries
	/// whose object is gone or whose hp is 0 or below.
	/// </summary>
	List<GameObject> enemiesInRadius;
	/// <summary>
	/// Null means Update picks a new target on its next pass.
	/// </summary>
	GameObject target;
	/// <summary>
	/// During selection this holds the lowest hp found so far in the scan.
	/// </summary>
	float hpEnemyMax;

	public float startAtkPower;
	/// <summary>
	/// Overwritten every frame by BonusAttackPet as base plus all bonuses. This is the value handed
	/// to each beam.
	/// </summary>
	public float AtkPower;
	public float lvUpAtkPower;
	public string keyPetPowerUp;
	public float attackSpeed;
	/// <summary>
	/// Seconds left before the next normal shot; it is reset to attackSpeed after each shot.
	/// </summary>
	public float attackDelay;
	public float attackSkillSpeed;
	public float attackSkillDelay;

	public bool attack;
	public bool attackSkill;
	public Rigidbody2D Beam;
	public Transform ShootingPos;
	public Rigidbody2D BeamSkill;

	public int level = 1;
	/// <summary>
	/// Level that the bonuses were last computed for. It starts at 0, so the first frame recomputes
	/// even at level 1, where the bonus is 0.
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
	float coin;

	public GameObject CharacterSpine;
	private SkeletonAnimation myAnim;

	/// <summary>
	/// Update checks the attack flags before the idle flags and plays the first one that is true.
	/// Attack flags are raised by the coroutines for about 0.5 s.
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
	/// Mirrors the sign flip that Flip applies to CharacterSpine's x scale.
	/// </summary>
	public bool faceright;
	public bool petTouched;

	public float percentageBuffDemage;
	public float timerBuff;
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
	/// Unbuffed attack interval captured in Start. SpeedUpAttack derives attackSpeed from it every
	/// frame.
	/// </summary>
	public float attackSpeedUpTemp;
	public float bonusBuffAttackBoostTotem;

	/// <summary>
	/// Copy of "Battle" from the last Update. ButtonStatus reads this copy rather than PlayerPrefs.
	/// </summary>
	private int battle;

	void Start () {
		buttonSound = GetComponent<AudioSource> ();

		myAnim = GetComponentInChildren <SkeletonAnimation>();
		// Each persisted value is read if present. Otherwise it is seeded from the inspector
		// default and written back, so that BonusAttackPet (every frame) and ButtonLevelUp find
		// the key.
		if (PlayerPrefs.HasKey (keyPetPowerUp))
		{
			AtkPower = PlayerPrefs.GetFloat (keyPetPowerUp);
		}
		else 
		{
			AtkPower = startAtkPower;
			PlayerPrefs.SetFloat (keyPetPowerUp, AtkPower);
		}
		if (PlayerPrefs.HasKey (keyPriceLevelUp))
		{
			priceLevelUp = PlayerPrefs.GetInt (keyPriceLevelUp);
		}
		else 
		{
			priceLevelUp = startPriceLevelUp;
			PlayerPrefs.SetInt (keyPriceLevelUp, priceLevelUp);
		}
		if (PlayerPrefs.HasKey (keyPetLevel))
		{
			level = PlayerPrefs.GetInt (keyPetLevel);
		}
		else 
		{
			level = 1;
			PlayerPrefs.SetInt (keyPetLevel, level);
		}
		levelText.text = "Lv" + level;
		enemiesInRadius = new List<GameObject>();
        // The trigger radius equals shootingRange, so enter and exit events match the firing
        // range. This requires a CircleCollider2D on the same object.
        CircleCollider2D attackrangeTemp = GetComponent<CircleCollider2D>();
		attackrangeTemp.radius = shootingRange;
		// Both timers start full, so the first normal shot waits attackSpeed seconds and the first
		// skill shot waits attackSkillSpeed.
		attackDelay = attackSpeed;
		attackSkillDelay = attackSkillSpeed;

		// A missing key reads as 0, which means no try-again bonus.
		bonustryAgain = PlayerPrefs.GetInt ("BonusTryAgain");

		attackSpeedUpTemp = attackSpeed;
	}

	void Update () {

		// Runs first so that any shot started this frame carries the current AtkPower.
		BonusAttackPet ();
		
		//level
		priceLevelUpText.text = priceLevelUp.ToString("F0"); //PETLEVEL		

		//SPINE

		if (attackBackKanan)
		{
			// Attack clips play once and idle clips loop. The final else falls back to the same
			// clip as idleKiri.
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
		//END OF SPINE

		if (enemiesInRadius.Count > 0 && target != null)
		{
    		// Atan2 of aim minus target points away from the target, and adding 180 turns it
    		// toward the target. For example, a target directly to the right gives atan2(0, -1) =
    		// 180 degrees, plus 180 is 360, which faces +x.
    		float angle = Mathf.Atan2 (TurretAim.transform.position.y - target.transform.position.y, TurretAim.transform.position.x - target.transform.position.x) * 180 / Mathf.PI + 180f;
			// Limits the turn to rotateSpeed degrees per second and wraps correctly across 0/360.
			float angle2 = Mathf.MoveTowardsAngle (TurretAim.transform.localEulerAngles.z, angle, Time.deltaTime * rotateSpeed);
            TurretAim.transform.eulerAngles = new Vector3 (0, 0, angle2);
        
			PositionTurretToTarget ();
		}

		// Both timers run only while "Battle" is positive; outside battle they stay frozen.
		battle = PlayerPrefs.GetInt ("Battle");
		if (battle > 0)
		{
			// The normal timer counts down only while the skill is not ready. At zero it fires
			// only with attack on and a target set; otherwise it waits at or below zero.
			if (attackDelay > 0 && attackSkill == false)
			{
				attackDelay -= 1 * Time.deltaTime;
			}
			else if (attackDelay <= 0 && attackSkill == false && attack == true && target != null)
			{
				StartCoroutine(PetAttackDelay());
				attackDelay = attackSpeed;
			}
			// The skill timer runs regardless of the normal timer, and attackSkill stays false
			// while it counts down.
			if (attackSkillDelay > 0)
			{
				attackSkill = false;
				attackSkillDelay -= 1 * Time.deltaTime;
			}
			else if (attackSkillDelay <= 0)
			{
				attackSkill = true;
				if (attack == true && attackSkill == true && target != null)
				{
					// Fires only while attacking a target. Otherwise attackSkill stays true and the
					// normal timer stays paused until both are there again.
					StartCoroutine(PetAttackSkillDelay());
					// After a skill shot both timers restart, so the next normal shot waits a full
					// attackSpeed.
					attackSkillDelay = attackSkillSpeed;
					attackDelay = attackSpeed; //Reset delay attack standar
				}
			}
		}

		// Reselects only when the current target has been destroyed. The pick is the living enemy
		// with the lowest hp.
		if (enemiesInRadius.Count > 0 && target == null)
		{
			for (int i = 0; i < enemiesInRadius.Count; i++)
			{
				if (enemiesInRadius[i].gameObject != null && enemiesInRadius[i].GetComponent<EnemyController>().hp > 0)
				{
					hpEnemyMax = enemiesInRadius[i].GetComponent<EnemyController>().hp;
					// The inner scan starts from entry i's hp and takes every living enemy at or
					// below the running minimum, so ties go to the later index. For example, hp
					// [30, 10, 10] ends on index 2. Each entry needs an EnemyController.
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
		// attackFreeze forces attack off and disables the skeleton animation. When the freeze is
		// off, attack is turned on only if the list has enemies; an empty list leaves attack
		// unchanged.
		if (GetComponent<PetParameter>().attackFreeze)
		{
			attack = false;
		}
		else if (GetComponent<PetParameter>().attackFreeze == false && enemiesInRadius.Count > 0)
		{
			attack = true;
		}

		if(GetComponent<PetParameter>().attackFreeze == true)
			myAnim.GetComponent<SkeletonAnimation>().enabled = false;
		else
			myAnim.GetComponent<SkeletonAnimation>().enabled = true;

		// Runs last, so a changed attackSpeed takes effect when a timer is next reset.
		SpeedUpAttack ();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// Only "Enemy"-tagged colliders count. The first enemy entering an empty list becomes the
		// target at once, while later ones just join the list.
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
	void OnTriggerExit2D(Collider2D other)
	{
		if (other.tag == "Enemy")
		{
			// Remove drops only the first matching entry.
			enemiesInRadius.Remove(other.gameObject);

			if (enemiesInRadius.Count > 0)
			{
				// Unlike Update, a leaving enemy forces a fresh lowest-hp pick even if the current
				// target is still inside. If no living entry remains, target stays null.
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
    			// With the list empty the pet stops attacking.
    			target = null;
				attack = false;
			}
		}
	}

		/// <summary>
		/// Chooses an attack clip by where the target lies and by facing. A target below plays
		/// attackKiri and a target above plays attackBackKiri, but only when the side matches
		/// faceright (left with false, right with true). A target at exactly the pet's height fires
		/// nothing.
		/// </summary>
		IEnumerator PetAttackDelay()
	{
		if (target.transform.position.x <= transform.position.x)
		{
			if (target.transform.position.y < transform.position.y && faceright == false)
			{
				attackKiri = true;
				
				// The beam spawns 0.4 s into the clip, and the flag clears at 0.5 s. The target is
				// read only before the first wait.
				yield return new WaitForSeconds (0.4f);
				PetAttack();
				yield return new WaitForSeconds (0.1f);				

				attackKiri = false;
				yield break;
			}
		}
		if (target.transform.position.x > transform.position.x)
		{
			if (target.transform.position.y < transform.position.y && faceright == true)
			{
				attackKiri = true;

				yield return new WaitForSeconds (0.4f);
				PetAttack();
				yield return new WaitForSeconds (0.1f);				

				attackKiri = false;
				yield break;
			}
		}

		if (target.transform.position.x <= transform.position.x)
		{
			if (target.transform.position.y > transform.position.y && faceright == false)
			{
				attackBackKiri = true;
				
				yield return new WaitForSeconds (0.4f);
				PetAttack();
				yield return new WaitForSeconds (0.1f);				

				attackBackKiri = false;
				yield break;
			}
		}
		if (target.transform.position.x > transform.position.x)
		{
			if (target.transform.position.y > transform.position.y && faceright == true)
			{
				attackBackKiri = true;

				yield return new WaitForSeconds (0.4f);
				PetAttack();
				yield return new WaitForSeconds (0.1f);				

				attackBackKiri = false;
			}
		}

	}
	/// <summary>
	/// Same placement rule and timing as PetAttackDelay. It also spawns SkillAura at the pet for
	/// 0.5 s and fires PetAttackSkill instead of PetAttack.
	/// </summary>
	IEnumerator PetAttackSkillDelay()
	{
		if (target.transform.position.x <= transform.position.x)
		{
			if (target.transform.position.y < transform.position.y && faceright == false)
			{
				attackKiri = true;
				
				// Add SkillAura //
				GameObject skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
				Destroy (skillAura, 0.5f);
				yield return new WaitForSeconds (0.4f);
				PetAttackSkill();
				yield return new WaitForSeconds (0.1f);				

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
				Destroy (skillAura, 0.5f);
				yield return new WaitForSeconds (0.4f);
				PetAttackSkill();
				yield return new WaitForSeconds (0.1f);				

				attackKiri = false;
				yield break;
			}
		}

		if (target.transform.position.x <= transform.position.x)
		{
			if (target.transform.position.y > transform.position.y && faceright == false)
			{
				attackBackKiri = true;
				
				GameObject skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
				Destroy (skillAura, 0.5f);
				yield return new WaitForSeconds (0.4f);
				PetAttackSkill();
				yield return new WaitForSeconds (0.1f);				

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
				Destroy (skillAura, 0.5f);
				yield return new WaitForSeconds (0.4f);
				PetAttackSkill();
				yield return new WaitForSeconds (0.1f);				

				attackBackKiri = false;
			}
		}

	}

	void PetAttack()
	{
		// Spawns at ShootingPos and is pushed with force 300 along its right axis. The beam
		// receives AtkPower as it is at spawn time and is destroyed after 0.5 s.
		Rigidbody2D petShoot = Instantiate (Beam, ShootingPos.position, ShootingPos.rotation) as Rigidbody2D;
		petShoot.GetComponent<BeamManager>().atkBeam = AtkPower;
		petShoot.AddForce (ShootingPos.right * 300);
		Destroy (petShoot.gameObject, 0.5f);
	}

	void PetAttackSkill()
	{
		Rigidbody2D petShootSpecial = Instantiate (BeamSkill, ShootingPos.position, ShootingPos.rotation) as Rigidbody2D;
		petShootSpecial.GetComponent<BeamManager>().atkBeam = AtkPower;
		// The skill beam also carries timerBuff and percentageBuffDemage to its BeamManager.
		petShootSpecial.GetComponent<BeamManager>().timer = timerBuff;
		petShootSpecial.GetComponent<BeamManager>().percentageBuff = percentageBuffDemage;
		petShootSpecial.AddForce (ShootingPos.right * 300);
		Destroy (petShootSpecial.gameObject, 0.5f);
	}

	/// <summary>
	/// A target below sets idleKiri and a target above sets idleBackKiri, each clearing the other.
	/// It flips when the target's side disagrees with faceright. A target at exactly the same x or
	/// y matches no branch and changes nothing.
	/// </summary>
	void PositionTurretToTarget()
	{
		//KIRI ATAS
		if (target.transform.position.x < transform.position.x)
		{
			if (target.transform.position.y < transform.position.y && faceright == true)
			{
				idleKiri = true;
				// Flip already toggles faceright, so the assignment after it sets the same value.
				Flip ();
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

		//KANAN ATAS
		if (target.transform.position.x > transform.position.x)
		{
			if (target.transform.position.y < transform.position.y && faceright == false)
			{
				idleKiri = true;
				Flip ();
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

		//KIRI BAWAH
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
				Flip ();
				faceright = false;
				idleKiri = false;
				return;
			}
		}

		//KANAN BAWAH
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
				Flip ();
				faceright = true;
				idleKiri = false;
				return;
			}
		}
	}

	void Flip()
	{
		// Negating CharacterSpine's x scale mirrors the skeleton. Toggling faceright together with
		// it keeps the flag and the scale in step.
		faceright = !faceright;
		Vector3 thescale = CharacterSpine.transform.localScale;
		thescale.x *= -1;
		CharacterSpine.transform.localScale = thescale;
	}

	public void ButtonLevelUp()
	{
		// The price is re-read from PlayerPrefs so that a value changed elsewhere is used.
		priceLevelUp = PlayerPrefs.GetInt (keyPriceLevelUp);

		buttonSound.Play();
		// Without a "Coin" key, coin keeps its last value, which starts at 0.
		if (PlayerPrefs.HasKey ("Coin"))
        {
            coin = PlayerPrefs.GetFloat ("Coin");
        }
		// Example: coin 500, price 300 and increase 50 give level +1, coin 200 and price 350. The
		// base power key is untouched; the power gain comes from BonusAttackPet next frame via
		// levelPetBonusAttack.
		if (coin >= priceLevelUp)
		{
			level = level + 1;
			PlayerPrefs.SetInt (keyPetLevel, level);
			levelText.text = "Lv" + level;
			coin = coin - priceLevelUp;
			PlayerPrefs.SetFloat("Coin", coin);
			priceLevelUp = priceLevelUp + increasePriceLevelUp;
			PlayerPrefs.SetInt(keyPriceLevelUp, priceLevelUp);

			GameObject skillAura = Instantiate(SkillAura, transform.position, transform.rotation);
			Destroy (skillAura, 0.5f);
		}
	}

	public void ButtonStatus()
	{
		// StartCoroutine runs StatusDelay up to its first yield right away, so every pet's range
		// is hidden before the lines below show this pet's. The board is filled only when the
		// cached battle is 0.
		if (battle == 0)
		{
			StartCoroutine(StatusDelay());
			petTouched = true;
			StatusOnBoard();
		}
		transform.Find("RangeOfAttack").gameObject.SetActive(true);
		transform.Find("RangeOfAttack").GetComponent<Animator>().enabled = true;
	}

	IEnumerator StatusDelay()
	{
		// Each "Pet"-tagged object must have a child "RangeOfAttack" with an Animator. Only active
		// objects are found by tag.
		GameObject[] Pet = GameObject.FindGameObjectsWithTag ("Pet");
		for (var i =0; i < Pet.Length; i ++) // CALL ALL PET
		{
			Pet[i].transform.Find("RangeOfAttack").gameObject.SetActive(false);
			Pet[i].transform.Find("RangeOfAttack").GetComponent<Animator>().enabled = false;
		}

		//Hide all Canvas Upgrade Level
		GameObject[] CvUpgrade = GameObject.FindGameObjectsWithTag ("CanvasUpgradePet");
		for (var i=0; i< CvUpgrade.Length; i++)
		{
			CvUpgrade[i].gameObject.SetActive(false);
		}

		// Requires exactly one active object tagged "BoardStatus" that carries a StatusBoard.
		GameObject statusBoard = GameObject.FindGameObjectWithTag ("BoardStatus");
		statusBoard.GetComponent<StatusBoard>().namePet = GetComponent<PetParameter>().namePet;
		statusBoard.GetComponent<StatusBoard>().classPetNumb = GetComponent<PetParameter>().classPet;
		statusBoard.GetComponent<StatusBoard>().levelPet = level;
		statusBoard.GetComponent<StatusBoard>().gradePetNumb = GetComponent<PetParameter>().gradePet;
		statusBoard.GetComponent<StatusBoard>().powerPet = AtkPower;
		statusBoard.GetComponent<StatusBoard>().speedPet = attackSpeed;
		statusBoard.GetComponent<StatusBoard>().skillPet = GetComponent<PetParameter>().skillInfo;

		yield return new WaitForSeconds (0.1f);
	}
	void StatusOnBoard()
	{
		GameObject statusBoard = GameObject.FindGameObjectWithTag ("BoardStatus");
		// Writes the same fields as StatusDelay, then enables every Image and Text on the board's
		// direct children to make it visible.
		if (battle == 0)
		{
			statusBoard.GetComponent<StatusBoard>().namePet = GetComponent<PetParameter>().namePet;
			statusBoard.GetComponent<StatusBoard>().classPetNumb = GetComponent<PetParameter>().classPet;
			statusBoard.GetComponent<StatusBoard>().levelPet = level;
			statusBoard.GetComponent<StatusBoard>().gradePetNumb = GetComponent<PetParameter>().gradePet;
			statusBoard.GetComponent<StatusBoard>().powerPet = AtkPower;
			statusBoard.GetComponent<StatusBoard>().speedPet = attackSpeed;
			statusBoard.GetComponent<StatusBoard>().skillPet = GetComponent<PetParameter>().skillInfo;
			for (int i = 0; i < statusBoard.transform.childCount; i++)
			{
				if (statusBoard.transform.GetChild(i).GetComponent<Image>() != null)
				{
					statusBoard.transform.GetChild(i).GetComponent<Image>().enabled = true;
				}
				if (statusBoard.transform.GetChild(i).GetComponent<Text>() != null)
				{
					statusBoard.transform.GetChild(i).GetComponent<Text>().enabled = true;
				}
			}
		}
		
	}

	void BonusAttackPet()
	{
		//Bonus level
		if (level != levelCurrently)
		{
			levelCurrently = level;
			// Example: level 5 with lvUpAtkPower 10 gives a bonus of 40.
			levelPetBonusAttack = (levelCurrently-1) * lvUpAtkPower;
			// The grade and boost bonuses below are taken again with the new level bonus.
			gradePet = percentageMonsterAttackBoost = percentageMonsterAttackBoostWithGem = 0;
		}

		gradePetTemp = GetComponent<PetParameter> ().gradePet;
		if (gradePetTemp != gradePet)
		{
			// AtkPower holds last frame's total, so the base is re-read before it is used as a
			// multiplier.
			AtkPower = PlayerPrefs.GetFloat (keyPetPowerUp);
			gradePet = gradePetTemp;
			// Grade 1 adds nothing, and each grade above it adds 50% of base plus level bonus. For
			// example, base 100, level bonus 20 and grade 3 give 120 * 100 / 100 = 120. This is
			// recomputed when the grade or the level changes.
			gradePetBonusAttack = ((levelPetBonusAttack + AtkPower) * ((gradePet-1) * 50) / 100);
		}

		// Applied once per component life: the stored flag is cleared and bonusAttcakTryAgain
		// latches. Example: base 100, level bonus 20 and 20% give 24.
		if (bonustryAgain ==1 && bonusAttcakTryAgain == false)
		{
			PlayerPrefs.SetInt ("BonusTryAgain", 0);
			bonusAttcakTryAgain = true;
			percentageTryAgainTepm = PlayerPrefs.GetFloat ("PercentageMonsterAttackTryAgain");
			if (percentageTryAgainTepm != percentageTryAgain)
			{
				AtkPower = PlayerPrefs.GetFloat (keyPetPowerUp);
				percentageTryAgain = percentageTryAgainTepm;
				tryAgainBonusAttack = (AtkPower + levelPetBonusAttack) * percentageTryAgain / 100;
			}
		}

		// Recomputed only when the stored percentage differs from the cached one. Level changes
		// reset the cache to force this.
		percentageMonsterAttackBoostTemp = PlayerPrefs.GetFloat ("PercentageMonsterAttackBoost");
		if (percentageMonsterAttackBoostTemp != percentageMonsterAttackBoost)
		{
			AtkPower = PlayerPrefs.GetFloat (keyPetPowerUp);
			percentageMonsterAttackBoost = percentageMonsterAttackBoostTemp;
			skillboostBonusAttack = ((AtkPower + levelPetBonusAttack) * percentageMonsterAttackBoostTemp)/100f;
		}
		percentageMonsterAttackBoostWithGemTemp = PlayerPrefs.GetFloat ("PercentageMonsterAttackBoostWithGem");
		if (percentageMonsterAttackBoostWithGemTemp != percentageMonsterAttackBoostWithGem)
		{
			AtkPower = PlayerPrefs.GetFloat (keyPetPowerUp);
			percentageMonsterAttackBoostWithGem = percentageMonsterAttackBoostWithGemTemp;
			skillboostWithGemBonusAttack = ((AtkPower + levelPetBonusAttack) * percentageMonsterAttackBoostWithGemTemp)/100f;
		}

		doubleAttackActive = PlayerPrefs.GetFloat ("ActiveDoubleAttack");
		// Computed once, when the flag first reads 1, as twice base plus level bonus. For example,
		// 100 + 20 gives 240.
		if (doubleAttackActive == 1 && !doubleAttack)
		{
			doubleAttack = true;
			AtkPower = PlayerPrefs.GetFloat (keyPetPowerUp);
			doubleAttackBonusAttack = ((AtkPower + levelPetBonusAttack)*2);
		}
		
		attackBoost = PlayerPrefs.GetFloat ("AttackBoostBuff");
		// Adds 50% of base plus level bonus while "AttackBoostBuff" is positive. It is cleared
		// when the value drops to 0 or below, so it can latch again later.
		if (attackBoost > 0 && !buffAttackBoost)
		{
			buffAttackBoost = true;
			AtkPower = PlayerPrefs.GetFloat (keyPetPowerUp);
			bonusBuffAttackBoost = ((AtkPower + levelPetBonusAttack)* 50f/100f);
		}
		else if (attackBoost <= 0)
		{
			buffAttackBoost = false;
			bonusBuffAttackBoost = 0;
		}

		// The totem bonus is recomputed every frame while PetParameter's flag is set.
		if (GetComponent<PetParameter> ().buffBoostAttack) // Buff Up Attack From Totem
		{
			AtkPower = PlayerPrefs.GetFloat (keyPetPowerUp);
			bonusBuffAttackBoostTotem = ((AtkPower + levelPetBonusAttack) * GetComponent<PetParameter> ().percentageBuffBoostAttack) / 100f;
		}
		else
		{
			bonusBuffAttackBoostTotem = 0;
		}

		// Starting from the stored base each frame keeps bonuses from compounding. Example: base
		// 100, level bonus 20 and grade 3 (120), with no buffs, give 240.
		AtkPower = PlayerPrefs.GetFloat (keyPetPowerUp);
		AtkPower = AtkPower + levelPetBonusAttack + gradePetBonusAttack + skillboostBonusAttack + skillboostWithGemBonusAttack + tryAgainBonusAttack + bonusBuffAttackBoost + doubleAttackBonusAttack + bonusBuffAttackBoostTotem;
	}

	void SpeedUpAttack()
	{
		if (GetComponent<PetParameter> ().buffAttackSpeedUp)
		{
			// Example: an interval of 2 s with a 25% buff gives 2 - 0.5 = 1.5 s between shots.
			attackSpeed = attackSpeedUpTemp - ((attackSpeedUpTemp * GetComponent<PetParameter> ().percentageBuffAttackSpeed)/100);
		}
		else
		{
			attackSpeed = attackSpeedUpTemp;
		}
	}
}
