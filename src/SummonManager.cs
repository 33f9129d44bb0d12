/*
 * Runs a pet-summoning screen with two paid rolls: a crystal roll that yields a common, rare or
 * epic pet, and a gem roll that yields an epic or legend pet, with each pet's grade progress kept
 * in PlayerPrefs. A buy handler checks and deducts the currency, then calls a roll method. The
 * roll picks a rarity and a pet, marks the pet owned, adds a grade point, may raise the grade, and
 * starts IconPetSummonDellay to reveal the result step by step. The roll leaves its results in
 * shared fields: gradePet, gradePoin, gradeMaxPoin, countGradePoin, startGradeIncrease and the two
 * grade flags. Update reads these every frame to fill the grade bar, write its text and pick star
 * sprites, while StarInGradePet shows the grade star and, on a grade-up, a delayed star animation.
 * Closing the result and closing the screen each advance fixed tutorial steps, and closing the
 * screen restores the stored game speed and, outside the menu, enables enemies and skill effects
 * found by tag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// The inspector arrays must be long enough for the highest index the code uses: 2 summon clips, 2
/// button sprites, 4 class sprites and 18 star sprites.
/// </summary>
public class SummonManager : MonoBehaviour
{
	/// <summary>
	/// One AudioSource plays both clicks and summon clips; each use swaps the clip and calls Play,
	/// which restarts playback, so a click cuts off any clip still playing.
	/// </summary>
	AudioSource buttonSound;
	/// <summary>
	/// Needs two clips: [0] plays for non-legend results and [1] when legendPetNumb is above zero.
	/// </summary>
	public AudioClip[] summonAudio;
	public AudioClip buttonAudio;

	/// <summary>
	/// Its Collider2D is enabled again when the screen closes.
	/// </summary>
	public GameObject TreeGem;
	/// <summary>
	/// Roll value from 1 to 100, or 50 or 80 when forced; its range decides the rarity.
	/// </summary>
	public int classPet;
	/// <summary>
	/// Pet numbers of the last result, 1-based; the name, icon and key arrays are indexed with the
	/// number minus one. Every roll branch except the tutorial ones sets the other three numbers to
	/// 0.
	/// </summary>
	public int commonPetNumb;
	public int rarePetNumb;
	public int epicPetNumb;
	public int legendPetNumb;

	/// <summary>
	/// Working copies of the stored balances; Update and the buy handlers reload them from
	/// PlayerPrefs before each use.
	/// </summary>
	float crystal;
	float gem;
	/// <summary>
	/// Grade cap. Grades are stored as whole-number floats, so the == tests against 18 in Update
	/// and in the reveal are exact.
	/// </summary>
	float gradeMax = 18f;

	/// <summary>
	/// Crystal cost of the common-to-epic roll and gem cost of the epic-to-legend roll, compared
	/// with &gt;=, so an exact balance is enough and leaves 0.
	/// </summary>
	public float crystalSummonPice;
	public float gemSummonPrice;
	public Button buttonSummonCommonToEpic;
	public Button buttonSummonCommonToLegend;
	/// <summary>
	/// [0] is shown on a buy button the player can't afford, [1] on one they can; Update picks
	/// between them each frame.
	/// </summary>
	public Sprite[] ButtonSummonSprite;

	/// <summary>
	/// Filled by tag only when the screen closes outside the menu.
	/// </summary>
	GameObject[] Enemies;

	public GameObject PanelSummonEffect;
	public GameObject Panelmenu;
	public GameObject BarGrade;
	public Image ClassImage;
	public Sprite[] classImageSprite;

	/// <summary>
	/// Grade of the last summoned pet, 1 to 18 after any summon; it is 0 until the first summon of
	/// the session.
	/// </summary>
	public float gradePet;
	/// <summary>
	/// Points toward the next grade after the last summon. On a grade-up the stored value resets to
	/// 0, but this field keeps the full count for display.
	/// </summary>
	public float gradePoin;
	/// <summary>
	/// Points needed for the next grade: 2 for a new pet, then one more after each grade-up, so a
	/// pet at grade g needs g + 1. After a grade-up this field already holds the new maximum.
	/// </summary>
	public float gradeMaxPoin;
	public Image BarGradeFill;
	public Text BarCountGradePoinText;
	/// <summary>
	/// gradePoin / gradeMaxPoin, computed before any grade-up. Exactly 1 marks the summon that
	/// raised the grade, and StarInGradePet, Update and IconPetSummonDellay all branch on that.
	/// </summary>
	public float countGradePoin;
	/// <summary>
	/// gradeIncrease lets Update animate the fill. The buy handlers clear it and the reveal sets
	/// it.
	/// </summary>
	public bool gradeIncrease;
	/// <summary>
	/// Bar level before this summon's point, (gradePoin − 1) / gradeMaxPoin. Update then raises
	/// this field toward countGradePoin, so it also serves as the animated fill value.
	/// </summary>
	public float startGradeIncrease;
	/// <summary>
	/// Set by the reveal after a grade-up: Update then shows an empty bar and stops rewriting the
	/// bar text. The next reveal clears it.
	/// </summary>
	public bool gradeDecrease;

	/// <summary>
	/// StarGradePet shows the static star for the current grade, and StarGradePetIncrease plays the
	/// grade-up animation in its place. Star1 to Star3 show the band sprite chosen in Update.
	/// StarGradePetSprite holds one sprite per grade, at index grade − 1.
	/// </summary>
	public GameObject StarGradePetIncrease;
	public GameObject Star1;
	public GameObject Star2;
	public GameObject Star3;
	public GameObject StarGradePet;
	public Sprite[] StarGradePetSprite;

	/// <summary>
	/// Names and icons are indexed by pet number − 1. The common arrays need 6 entries, rare 8,
	/// epic 7 and legend 2, the highest indices the roll branches read.
	/// </summary>
	public string[] petCommonName;
	public string[] petRareName;
	public string[] petEpicName;
	public string[] petLegendName;
	public Text petNameText;

	/// <summary>
	/// Each entry is the PlayerPrefs key that stores that pet's grade; the point and maximum keys
	/// are written as literals in the roll methods.
	/// </summary>
	public string[] keyPetCommonGrade;
	public string[] keyPetRareGrade;
	public string[] keyPetEpicGrade;
	public string[] keyPetLegendGrade;

	public Sprite[] IconCommonPet;
	public Sprite[] IconRarePet;
	public Sprite[] IconEpicPet;
	public Sprite[] IconLegendPet;
	/// <summary>
	/// IconPetSummon is the result icon group, shown 0.8 s into the reveal. IconPet carries the
	/// SpriteRenderer that receives the pet icon. ButtonOk appears when the reveal ends, and while
	/// it is visible the reveal plays no sound.
	/// </summary>
	public GameObject IconPetSummon;
	public GameObject IconPet;
	public GameObject ButtonOk;

	/// <summary>
	/// Tutorial step as last read from PlayerPrefs. SummonCommonToEpic reloads it and keeps the
	/// value from before its own advance.
	/// </summary>
	int tutorial;
	/// <summary>
	/// Lifetime count of crystal summons, kept under the SummonCount key; gem summons don't change
	/// it.
	/// </summary>
	public int summonCount;

	/// <summary>
	/// Set once the max-grade gem has been paid during a reveal. Only ExitPanelSummonEffectButton
	/// clears it, so at most one gem is paid between closes of the result panel.
	/// </summary>
	public bool dropGem;
	/// <summary>
	/// Prefab instantiated at dropGemPos when the gem pays out; it must carry a SpawnText
	/// component.
	/// </summary>
	public GameObject SpawnGemText;
	public Transform dropGemPos;
	/// <summary>
	/// Shown together with the gem payout and hidden when the result panel closes.
	/// </summary>
	public GameObject BarGradeFillGlow;

	// Start is called before the first frame update
	void Start()
	{
		// The click and summon clips all play through this one AudioSource, which must be on the
		// same GameObject.
		buttonSound = GetComponent<AudioSource>();

		// Read again by SummonCommonToEpic, since the screen stays in the scene while the tutorial
		// moves on.
		tutorial = PlayerPrefs.GetInt("Tutorial");
	}

	/// <summary>
	/// Forces normal speed on each physics step while this object is active, so a doubled game
	/// speed doesn't shorten the reveal waits, which count scaled time, or the bar animation. This
	/// stops once the object is inactive, which is why ExitPanelSummon restores the speed itself.
	/// </summary>
	void FixedUpdate()
	{
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Button entry point; the close runs as a coroutine so the click can sound before the object
	/// is deactivated.
	/// </summary>
	public void ExitButton()
	{
		StartCoroutine(ExitPanelSummon());
	}

	IEnumerator ExitPanelSummon()//cor exitpanel
	{
		buttonSound.GetComponent<AudioSource>().clip = buttonAudio;
		buttonSound.Play();
		// Deactivating the GameObject also stops its AudioSource, so the half-second wait lets the
		// click play first.
		yield return new WaitForSeconds(0.5f);

		// Every step below still runs because none of them yields. Deactivation stops this
		// object's coroutines at their next yield, so a wait added below this line would end the
		// close early.
		this.gameObject.SetActive(false);
		TreeGem.GetComponent<Collider2D>().enabled = true;
		// Restores the stored speed as a whole-number time scale, for example 2 when doubled. A
		// missing DoubleSpeed key reads as 0, which gives a time scale of 0.
		int speed = PlayerPrefs.GetInt("DoubleSpeed");
		Time.timeScale = speed;
		// This local copy shadows the field. Steps 3 and 12, reached by closing the result panel,
		// advance to 4 and 13 here; other steps are left as they are.
		int tutorial = PlayerPrefs.GetInt("Tutorial");
		if (tutorial == 3)
		{
			PlayerPrefs.SetInt("Tutorial", 4);
		}
		if (tutorial == 12)
		{
			PlayerPrefs.SetInt("Tutorial", 13);
		}

		// Only while Panelmenu is inactive: stores Battle as 1 and enables the components of
		// enemies and skill effects found by tag.
		if (Panelmenu.activeSelf == false)
		{
			PlayerPrefs.SetInt("Battle", 1);//status Battle
			// FindGameObjectsWithTag returns only active objects, so this reaches enemies that are
			// active but have components switched off. Each enemy needs EnemyController and
			// Collider2D, which are enabled without a null check; the path and boss scripts are
			// optional.
			Enemies = GameObject.FindGameObjectsWithTag("Enemy");
			for (int i = 0; i < Enemies.Length; i++)
			{
				Enemies[i].GetComponent<EnemyController>().enabled = true;
				Enemies[i].GetComponent<Collider2D>().enabled = true;
				if (Enemies[i].GetComponent<PathFollow>() != null)
				{
					Enemies[i].GetComponent<PathFollow>().enabled = true;
				}
				if (Enemies[i].GetComponent<PathFinderEnemyCommon>() != null)
				{
					Enemies[i].GetComponent<PathFinderEnemyCommon>().enabled = true;
				}
				if (Enemies[i].GetComponent<PathFinderEnemyRockBreaker>() != null)
				{
					Enemies[i].GetComponent<PathFinderEnemyRockBreaker>().enabled = true;
				}
				if (Enemies[i].GetComponent<EnemyRockBreaker>() != null)
				{
					Enemies[i].GetComponent<EnemyRockBreaker>().enabled = true;
				}
				if (Enemies[i].GetComponent<PathFinderEnemyThieve>() != null)
				{
					Enemies[i].GetComponent<PathFinderEnemyThieve>().enabled = true;
				}
				if (Enemies[i].GetComponent<PathFinderEnemyBossBuffDefense>() != null)
				{
					Enemies[i].GetComponent<PathFinderEnemyBossBuffDefense>().enabled = true;
				}
				if(Enemies[i].GetComponent<PathFinderEnemyBossAttackFreeze>() != null)
				{
					Enemies[i].GetComponent<PathFinderEnemyBossAttackFreeze>().enabled = true;
				}
				if(Enemies[i].GetComponent<PathFinderEnemyBossBuffSpeed>() != null)
				{
					Enemies[i].GetComponent<PathFinderEnemyBossBuffSpeed>().enabled = true;
				}

				// Only direct children are checked: those tagged SpineEnemy or named Canvas are
				// activated, and deeper descendants are not searched.
				for (int j = 0; j < Enemies[i].transform.childCount; j++)
				{
					if (Enemies[i].transform.GetChild(j).tag == "SpineEnemy")
					{
						Enemies[i].transform.GetChild(j).gameObject.SetActive(true);
					}
					if (Enemies[i].transform.GetChild(j).name == "Canvas")
					{
						Enemies[i].transform.GetChild(j).gameObject.SetActive(true);
					}
				}
			}


			// Each BuffDemage object needs a SpriteRenderer and a BuffDemage script; its Animator
			// is optional.
			GameObject[] BuffDemageSkills = GameObject.FindGameObjectsWithTag("BuffDemage");
			for (int i = 0; i < BuffDemageSkills.Length; i++)
			{
				BuffDemageSkills[i].GetComponent<SpriteRenderer>().enabled = true;
				BuffDemageSkills[i].GetComponent<BuffDemage>().enabled = true;

				if (BuffDemageSkills[i].GetComponent<Animator>() != null)
				{
					BuffDemageSkills[i].GetComponent<Animator>().enabled = true;
				}
			}

			// Here the Animator is required and the BuffFreeze script is optional, the reverse of
			// the loop above.
			GameObject[] BuffFreezeSkills = GameObject.FindGameObjectsWithTag("FreezeSkill");
			for (int i = 0; i < BuffFreezeSkills.Length; i++)
			{
				BuffFreezeSkills[i].GetComponent<SpriteRenderer>().enabled = true;
				BuffFreezeSkills[i].GetComponent<Animator>().enabled = true;

				if (BuffFreezeSkills[i].GetComponent<BuffFreeze>() != null)
				{
					BuffFreezeSkills[i].GetComponent<BuffFreeze>().enabled = true;
				}
			}
			// Reduce-defense and reduce-speed objects need a SpriteRenderer, an Animator and their
			// script, all enabled without null checks.
			GameObject[] BuffReduceDefenseSkills = GameObject.FindGameObjectsWithTag("BuffReduceDefense");
			for (int i = 0; i < BuffReduceDefenseSkills.Length; i++)
			{
				BuffReduceDefenseSkills[i].GetComponent<SpriteRenderer>().enabled = true;
				BuffReduceDefenseSkills[i].GetComponent<Animator>().enabled = true;
				BuffReduceDefenseSkills[i].GetComponent<BuffReduceDefense>().enabled = true;
			}
			GameObject[] BuffReduceSpeedSkills = GameObject.FindGameObjectsWithTag("BuffReduceSpeed");
			for (int i = 0; i < BuffReduceSpeedSkills.Length; i++)
			{
				BuffReduceSpeedSkills[i].GetComponent<SpriteRenderer>().enabled = true;
				BuffReduceSpeedSkills[i].GetComponent<Animator>().enabled = true;
				BuffReduceSpeedSkills[i].GetComponent<BuffReduceSpeed>().enabled = true;
			}
			// Damage-area objects also get their Collider2D enabled; this is the only skill group
			// here whose collider is touched.
			GameObject[] DemageAreaSkills = GameObject.FindGameObjectsWithTag("DemageArea");
			for (int i = 0; i < DemageAreaSkills.Length; i++)
			{
				DemageAreaSkills[i].GetComponent<SpriteRenderer>().enabled = true;
				DemageAreaSkills[i].GetComponent<Animator>().enabled = true;
				DemageAreaSkills[i].GetComponent<BuffDemageArea>().enabled = true;
				DemageAreaSkills[i].GetComponent<Collider2D>().enabled = true;
			}
		}
	}

	/// <summary>
	/// Crystal buy handler. It plays the click and, if the stored balance covers the price, counts
	/// the summon, deducts the price, runs the roll and adds one to each summon tally. Example: 120
	/// crystals at a price of 100 leaves 20, while 90 crystals returns before anything is stored.
	/// </summary>
	public void ButtonSummonCommonToEpic()
	{
		buttonSound.GetComponent<AudioSource>().clip = buttonAudio;
		buttonSound.Play();

		// The summon count is stored before SummonCommonToEpic runs, because its tutorial and
		// third-summon checks read summonCount. A missing key counts as a first summon. A tap
		// without enough crystals counts nothing.
		if (PlayerPrefs.GetFloat("Crystal") < crystalSummonPice)
		{
			return;
		}
		if (PlayerPrefs.HasKey("SummonCount"))
		{
			summonCount = PlayerPrefs.GetInt("SummonCount");
			summonCount += 1;
			PlayerPrefs.SetInt("SummonCount", summonCount);
		}
		else
		{
			summonCount = 1;
			PlayerPrefs.SetInt("SummonCount", summonCount);
		}

		crystal = PlayerPrefs.GetFloat("Crystal");
		if (crystal >= crystalSummonPice)
		{
			// The new balance is saved before the roll, so a payment is never lost if the roll's
			// reveal is interrupted.
			crystal = crystal - crystalSummonPice;
			PlayerPrefs.SetFloat("Crystal", crystal);
			// Cleared before the roll so Update keeps the bar at its previous level,
			// startGradeIncrease, until the reveal sets the flag 1.8 s later.
			gradeIncrease = false;
			SummonCommonToEpic();

			// Each of the three tallies grows by one per paid summon of either kind; they are
			// stored as floats, and this screen only increments them.
			float Summon10Pet = PlayerPrefs.GetFloat("Summon10Pet");
			float Summon25Pet = PlayerPrefs.GetFloat("Summon25Pet");
			float Summon50Pet = PlayerPrefs.GetFloat("Summon50Pet");
			Summon10Pet += 1;
			Summon25Pet += 1;
			Summon50Pet += 1;
			PlayerPrefs.SetFloat("Summon10Pet", Summon10Pet);
			PlayerPrefs.SetFloat("Summon25Pet", Summon25Pet);
			PlayerPrefs.SetFloat("Summon50Pet", Summon50Pet);
		}
	}

	/// <summary>
	/// Rolls a crystal summon and applies it. classPet is forced for tutorial or third summons and
	/// drawn otherwise; its range picks the rarity, and a second draw picks the pet. That pet's
	/// branch marks it owned, shows its icon and name, updates its grade keys and calls
	/// StarInGradePet. Last, the effect panel is shown and the reveal started, which reads the
	/// fields those branches left.
	/// </summary>
	void SummonCommonToEpic()
	{
		//Create Pet
		tutorial = PlayerPrefs.GetInt("Tutorial");

		// Forced cases are checked in order: step 1 with summonCount 1, step 10 with summonCount
		// 2, then summonCount 3 regardless of step. 50 falls in the common range and 80 in the
		// rare range, so a player's third crystal summon is always rare.
		if (tutorial == 1 && summonCount == 1)
		{
			// The field keeps the step read above, 1, after the stored step moves to 2, and that
			// value sends the common branch to pet 1.
			classPet = 50;
			PlayerPrefs.SetInt("Tutorial", 2);
		}
		else if (tutorial == 10 && summonCount == 2)
		{
			classPet = 50;
			PlayerPrefs.SetInt("Tutorial", 11);
		}
		else if (summonCount == 3)
		{
			classPet = 80;
		}
		else
		{
			classPet = Random.Range(1, 101);//common = 65%(1-65) / rare = 25%(66-90) / epic = 10%(91-100)
		}

		if (classPet <= 65) //Class Common 65%
		{
			// Class sprite [0] marks common; rare uses [1], epic [2], and legend [3] in
			// SummonEpicToLegend.
			ClassImage.GetComponent<Image>().sprite = classImageSprite[0];

			// While the tutorial step is 1 or 10, every common result gives the same pet. The
			// counters for other rarities are then not cleared in this branch.
			if (tutorial == 1)
			{
				commonPetNumb = 1;
			}
			else if (tutorial == 10)
			{
				commonPetNumb = 2;
			}
			else
			{
				// Outside the tutorial, 1 to 6 is drawn and any 3 is redrawn, so pets 1, 2, 4, 5
				// and 6 each get a fifth of common results, 13% of random rolls.
				commonPetNumb = Random.Range(1, 7);
				rarePetNumb = 0;
				epicPetNumb = 0;
				legendPetNumb = 0;
				while (commonPetNumb == 3)
				{
					commonPetNumb = Random.Range(1, 7);
				}
			}

			

			// The pet 1 branch; every other pet branch repeats these steps with its own keys and
			// array index. Setting CommonPet1 to 1 gives the same result on a repeat, so a
			// duplicate summon only adds a grade point.
			if (commonPetNumb == 1)
			{
				PlayerPrefs.SetInt("CommonPet1", 1);
				IconPet.GetComponent<SpriteRenderer>().sprite = IconCommonPet[0];
				petNameText.text = petCommonName[0];

				// An existing point key means the pet was summoned before; its points rise by one
				// while its stored grade is below 18.
				if (PlayerPrefs.HasKey("GradePoinPetCommon1"))
				{
					gradePoin = PlayerPrefs.GetFloat("GradePoinPetCommon1");

					// The cap check reads the grade already stored, before gradePet is loaded
					// below. At grade 18 the points stay at the 0 left by the last grade-up, so
					// countGradePoin stays 0.
					if (PlayerPrefs.GetFloat(keyPetCommonGrade[0]) < gradeMax)
					{
						gradePoin = gradePoin + 1;
						PlayerPrefs.SetFloat("GradePoinPetCommon1", gradePoin);
					}
				}
				else
				{
					// First summon of this pet: points start at 0, so it brings no progress, and
					// the next summon brings the first point.
					gradePoin = 0;
					PlayerPrefs.SetFloat("GradePoinPetCommon1", gradePoin);
				}

				if (PlayerPrefs.HasKey("GradePoinMaxPetCommon1"))
				{
					gradeMaxPoin = PlayerPrefs.GetFloat("GradePoinMaxPetCommon1");
				}
				else
				{
					// A new pet needs 2 points to reach grade 2.
					gradeMaxPoin = 2;
					PlayerPrefs.SetFloat("GradePoinMaxPetCommon1", gradeMaxPoin);
				}

				if (PlayerPrefs.HasKey(keyPetCommonGrade[0]))
				{
					gradePet = PlayerPrefs.GetFloat(keyPetCommonGrade[0]);
				}
				else
				{
					// A new pet starts at grade 1.
					gradePet = 1;
					PlayerPrefs.SetFloat(keyPetCommonGrade[0], gradePet);
				}
				// Worked example for a new pet: the first summon stores 0 points; the second
				// reaches 1, so countGradePoin = 1/2 = 0.5 and startGradeIncrease = 0/2 = 0; the
				// third reaches 2, giving 2/2 = 1 with a start of 0.5. Both operands are whole
				// numbers, so the quotient is exactly 1 only when points equal the maximum.
				countGradePoin = gradePoin / gradeMaxPoin;
				// The level before this summon's point, which Update animates from; for a new pet
				// it is −1/2 = −0.5.
				startGradeIncrease = (gradePoin - 1) / gradeMaxPoin;

				// On a grade-up the stored points go back to 0 and the stored maximum grows by
				// one, so from grade g ≥ 2 a pet needs g + 1 more summons to reach the next grade.
				// The in-memory gradePoin and countGradePoin keep their pre-reset values, which
				// the reveal and Update use to show a full bar before it empties.
				if (countGradePoin == 1 && gradePet < gradeMax)
				{
					gradeMaxPoin = gradeMaxPoin + 1;
					PlayerPrefs.SetFloat("GradePoinMaxPetCommon1", gradeMaxPoin);
					PlayerPrefs.SetFloat("GradePoinPetCommon1", 0);

					gradePet = gradePet + 1;
					PlayerPrefs.SetFloat(keyPetCommonGrade[0], gradePet);
				}
				// Called after the grade keys are written, so it sees the raised gradePet together
				// with the pre-reset countGradePoin.
				StarInGradePet();
			}
			else if (commonPetNumb == 2)
			{
				// Common pet 2: the same steps as pet 1, with the CommonPet2 and PetCommon2 keys
				// and array index 1.
				PlayerPrefs.SetInt("CommonPet2", 1);
				IconPet.GetComponent<SpriteRenderer>().sprite = IconCommonPet[1];
				petNameText.text = petCommonName[1];


				if (PlayerPrefs.HasKey("GradePoinPetCommon2"))
				{
					gradePoin = PlayerPrefs.GetFloat("GradePoinPetCommon2");

					if (PlayerPrefs.GetFloat(keyPetCommonGrade[1]) < gradeMax)
					{
						gradePoin = gradePoin + 1;
						PlayerPrefs.SetFloat("GradePoinPetCommon2", gradePoin);
					}
				}
				else
				{
					gradePoin = 0;
					PlayerPrefs.SetFloat("GradePoinPetCommon2", gradePoin);
				}

				if (PlayerPrefs.HasKey("GradePoinMaxPetCommon2"))
				{
					gradeMaxPoin = PlayerPrefs.GetFloat("GradePoinMaxPetCommon2");
				}
				else
				{
					gradeMaxPoin = 2;
					PlayerPrefs.SetFloat("GradePoinMaxPetCommon2", gradeMaxPoin);
				}

				if (PlayerPrefs.HasKey(keyPetCommonGrade[1]))
				{
					gradePet = PlayerPrefs.GetFloat(keyPetCommonGrade[1]);
				}
				else
				{
					gradePet = 1;
					PlayerPrefs.SetFloat(keyPetCommonGrade[1], gradePet);
				}
				countGradePoin = gradePoin / gradeMaxPoin;
				startGradeIncrease = (gradePoin - 1) / gradeMaxPoin;

				if (countGradePoin == 1 && gradePet < gradeMax)
				{
					gradeMaxPoin = gradeMaxPoin + 1;
					PlayerPrefs.SetFloat("GradePoinMaxPetCommon2", gradeMaxPoin);
					PlayerPrefs.SetFloat("GradePoinPetCommon2", 0);

					gradePet = gradePet + 1;
					PlayerPrefs.SetFloat(keyPetCommonGrade[1], gradePet);
				}
				StarInGradePet();
			}
			else if (commonPetNumb == 3)
			{
				commonPetNumb = 1;
			}
			else if (commonPetNumb == 4)
			{
				// Common pet 4 uses index 3 in every array, since indices follow the pet number.
				PlayerPrefs.SetInt("CommonPet4", 1);
				IconPet.GetComponent<SpriteRenderer>().sprite = IconCommonPet[3];
				petNameText.text = petCommonName[3];


				if (PlayerPrefs.HasKey("GradePoinPetCommon4"))
				{
					gradePoin = PlayerPrefs.GetFloat("GradePoinPetCommon4");

					if (PlayerPrefs.GetFloat(keyPetCommonGrade[3]) < gradeMax)
					{
						gradePoin = gradePoin + 1;
						PlayerPrefs.SetFloat("GradePoinPetCommon4", gradePoin);
					}
				}
				else
				{
					gradePoin = 0;
					PlayerPrefs.SetFloat("GradePoinPetCommon4", gradePoin);
				}

				if (PlayerPrefs.HasKey("GradePoinMaxPetCommon4"))
				{
					gradeMaxPoin = PlayerPrefs.GetFloat("GradePoinMaxPetCommon4");
				}
				else
				{
					gradeMaxPoin = 2;
					PlayerPrefs.SetFloat("GradePoinMaxPetCommon4", gradeMaxPoin);
				}

				if (PlayerPrefs.HasKey(keyPetCommonGrade[3]))
				{
					gradePet = PlayerPrefs.GetFloat(keyPetCommonGrade[3]);
				}
				else
				{
					gradePet = 1;
					PlayerPrefs.SetFloat(keyPetCommonGrade[3], gradePet);
				}
				countGradePoin = gradePoin / gradeMaxPoin;
				startGradeIncrease = (gradePoin - 1) / gradeMaxPoin;

				if (countGradePoin == 1 && gradePet < gradeMax)
				{
					gradeMaxPoin = gradeMaxPoin + 1;
					PlayerPrefs.SetFloat("GradePoinMaxPetCommon4", gradeMaxPoin);
					PlayerPrefs.SetFloat("GradePoinPetCommon4", 0);

					gradePet = gradePet + 1;
					PlayerPrefs.SetFloat(keyPetCommonGrade[3], gradePet);
				}
				StarInGradePet();
			}
			else if (commonPetNumb == 5)
			{
				// Common pet 5: the same steps, with the PetCommon5 keys and index 4.
				PlayerPrefs.SetInt("CommonPet5", 1);
				IconPet.GetComponent<SpriteRenderer>().sprite = IconCommonPet[4];
				petNameText.text = petCommonName[4];


				if (PlayerPrefs.HasKey("GradePoinPetCommon5"))
				{
					gradePoin = PlayerPrefs.GetFloat("GradePoinPetCommon5");

					if (PlayerPrefs.GetFloat(keyPetCommonGrade[4]) < gradeMax)
					{
						gradePoin = gradePoin + 1;
						PlayerPrefs.SetFloat("GradePoinPetCommon5", gradePoin);
					}
				}
				else
				{
					gradePoin = 0;
					PlayerPrefs.SetFloat("GradePoinPetCommon5", gradePoin);
				}

				if (PlayerPrefs.HasKey("GradePoinMaxPetCommon5"))
				{
					gradeMaxPoin = PlayerPrefs.GetFloat("GradePoinMaxPetCommon5");
				}
				else
				{
					gradeMaxPoin = 2;
					PlayerPrefs.SetFloat("GradePoinMaxPetCommon5", gradeMaxPoin);
				}

				if (PlayerPrefs.HasKey(keyPetCommonGrade[4]))
				{
					gradePet = PlayerPrefs.GetFloat(keyPetCommonGrade[4]);
				}
				else
				{
					gradePet = 1;
					PlayerPrefs.SetFloat(keyPetCommonGrade[4], gradePet);
				}
				countGradePoin = gradePoin / gradeMaxPoin;
				startGradeIncrease = (gradePoin - 1) / gradeMaxPoin;

				if (countGradePoin == 1 && gradePet < gradeMax)
				{
					gradeMaxPoin = gradeMaxPoin + 1;
					PlayerPrefs.SetFloat("GradePoinMaxPetCommon5", gradeMaxPoin);
					PlayerPrefs.SetFloat("GradePoinPetCommon5", 0);

					gradePet = gradePet + 1;
					PlayerPrefs.SetFloat(keyPetCommonGrade[4], gradePet);
				}
				StarInGradePet();
			}
			else if (commonPetNumb == 6)
			{
				// Common pet 6: the same steps, with the PetCommon6 keys and index 5, the highest
				// common index read.
				PlayerPrefs.SetInt("CommonPet6", 1);
				IconPet.GetComponent<SpriteRenderer>().sprite = IconCommonPet[5];
				petNameText.text = petCommonName[5];


				if (PlayerPrefs.HasKey("GradePoinPetCommon6"))
				{
					gradePoin = PlayerPrefs.GetFloat("GradePoinPetCommon6");

					if (PlayerPrefs.GetFloat(keyPetCommonGrade[5]) < gradeMax)
					{
						gradePoin = gradePoin + 1;
						PlayerPrefs.SetFloat("GradePoinPetCommon6", gradePoin);
					}
				}
				else
				{
					gradePoin = 0;
					PlayerPrefs.SetFloat("GradePoinPetCommon6", gradePoin);
				}

				if (PlayerPrefs.HasKey("GradePoinMaxPetCommon6"))
				{
					gradeMaxPoin = PlayerPrefs.GetFloat("GradePoinMaxPetCommon6");
				}
				else
				{
					gradeMaxPoin = 2;
					PlayerPrefs.SetFloat("GradePoinMaxPetCommon6", gradeMaxPoin);
				}

				if (PlayerPrefs.HasKey(keyPetCommonGrade[5]))
				{
					gradePet = PlayerPrefs.GetFloat(keyPetCommonGrade[5]);
				}
				else
				{
					gradePet = 1;
					PlayerPrefs.SetFloat(keyPetCommonGrade[5], gradePet);
				}
				countGradePoin = gradePoin / gradeMaxPoin;
				startGradeIncrease = (gradePoin - 1) / gradeMaxPoin;

				if (countGradePoin == 1 && gradePet < gradeMax)
				{
					gradeMaxPoin = gradeMaxPoin + 1;
					PlayerPrefs.SetFloat("GradePoinMaxPetCommon6", gradeMaxPoin);
					PlayerPrefs.SetFloat("GradePoinPetCommon6", 0);

					gradePet = gradePet + 1;
					PlayerPrefs.SetFloat(keyPetCommonGrade[5], gradePet);
				}
				StarInGradePet();
			}
		}
		else if (classPet > 65 && classPet <= 90)//Class Rare 25%
		{
			ClassImage.GetComponent<Image>().sprite = classImageSprite[1];

			// 1 to 8 is drawn and any 1 is redrawn, leaving seven rare pets, 2 to 8, each a
			// seventh of rare results, about 3.6% of random rolls.
			rarePetNumb = Random.Range(1, 9);
			commonPetNumb = 0;
			epicPetNumb = 0;
			legendPetNumb = 0;

			while (rarePetNumb == 1)
			{
				rarePetNumb = Random.Range(1, 9);
			}

			if (rarePetNumb == 1)
			{
				rarePetNumb = 4;
			}
			else if (rarePetNumb == 2)
			{
				// Rare pet 2: the same grade steps as common pet 1, with the RarePet2 and PetRare2
				// keys and index 1.
				PlayerPrefs.SetInt("RarePet2", 1);
				IconPet.GetComponent<SpriteRenderer>().sprite = IconRarePet[1];
				petNameText.text = petRareName[1];


				if (PlayerPrefs.HasKey("GradePoinPetRare2"))
				{
					gradePoin = PlayerPrefs.GetFloat("GradePoinPetRare2");

					if (PlayerPrefs.GetFloat(keyPetRareGrade[1]) < gradeMax)
					{
						gradePoin = gradePoin + 1;
						PlayerPrefs.SetFloat("GradePoinPetRare2", gradePoin);
					}
				}
				else
				{
					gradePoin = 0;
					PlayerPrefs.SetFloat("GradePoinPetRare2", gradePoin);
				}

				if (PlayerPrefs.HasKey("GradePoinMaxPetRare2"))
				{
					gradeMaxPoin = PlayerPrefs.GetFloat("GradePoinMaxPetRare2");
				}
				else
				{
					gradeMaxPoin = 2;
					PlayerPrefs.SetFloat("GradePoinMaxPetRare2", gradeMaxPoin);
				}

				if (PlayerPrefs.HasKey(keyPetRareGrade[1]))
				{
					gradePet = PlayerPrefs.GetFloat(keyPetRareGrade[1]);
				}
				else
				{
					gradePet = 1;
					PlayerPrefs.SetFloat(keyPetRareGrade[1], gradePet);
				}
				countGradePoin = gradePoin / gradeMaxPoin;
				startGradeIncrease = (gradePoin - 1) / gradeMaxPoin;

				if (countGradePoin == 1 && gradePet < gradeMax)
				{
					gradeMaxPoin = gradeMaxPoin + 1;
					PlayerPrefs.SetFloat("GradePoinMaxPetRare2", gradeMaxPoin);
					PlayerPrefs.SetFloat("GradePoinPetRare2", 0);

					gradePet = gradePet + 1;
					PlayerPrefs.SetFloat(keyPetRareGrade[1], gradePet);
				}
				StarInGradePet();
			}
			else if (rarePetNumb == 3)
			{
				// Rare pet 3: the same steps, with the PetRare3 keys and index 2.
				PlayerPrefs.SetInt("RarePet3", 1);
				IconPet.GetComponent<SpriteRenderer>().sprite = IconRarePet[2];
				petNameText.text = petRareName[2];


				if (PlayerPrefs.HasKey("GradePoinPetRare3"))
				{
					gradePoin = PlayerPrefs.GetFloat("GradePoinPetRare3");

					if (PlayerPrefs.GetFloat(keyPetRareGrade[2]) < gradeMax)
					{
						gradePoin = gradePoin + 1;
						PlayerPrefs.SetFloat("GradePoinPetRare3", gradePoin);
					}
				}
				else
				{
					gradePoin = 0;
					PlayerPrefs.SetFloat("GradePoinPetRare3", gradePoin);
				}

				if (PlayerPrefs.HasKey("GradePoinMaxPetRare3"))
				{
					gradeMaxPoin = PlayerPrefs.GetFloat("GradePoinMaxPetRare3");
				}
				else
				{
					gradeMaxPoin = 2;
					PlayerPrefs.SetFloat("GradePoinMaxPetRare3", gradeMaxPoin);
				}

				if (PlayerPrefs.HasKey(keyPetRareGrade[2]))
				{
					gradePet = PlayerPrefs.GetFloat(keyPetRareGrade[2]);
				}
				else
				{
					gradePet = 1;
					PlayerPrefs.SetFloat(keyPetRareGrade[2], gradePet);
				}
				countGradePoin = gradePoin / gradeMaxPoin;
				startGradeIncrease = (gradePoin - 1) / gradeMaxPoin;

				if (countGradePoin == 1 && gradePet < gradeMax)
				{
					gradeMaxPoin = gradeMaxPoin + 1;
					PlayerPrefs.SetFloat("GradePoinMaxPetRare3", gradeMaxPoin);
					PlayerPrefs.SetFloat("GradePoinPetRare3", 0);

					gradePet = gradePet + 1;
					PlayerPrefs.SetFloat(keyPetRareGrade[2], gradePet);
				}
				StarInGradePet();
			}
			else if (rarePetNumb == 4)
			{
				// Rare pet 4: the same steps, with the PetRare4 keys and index 3.
				PlayerPrefs.SetInt("RarePet4", 1);
				IconPet.GetComponent<SpriteRenderer>().sprite = IconRarePet[3];
				petNameText.text = petRareName[3];


				if (PlayerPrefs.HasKey("GradePoinPetRare4"))
				{
					gradePoin = PlayerPrefs.GetFloat("GradePoinPetRare4");

					if (PlayerPrefs.GetFloat(keyPetRareGrade[3]) < gradeMax)
					{
						gradePoin = gradePoin + 1;
						PlayerPrefs.SetFloat("GradePoinPetRare4", gradePoin);
					}
				}
				else
				{
					gradePoin = 0;
					PlayerPrefs.SetFloat("GradePoinPetRare4", gradePoin);
				}

				if (PlayerPrefs.HasKey("GradePoinMaxPetRare4"))
				{
					gradeMaxPoin = PlayerPrefs.GetFloat("GradePoinMaxPetRare4");
				}
				else
				{
					gradeMaxPoin = 2;
					PlayerPrefs.SetFloat("GradePoinMaxPetRare4", gradeMaxPoin);
				}

				if (PlayerPrefs.HasKey(keyPetRareGrade[3]))
				{
					gradePet = PlayerPrefs.GetFloat(keyPetRareGrade[3]);
				}
				else
				{
					gradePet = 1;
					PlayerPrefs.SetFloat(keyPetRareGrade[3], gradePet);
				}
				countGradePoin = gradePoin / gradeMaxPoin;
				startGradeIncrease = (gradePoin - 1) / gradeMaxPoin;

				if (countGradePoin == 1 && gradePet < gradeMax)
				{
					gradeMaxPoin = gradeMaxPoin + 1;
					PlayerPrefs.SetFloat("GradePoinMaxPetRare4", gradeMaxPoin);
					PlayerPrefs.SetFloat("GradePoinPetRare4", 0);

					gradePet = gradePet + 1;
					PlayerPrefs.SetFloat(keyPetRareGrade[3], gradePet);
				}
				StarInGradePet();
			}
			else if (rarePetNumb == 5)
			{
				// Rare pet 5: the same steps, with the PetRare5 keys and index 4.
				PlayerPrefs.SetInt("RarePet5", 1);
				IconPet.GetComponent<SpriteRenderer>().sprite = IconRarePet[4];
				petNameText.text = petRareName[4];


				if (PlayerPrefs.HasKey("GradePoinPetRare5"))
				{
					gradePoin = PlayerPrefs.GetFloat("GradePoinPetRare5");

					if (PlayerPrefs.GetFloat(keyPetRareGrade[4]) < gradeMax)
					{
						gradePoin = gradePoin + 1;
						PlayerPrefs.SetFloat("GradePoinPetRare5", gradePoin);
					}
				}
				else
				{
					gradePoin = 0;
					PlayerPrefs.SetFloat("GradePoinPetRare5", gradePoin);
				}

				if (PlayerPrefs.HasKey("GradePoinMaxPetRare5"))
				{
					gradeMaxPoin = PlayerPrefs.GetFloat("GradePoinMaxPetRare5");
				}
				else
				{
					gradeMaxPoin = 2;
					PlayerPrefs.SetFloat("GradePoinMaxPetRare5", gradeMaxPoin);
				}

				if (PlayerPrefs.HasKey(keyPetRareGrade[4]))
				{
					gradePet = PlayerPrefs.GetFloat(keyPetRareGrade[4]);
				}
				else
				{
					gradePet = 1;
					PlayerPrefs.SetFloat(keyPetRareGrade[4], gradePet);
				}
				countGradePoin = gradePoin / gradeMaxPoin;
				startGradeIncrease = (gradePoin - 1) / gradeMaxPoin;

				if (countGradePoin == 1 && gradePet < gradeMax)
				{
					gradeMaxPoin = gradeMaxPoin + 1;
					PlayerPrefs.SetFloat("GradePoinMaxPetRare5", gradeMaxPoin);
					PlayerPrefs.SetFloat("GradePoinPetRare5", 0);

					gradePet = gradePet + 1;
					PlayerPrefs.SetFloat(keyPetRareGrade[4], gradePet);
				}
				StarInGradePet();
			}
			else if (rarePetNumb == 6)
			{
				// Rare pet 6: the same steps, with the PetRare6 keys and index 5.
				PlayerPrefs.SetInt("RarePet6", 1);
				IconPet.GetComponent<SpriteRenderer>().sprite = IconRarePet[5];
				petNameText.text = petRareName[5];


				if (PlayerPrefs.HasKey("GradePoinPetRare6"))
				{
					gradePoin = PlayerPrefs.GetFloat("GradePoinPetRare6");

					if (PlayerPrefs.GetFloat(keyPetRareGrade[5]) < gradeMax)
					{
						gradePoin = gradePoin + 1;
						PlayerPrefs.SetFloat("GradePoinPetRare6", gradePoin);
					}
				}
				else
				{
					gradePoin = 0;
					PlayerPrefs.SetFloat("GradePoinPetRare6", gradePoin);
				}

				if (PlayerPrefs.HasKey("GradePoinMaxPetRare6"))
				{
					gradeMaxPoin = PlayerPrefs.GetFloat("GradePoinMaxPetRare6");
				}
				else
				{
					gradeMaxPoin = 2;
					PlayerPrefs.SetFloat("GradePoinMaxPetRare6", gradeMaxPoin);
				}

				if (PlayerPrefs.HasKey(keyPetRareGrade[5]))
				{
					gradePet = PlayerPrefs.GetFloat(keyPetRareGrade[5]);
				}
				else
				{
					gradePet = 1;
					PlayerPrefs.SetFloat(keyPetRareGrade[5], gradePet);
				}
				countGradePoin = gradePoin / gradeMaxPoin;
				startGradeIncrease = (gradePoin - 1) / gradeMaxPoin;

				if (countGradePoin == 1 && gradePet < gradeMax)
				{
					gradeMaxPoin = gradeMaxPoin + 1;
					PlayerPrefs.SetFloat("GradePoinMaxPetRare6", gradeMaxPoin);
					PlayerPrefs.SetFloat("GradePoinPetRare6", 0);

					gradePet = gradePet + 1;
					PlayerPrefs.SetFloat(keyPetRareGrade[5], gradePet);
				}
				StarInGradePet();
			}
			else if (rarePetNumb == 7)
			{
				// Rare pet 7: the same steps, with the PetRare7 keys and index 6.
				PlayerPrefs.SetInt("RarePet7", 1);
				IconPet.GetComponent<SpriteRenderer>().sprite = IconRarePet[6];
				petNameText.text = petRareName[6];


				if (PlayerPrefs.HasKey("GradePoinPetRare7"))
				{
					gradePoin = PlayerPrefs.GetFloat("GradePoinPetRare7");

					if (PlayerPrefs.GetFloat(keyPetRareGrade[6]) < gradeMax)
					{
						gradePoin = gradePoin + 1;
						PlayerPrefs.SetFloat("GradePoinPetRare7", gradePoin);
					}
				}
				else
				{
					gradePoin = 0;
					PlayerPrefs.SetFloat("GradePoinPetRare7", gradePoin);
				}

				if (PlayerPrefs.HasKey("GradePoinMaxPetRare7"))
				{
					gradeMaxPoin = PlayerPrefs.GetFloat("GradePoinMaxPetRare7");
				}
				else
				{
					gradeMaxPoin = 2;
					PlayerPrefs.SetFloat("GradePoinMaxPetRare7", gradeMaxPoin);
				}

				if (PlayerPrefs.HasKey(keyPetRareGrade[6]))
				{
					gradePet = PlayerPrefs.GetFloat(keyPetRareGrade[6]);
				}
				else
				{
					gradePet = 1;
					PlayerPrefs.SetFloat(keyPetRareGrade[6], gradePet);
				}
				countGradePoin = gradePoin / gradeMaxPoin;
				startGradeIncrease = (gradePoin - 1) / gradeMaxPoin;

				if (countGradePoin == 1 && gradePet < gradeMax)
				{
					gradeMaxPoin = gradeMaxPoin + 1;
					PlayerPrefs.SetFloat("GradePoinMaxPetRare7", gradeMaxPoin);
					PlayerPrefs.SetFloat("GradePoinPetRare7", 0);

					gradePet = gradePet + 1;
					PlayerPrefs.SetFloat(keyPetRareGrade[6], gradePet);
				}
				StarInGradePet();
			}
			else if (rarePetNumb == 8)
			{
				// Rare pet 8: the same steps, with the PetRare8 keys and index 7, the highest rare
				// index read.
				PlayerPrefs.SetInt("RarePet8", 1);
				IconPet.GetComponent<SpriteRenderer>().sprite = IconRarePet[7];
				petNameText.text = petRareName[7];


				if (PlayerPrefs.HasKey("GradePoinPetRare8"))
				{
					gradePoin = PlayerPrefs.GetFloat("GradePoinPetRare8");

					if (PlayerPrefs.GetFloat(keyPetRareGrade[7]) < gradeMax)
					{
						gradePoin = gradePoin + 1;
						PlayerPrefs.SetFloat("GradePoinPetRare8", gradePoin);
					}
				}
				else
				{
					gradePoin = 0;
					PlayerPrefs.SetFloat("GradePoinPetRare8", gradePoin);
				}

				if (PlayerPrefs.HasKey("GradePoinMaxPetRare8"))
				{
					gradeMaxPoin = PlayerPrefs.GetFloat("GradePoinMaxPetRare8");
				}
				else
				{
					gradeMaxPoin = 2;
					PlayerPrefs.SetFloat("GradePoinMaxPetRare8", gradeMaxPoin);
				}

				if (PlayerPrefs.HasKey(keyPetRareGrade[7]))
				{
					gradePet = PlayerPrefs.GetFloat(keyPetRareGrade[7]);
				}
				else
				{
					gradePet = 1;
					PlayerPrefs.SetFloat(keyPetRareGrade[7], gradePet);
				}
				countGradePoin = gradePoin / gradeMaxPoin;
				startGradeIncrease = (gradePoin - 1) / gradeMaxPoin;

				if (countGradePoin == 1 && gradePet < gradeMax)
				{
					gradeMaxPoin = gradeMaxPoin + 1;
					PlayerPrefs.SetFloat("GradePoinMaxPetRare8", gradeMaxPoin);
					PlayerPrefs.SetFloat("GradePoinPetRare8", 0);

					gradePet = gradePet + 1;
					PlayerPrefs.SetFloat(keyPetRareGrade[7], gradePet);
				}
				StarInGradePet();
			}
		}
		else if (classPet > 90) //Class Epic 10%
		{
			ClassImage.GetComponent<Image>().sprite = classImageSprite[2];

			// Random.Range with integers excludes the upper bound, so this gives 1 to 7, each a
			// seventh of epic results, about 1.4% of random crystal rolls.
			epicPetNumb = Random.Range(1, 8);
			rarePetNumb = 0;
			commonPetNumb = 0;
			legendPetNumb = 0;

			if (epicPetNumb == 1)
			{
				// Epic pet 1: the same grade steps, with the EpicPet1 and PetEpic1 keys and index
				// 0. These epic keys are shared with the gem roll, so both rolls add to the same
				// progress.
				PlayerPrefs.SetInt("EpicPet1", 1);
				IconPet.GetComponent<SpriteRenderer>().sprite = IconEpicPet[0];
				petNameText.text = petEpicName[0];


				if (PlayerPrefs.HasKey("GradePoinPetEpic1"))
				{
					gradePoin = PlayerPrefs.GetFloat("GradePoinPetEpic1");

					if (PlayerPrefs.GetFloat(keyPetEpicGrade[0]) < gradeMax)
					{
						gradePoin = gradePoin + 1;
						PlayerPrefs.SetFloat("GradePoinPetEpic1", gradePoin);
					}
				}
				else
				{
					gradePoin = 0;
					PlayerPrefs.SetFloat("GradePoinPetEpic1", gradePoin);
				}

				if (PlayerPrefs.HasKey("GradePoinMaxPetEpic1"))
				{
					gradeMaxPoin = PlayerPrefs.GetFloat("GradePoinMaxPetEpic1");
				}
				else
				{
					gradeMaxPoin = 2;
					PlayerPrefs.SetFloat("GradePoinMaxPetEpic1", gradeMaxPoin);
				}

				if (PlayerPrefs.HasKey(keyPetEpicGrade[0]))
				{
					gradePet = PlayerPrefs.GetFloat(keyPetEpicGrade[0]);
				}
				else
				{
					gradePet = 1;
					PlayerPrefs.SetFloat(keyPetEpicGrade[0], gradePet);
				}
				countGradePoin = gradePoin / gradeMaxPoin;
				startGradeIncrease = (gradePoin - 1) / gradeMaxPoin;

				if (countGradePoin == 1 && gradePet < gradeMax)
				{
					gradeMaxPoin = gradeMaxPoin + 1;
					PlayerPrefs.SetFloat("GradePoinMaxPetEpic1", gradeMaxPoin);
					PlayerPrefs.SetFloat("GradePoinPetEpic1", 0);

					gradePet = gradePet + 1;
					PlayerPrefs.SetFloat(keyPetEpicGrade[0], gradePet);
				}
				StarInGradePet();
			}
			else if (epicPetNumb == 2)
			{
				// Epic pet 2: the same steps, with the PetEpic2 keys and index 1.
				PlayerPrefs.SetInt("EpicPet2", 1);
				IconPet.GetComponent<SpriteRenderer>().sprite = IconEpicPet[1];
				petNameText.text = petEpicName[1];


				if (PlayerPrefs.HasKey("GradePoinPetEpic2"))
				{
					gradePoin = PlayerPrefs.GetFloat("GradePoinPetEpic2");

					if (PlayerPrefs.GetFloat(keyPetEpicGrade[1]) < gradeMax)
					{
						gradePoin = gradePoin + 1;
						PlayerPrefs.SetFloat("GradePoinPetEpic2", gradePoin);
					}
				}
				else
				{
					gradePoin = 0;
					PlayerPrefs.SetFloat("GradePoinPetEpic2", gradePoin);
				}

				if (PlayerPrefs.HasKey("GradePoinMaxPetEpic2"))
				{
					gradeMaxPoin = PlayerPrefs.GetFloat("GradePoinMaxPetEpic2");
				}
				else
				{
					gradeMaxPoin = 2;
					PlayerPrefs.SetFloat("GradePoinMaxPetEpic2", gradeMaxPoin);
				}

				if (PlayerPrefs.HasKey(keyPetEpicGrade[1]))
				{
					gradePet = PlayerPrefs.GetFloat(keyPetEpicGrade[1]);
				}
				else
				{
					gradePet = 1;
					PlayerPrefs.SetFloat(keyPetEpicGrade[1], gradePet);
				}
				countGradePoin = gradePoin / gradeMaxPoin;
				startGradeIncrease = (gradePoin - 1) / gradeMaxPoin;

				if (countGradePoin == 1 && gradePet < gradeMax)
				{
					gradeMaxPoin = gradeMaxPoin + 1;
					PlayerPrefs.SetFloat("GradePoinMaxPetEpic2", gradeMaxPoin);
					PlayerPrefs.SetFloat("GradePoinPetEpic2", 0);

					gradePet = gradePet + 1;
					PlayerPrefs.SetFloat(keyPetEpicGrade[1], gradePet);
				}
				StarInGradePet();
			}
			else if (epicPetNumb == 3)
			{
				// Epic pet 3: the same steps, with the PetEpic3 keys and index 2.
				PlayerPrefs.SetInt("EpicPet3", 1);
				IconPet.GetComponent<SpriteRenderer>().sprite = IconEpicPet[2];
				petNameText.text = petEpicName[2];


				if (PlayerPrefs.HasKey("GradePoinPetEpic3"))
				{
					gradePoin = PlayerPrefs.GetFloat("GradePoinPetEpic3");

					if (PlayerPrefs.GetFloat(keyPetEpicGrade[2]) < gradeMax)
					{
						gradePoin = gradePoin + 1;
						PlayerPrefs.SetFloat("GradePoinPetEpic3", gradePoin);
					}
				}
				else
				{
					gradePoin = 0;
					PlayerPrefs.SetFloat("GradePoinPetEpic3", gradePoin);
				}

				if (PlayerPrefs.HasKey("GradePoinMaxPetEpic3"))
				{
					gradeMaxPoin = PlayerPrefs.GetFloat("GradePoinMaxPetEpic3");
				}
				else
				{
					gradeMaxPoin = 2;
					PlayerPrefs.SetFloat("GradePoinMaxPetEpic3", gradeMaxPoin);
				}

				if (PlayerPrefs.HasKey(keyPetEpicGrade[2]))
				{
					gradePet = PlayerPrefs.GetFloat(keyPetEpicGrade[2]);
				}
				else
				{
					gradePet = 1;
					PlayerPrefs.SetFloat(keyPetEpicGrade[2], gradePet);
				}
				countGradePoin = gradePoin / gradeMaxPoin;
				startGradeIncrease = (gradePoin - 1) / gradeMaxPoin;

				if (countGradePoin == 1 && gradePet < gradeMax)
				{
					gradeMaxPoin = gradeMaxPoin + 1;
					PlayerPrefs.SetFloat("GradePoinMaxPetEpic3", gradeMaxPoin);
					PlayerPrefs.SetFloat("GradePoinPetEpic3", 0);

					gradePet = gradePet + 1;
					PlayerPrefs.SetFloat(keyPetEpicGrade[2], gradePet);
				}
				StarInGradePet();
			}
			else if (epicPetNumb == 4)
			{
				// Epic pet 4: the same steps, with the PetEpic4 keys and index 3.
				PlayerPrefs.SetInt("EpicPet4", 1);
				IconPet.GetComponent<SpriteRenderer>().sprite = IconEpicPet[3];
				petNameText.text = petEpicName[3];


				if (PlayerPrefs.HasKey("GradePoinPetEpic4"))
				{
					gradePoin = PlayerPrefs.GetFloat("GradePoinPetEpic4");

					if (PlayerPrefs.GetFloat(keyPetEpicGrade[3]) < gradeMax)
					{
						gradePoin = gradePoin + 1;
						PlayerPrefs.SetFloat("GradePoinPetEpic4", gradePoin);
					}
				}
				else
				{
					gradePoin = 0;
					PlayerPrefs.SetFloat("GradePoinPetEpic4", gradePoin);
				}

				if (PlayerPrefs.HasKey("GradePoinMaxPetEpic4"))
				{
					gradeMaxPoin = PlayerPrefs.GetFloat("GradePoinMaxPetEpic4");
				}
				else
				{
					gradeMaxPoin = 2;
					PlayerPrefs.SetFloat("GradePoinMaxPetEpic4", gradeMaxPoin);
				}

				if (PlayerPrefs.HasKey(keyPetEpicGrade[3]))
				{
					gradePet = PlayerPrefs.GetFloat(keyPetEpicGrade[3]);
				}
				else
				{
					gradePet = 1;
					PlayerPrefs.SetFloat(keyPetEpicGrade[3], gradePet);
				}
				countGradePoin = gradePoin / gradeMaxPoin;
				startGradeIncrease = (gradePoin - 1) / gradeMaxPoin;

				if (countGradePoin == 1 && gradePet < gradeMax)
				{
					gradeMaxPoin = gradeMaxPoin + 1;
					PlayerPrefs.SetFloat("GradePoinMaxPetEpic4", gradeMaxPoin);
					PlayerPrefs.SetFloat("GradePoinPetEpic4", 0);

					gradePet = gradePet + 1;
					PlayerPrefs.SetFloat(keyPetEpicGrade[3], gradePet);
				}
				StarInGradePet();
			}
			else if (epicPetNumb == 5)
			{
				// Epic pet 5: the same steps, with the PetEpic5 keys and index 4.
				PlayerPrefs.SetInt("EpicPet5", 1);
				IconPet.GetComponent<SpriteRenderer>().sprite = IconEpicPet[4];
				petNameText.text = petEpicName[4];


				if (PlayerPrefs.HasKey("GradePoinPetEpic5"))
				{
					gradePoin = PlayerPrefs.GetFloat("GradePoinPetEpic5");

					if (PlayerPrefs.GetFloat(keyPetEpicGrade[4]) < gradeMax)
					{
						gradePoin = gradePoin + 1;
						PlayerPrefs.SetFloat("GradePoinPetEpic5", gradePoin);
					}
				}
				else
				{
					gradePoin = 0;
					PlayerPrefs.SetFloat("GradePoinPetEpic5", gradePoin);
				}

				if (PlayerPrefs.HasKey("GradePoinMaxPetEpic5"))
				{
					gradeMaxPoin = PlayerPrefs.GetFloat("GradePoinMaxPetEpic5");
				}
				else
				{
					gradeMaxPoin = 2;
					PlayerPrefs.SetFloat("GradePoinMaxPetEpic5", gradeMaxPoin);
				}

				if (PlayerPrefs.HasKey(keyPetEpicGrade[4]))
				{
					gradePet = PlayerPrefs.GetFloat(keyPetEpicGrade[4]);
				}
				else
				{
					gradePet = 1;
					PlayerPrefs.SetFloat(keyPetEpicGrade[4], gradePet);
				}
				countGradePoin = gradePoin / gradeMaxPoin;
				startGradeIncrease = (gradePoin - 1) / gradeMaxPoin;

				if (countGradePoin == 1 && gradePet < gradeMax)
				{
					gradeMaxPoin = gradeMaxPoin + 1;
					PlayerPrefs.SetFloat("GradePoinMaxPetEpic5", gradeMaxPoin);
					PlayerPrefs.SetFloat("GradePoinPetEpic5", 0);

					gradePet = gradePet + 1;
					PlayerPrefs.SetFloat(keyPetEpicGrade[4], gradePet);
				}
				StarInGradePet();
			}
			else if (epicPetNumb == 6)
			{
				// Epic pet 6: the same steps, with the PetEpic6 keys and index 5.
				PlayerPrefs.SetInt("EpicPet6", 1);
				IconPet.GetComponent<SpriteRenderer>().sprite = IconEpicPet[5];
				petNameText.text = petEpicName[5];


				if (PlayerPrefs.HasKey("GradePoinPetEpic6"))
				{
					gradePoin = PlayerPrefs.GetFloat("GradePoinPetEpic6");

					if (PlayerPrefs.GetFloat(keyPetEpicGrade[5]) < gradeMax)
					{
						gradePoin = gradePoin + 1;
						PlayerPrefs.SetFloat("GradePoinPetEpic6", gradePoin);
					}
				}
				else
				{
					gradePoin = 0;
					PlayerPrefs.SetFloat("GradePoinPetEpic6", gradePoin);
				}

				if (PlayerPrefs.HasKey("GradePoinMaxPetEpic6"))
				{
					gradeMaxPoin = PlayerPrefs.GetFloat("GradePoinMaxPetEpic6");
				}
				else
				{
					gradeMaxPoin = 2;
					PlayerPrefs.SetFloat("GradePoinMaxPetEpic6", gradeMaxPoin);
				}

				if (PlayerPrefs.HasKey(keyPetEpicGrade[5]))
				{
					gradePet = PlayerPrefs.GetFloat(keyPetEpicGrade[5]);
				}
				else
				{
					gradePet = 1;
					PlayerPrefs.SetFloat(keyPetEpicGrade[5], gradePet);
				}
				countGradePoin = gradePoin / gradeMaxPoin;
				startGradeIncrease = (gradePoin - 1) / gradeMaxPoin;

				if (countGradePoin == 1 && gradePet < gradeMax)
				{
					gradeMaxPoin = gradeMaxPoin + 1;
					PlayerPrefs.SetFloat("GradePoinMaxPetEpic6", gradeMaxPoin);
					PlayerPrefs.SetFloat("GradePoinPetEpic6", 0);

					gradePet = gradePet + 1;
					PlayerPrefs.SetFloat(keyPetEpicGrade[5], gradePet);
				}
				StarInGradePet();
			}
			else if (epicPetNumb == 7)
			{
				// Epic pet 7: the same steps, with the PetEpic7 keys and index 6, the highest epic
				// index read.
				PlayerPrefs.SetInt("EpicPet7", 1);
				IconPet.GetComponent<SpriteRenderer>().sprite = IconEpicPet[6];
				petNameText.text = petEpicName[6];


				if (PlayerPrefs.HasKey("GradePoinPetEpic7"))
				{
					gradePoin = PlayerPrefs.GetFloat("GradePoinPetEpic7");

					if (PlayerPrefs.GetFloat(keyPetEpicGrade[6]) < gradeMax)
					{
						gradePoin = gradePoin + 1;
						PlayerPrefs.SetFloat("GradePoinPetEpic7", gradePoin);
					}
				}
				else
				{
					gradePoin = 0;
					PlayerPrefs.SetFloat("GradePoinPetEpic7", gradePoin);
				}

				if (PlayerPrefs.HasKey("GradePoinMaxPetEpic7"))
				{
					gradeMaxPoin = PlayerPrefs.GetFloat("GradePoinMaxPetEpic7");
				}
				else
				{
					gradeMaxPoin = 2;
					PlayerPrefs.SetFloat("GradePoinMaxPetEpic7", gradeMaxPoin);
				}

				if (PlayerPrefs.HasKey(keyPetEpicGrade[6]))
				{
					gradePet = PlayerPrefs.GetFloat(keyPetEpicGrade[6]);
				}
				else
				{
					gradePet = 1;
					PlayerPrefs.SetFloat(keyPetEpicGrade[6], gradePet);
				}
				countGradePoin = gradePoin / gradeMaxPoin;
				startGradeIncrease = (gradePoin - 1) / gradeMaxPoin;

				if (countGradePoin == 1 && gradePet < gradeMax)
				{
					gradeMaxPoin = gradeMaxPoin + 1;
					PlayerPrefs.SetFloat("GradePoinMaxPetEpic7", gradeMaxPoin);
					PlayerPrefs.SetFloat("GradePoinPetEpic7", 0);

					gradePet = gradePet + 1;
					PlayerPrefs.SetFloat(keyPetEpicGrade[6], gradePet);
				}
				StarInGradePet();
			}
		}

		//Effect
		PanelSummonEffect.SetActive(true);
		// Started only after every field is set; the reveal then reads countGradePoin, gradePet,
		// gradeMaxPoin and legendPetNumb from this roll.
		StartCoroutine(IconPetSummonDellay());
	}

	/// <summary>
	/// Gem buy handler with the same shape as the crystal one, but without the summon count, so
	/// tutorial steps and the forced third roll don't apply. A balance equal to gemSummonPrice is
	/// enough and leaves 0.
	/// </summary>
	public void ButtonSummonEpicToLegend()
	{
		buttonSound.GetComponent<AudioSource>().clip = buttonAudio;
		buttonSound.Play();

		gem = PlayerPrefs.GetFloat("Gem");
		if (gem >= gemSummonPrice)
		{
			gem = gem - gemSummonPrice;
			PlayerPrefs.SetFloat("Gem", gem);
			// Cleared for the same reason as in the crystal handler: Update holds the pre-summon
			// fill until the reveal starts the climb.
			gradeIncrease = false;
			SummonEpicToLegend();

			float Summon10Pet = PlayerPrefs.GetFloat("Summon10Pet");
			float Summon25Pet = PlayerPrefs.GetFloat("Summon25Pet");
			float Summon50Pet = PlayerPrefs.GetFloat("Summon50Pet");
			Summon10Pet += 1;
			Summon25Pet += 1;
			Summon50Pet += 1;
			PlayerPrefs.SetFloat("Summon10Pet", Summon10Pet);
			PlayerPrefs.SetFloat("Summon25Pet", Summon25Pet);
			PlayerPrefs.SetFloat("Summon50Pet", Summon50Pet);
		}
	}

	/// <summary>
	/// Applies a gem roll with the same per-pet grade update as SummonCommonToEpic, but with no
	/// forced rolls: 1 to 99 gives one of seven epics, about 14.1% each, and 100 gives one of two
	/// legends, 0.5% each.
	/// </summary>
	void SummonEpicToLegend()
	{
		classPet = Random.Range(1, 101);

		if (classPet <= 99) //Class Epic 99%
		{
			ClassImage.GetComponent<Image>().sprite = classImageSprite[2];

			// 1 to 7, as in the crystal roll's epic branch.
			epicPetNumb = Random.Range(1, 8);
			commonPetNumb = 0;
			rarePetNumb = 0;
			legendPetNumb = 0;

			if (epicPetNumb == 1)
			{
				// Epic pet 1 here writes the same keys as in the crystal roll's epic branch.
				PlayerPrefs.SetInt("EpicPet1", 1);
				IconPet.GetComponent<SpriteRenderer>().sprite = IconEpicPet[0];
				petNameText.text = petEpicName[0];


				if (PlayerPrefs.HasKey("GradePoinPetEpic1"))
				{
					gradePoin = PlayerPrefs.GetFloat("GradePoinPetEpic1");

					if (PlayerPrefs.GetFloat(keyPetEpicGrade[0]) < gradeMax)
					{
						gradePoin = gradePoin + 1;
						PlayerPrefs.SetFloat("GradePoinPetEpic1", gradePoin);
					}
				}
				else
				{
					gradePoin = 0;
					PlayerPrefs.SetFloat("GradePoinPetEpic1", gradePoin);
				}

				if (PlayerPrefs.HasKey("GradePoinMaxPetEpic1"))
				{
					gradeMaxPoin = PlayerPrefs.GetFloat("GradePoinMaxPetEpic1");
				}
				else
				{
					gradeMaxPoin = 2;
					PlayerPrefs.SetFloat("GradePoinMaxPetEpic1", gradeMaxPoin);
				}

				if (PlayerPrefs.HasKey(keyPetEpicGrade[0]))
				{
					gradePet = PlayerPrefs.GetFloat(keyPetEpicGrade[0]);
				}
				else
				{
					gradePet = 1;
					PlayerPrefs.SetFloat(keyPetEpicGrade[0], gradePet);
				}
				countGradePoin = gradePoin / gradeMaxPoin;
				startGradeIncrease = (gradePoin - 1) / gradeMaxPoin;

				if (countGradePoin == 1 && gradePet < gradeMax)
				{
					gradeMaxPoin = gradeMaxPoin + 1;
					PlayerPrefs.SetFloat("GradePoinMaxPetEpic1", gradeMaxPoin);
					PlayerPrefs.SetFloat("GradePoinPetEpic1", 0);

					gradePet = gradePet + 1;
					PlayerPrefs.SetFloat(keyPetEpicGrade[0], gradePet);
				}
				StarInGradePet();
			}
			else if (epicPetNumb == 2)
			{
				// Epic pet 2: the same steps, with the PetEpic2 keys and index 1.
				PlayerPrefs.SetInt("EpicPet2", 1);
				IconPet.GetComponent<SpriteRenderer>().sprite = IconEpicPet[1];
				petNameText.text = petEpicName[1];


				if (PlayerPrefs.HasKey("GradePoinPetEpic2"))
				{
					gradePoin = PlayerPrefs.GetFloat("GradePoinPetEpic2");

					if (PlayerPrefs.GetFloat(keyPetEpicGrade[1]) < gradeMax)
					{
						gradePoin = gradePoin + 1;
						PlayerPrefs.SetFloat("GradePoinPetEpic2", gradePoin);
					}
				}
				else
				{
					gradePoin = 0;
					PlayerPrefs.SetFloat("GradePoinPetEpic2", gradePoin);
				}

				if (PlayerPrefs.HasKey("GradePoinMaxPetEpic2"))
				{
					gradeMaxPoin = PlayerPrefs.GetFloat("GradePoinMaxPetEpic2");
				}
				else
				{
					gradeMaxPoin = 2;
					PlayerPrefs.SetFloat("GradePoinMaxPetEpic2", gradeMaxPoin);
				}

				if (PlayerPrefs.HasKey(keyPetEpicGrade[1]))
				{
					gradePet = PlayerPrefs.GetFloat(keyPetEpicGrade[1]);
				}
				else
				{
					gradePet = 1;
					PlayerPrefs.SetFloat(keyPetEpicGrade[1], gradePet);
				}
				countGradePoin = gradePoin / gradeMaxPoin;
				startGradeIncrease = (gradePoin - 1) / gradeMaxPoin;

				if (countGradePoin == 1 && gradePet < gradeMax)
				{
					gradeMaxPoin = gradeMaxPoin + 1;
					PlayerPrefs.SetFloat("GradePoinMaxPetEpic2", gradeMaxPoin);
					PlayerPrefs.SetFloat("GradePoinPetEpic2", 0);

					gradePet = gradePet + 1;
					PlayerPrefs.SetFloat(keyPetEpicGrade[1], gradePet);
				}
				StarInGradePet();
			}
			else if (epicPetNumb == 3)
			{
				// Epic pet 3: the same steps, with the PetEpic3 keys and index 2.
				PlayerPrefs.SetInt("EpicPet3", 1);
				IconPet.GetComponent<SpriteRenderer>().sprite = IconEpicPet[2];
				petNameText.text = petEpicName[2];


				if (PlayerPrefs.HasKey("GradePoinPetEpic3"))
				{
					gradePoin = PlayerPrefs.GetFloat("GradePoinPetEpic3");

					if (PlayerPrefs.GetFloat(keyPetEpicGrade[2]) < gradeMax)
					{
						gradePoin = gradePoin + 1;
						PlayerPrefs.SetFloat("GradePoinPetEpic3", gradePoin);
					}
				}
				else
				{
					gradePoin = 0;
					PlayerPrefs.SetFloat("GradePoinPetEpic3", gradePoin);
				}

				if (PlayerPrefs.HasKey("GradePoinMaxPetEpic3"))
				{
					gradeMaxPoin = PlayerPrefs.GetFloat("GradePoinMaxPetEpic3");
				}
				else
				{
					gradeMaxPoin = 2;
					PlayerPrefs.SetFloat("GradePoinMaxPetEpic3", gradeMaxPoin);
				}

				if (PlayerPrefs.HasKey(keyPetEpicGrade[2]))
				{
					gradePet = PlayerPrefs.GetFloat(keyPetEpicGrade[2]);
				}
				else
				{
					gradePet = 1;
					PlayerPrefs.SetFloat(keyPetEpicGrade[2], gradePet);
				}
				countGradePoin = gradePoin / gradeMaxPoin;
				startGradeIncrease = (gradePoin - 1) / gradeMaxPoin;

				if (countGradePoin == 1 && gradePet < gradeMax)
				{
					gradeMaxPoin = gradeMaxPoin + 1;
					PlayerPrefs.SetFloat("GradePoinMaxPetEpic3", gradeMaxPoin);
					PlayerPrefs.SetFloat("GradePoinPetEpic3", 0);

					gradePet = gradePet + 1;
					PlayerPrefs.SetFloat(keyPetEpicGrade[2], gradePet);
				}
				StarInGradePet();
			}
			else if (epicPetNumb == 4)
			{
				// Epic pet 4: the same steps, with the PetEpic4 keys and index 3.
				PlayerPrefs.SetInt("EpicPet4", 1);
				IconPet.GetComponent<SpriteRenderer>().sprite = IconEpicPet[3];
				petNameText.text = petEpicName[3];


				if (PlayerPrefs.HasKey("GradePoinPetEpic4"))
				{
					gradePoin = PlayerPrefs.GetFloat("GradePoinPetEpic4");

					if (PlayerPrefs.GetFloat(keyPetEpicGrade[3]) < gradeMax)
					{
						gradePoin = gradePoin + 1;
						PlayerPrefs.SetFloat("GradePoinPetEpic4", gradePoin);
					}
				}
				else
				{
					gradePoin = 0;
					PlayerPrefs.SetFloat("GradePoinPetEpic4", gradePoin);
				}

				if (PlayerPrefs.HasKey("GradePoinMaxPetEpic4"))
				{
					gradeMaxPoin = PlayerPrefs.GetFloat("GradePoinMaxPetEpic4");
				}
				else
				{
					gradeMaxPoin = 2;
					PlayerPrefs.SetFloat("GradePoinMaxPetEpic4", gradeMaxPoin);
				}

				if (PlayerPrefs.HasKey(keyPetEpicGrade[3]))
				{
					gradePet = PlayerPrefs.GetFloat(keyPetEpicGrade[3]);
				}
				else
				{
					gradePet = 1;
					PlayerPrefs.SetFloat(keyPetEpicGrade[3], gradePet);
				}
				countGradePoin = gradePoin / gradeMaxPoin;
				startGradeIncrease = (gradePoin - 1) / gradeMaxPoin;

				if (countGradePoin == 1 && gradePet < gradeMax)
				{
					gradeMaxPoin = gradeMaxPoin + 1;
					PlayerPrefs.SetFloat("GradePoinMaxPetEpic4", gradeMaxPoin);
					PlayerPrefs.SetFloat("GradePoinPetEpic4", 0);

					gradePet = gradePet + 1;
					PlayerPrefs.SetFloat(keyPetEpicGrade[3], gradePet);
				}
				StarInGradePet();
			}
			else if (epicPetNumb == 5)
			{
				// Epic pet 5: the same steps, with the PetEpic5 keys and index 4.
				PlayerPrefs.SetInt("EpicPet5", 1);
				IconPet.GetComponent<SpriteRenderer>().sprite = IconEpicPet[4];
				petNameText.text = petEpicName[4];


				if (PlayerPrefs.HasKey("GradePoinPetEpic5"))
				{
					gradePoin = PlayerPrefs.GetFloat("GradePoinPetEpic5");

					if (PlayerPrefs.GetFloat(keyPetEpicGrade[4]) < gradeMax)
					{
						gradePoin = gradePoin + 1;
						PlayerPrefs.SetFloat("GradePoinPetEpic5", gradePoin);
					}
				}
				else
				{
					gradePoin = 0;
					PlayerPrefs.SetFloat("GradePoinPetEpic5", gradePoin);
				}

				if (PlayerPrefs.HasKey("GradePoinMaxPetEpic5"))
				{
					gradeMaxPoin = PlayerPrefs.GetFloat("GradePoinMaxPetEpic5");
				}
				else
				{
					gradeMaxPoin = 2;
					PlayerPrefs.SetFloat("GradePoinMaxPetEpic5", gradeMaxPoin);
				}

				if (PlayerPrefs.HasKey(keyPetEpicGrade[4]))
				{
					gradePet = PlayerPrefs.GetFloat(keyPetEpicGrade[4]);
				}
				else
				{
					gradePet = 1;
					PlayerPrefs.SetFloat(keyPetEpicGrade[4], gradePet);
				}
				countGradePoin = gradePoin / gradeMaxPoin;
				startGradeIncrease = (gradePoin - 1) / gradeMaxPoin;

				if (countGradePoin == 1 && gradePet < gradeMax)
				{
					gradeMaxPoin = gradeMaxPoin + 1;
					PlayerPrefs.SetFloat("GradePoinMaxPetEpic5", gradeMaxPoin);
					PlayerPrefs.SetFloat("GradePoinPetEpic5", 0);

					gradePet = gradePet + 1;
					PlayerPrefs.SetFloat(keyPetEpicGrade[4], gradePet);
				}
				StarInGradePet();
			}
			else if (epicPetNumb == 6)
			{
				// Epic pet 6: the same steps, with the PetEpic6 keys and index 5.
				PlayerPrefs.SetInt("EpicPet6", 1);
				IconPet.GetComponent<SpriteRenderer>().sprite = IconEpicPet[5];
				petNameText.text = petEpicName[5];


				if (PlayerPrefs.HasKey("GradePoinPetEpic6"))
				{
					gradePoin = PlayerPrefs.GetFloat("GradePoinPetEpic6");

					if (PlayerPrefs.GetFloat(keyPetEpicGrade[5]) < gradeMax)
					{
						gradePoin = gradePoin + 1;
						PlayerPrefs.SetFloat("GradePoinPetEpic6", gradePoin);
					}
				}
				else
				{
					gradePoin = 0;
					PlayerPrefs.SetFloat("GradePoinPetEpic6", gradePoin);
				}

				if (PlayerPrefs.HasKey("GradePoinMaxPetEpic6"))
				{
					gradeMaxPoin = PlayerPrefs.GetFloat("GradePoinMaxPetEpic6");
				}
				else
				{
					gradeMaxPoin = 2;
					PlayerPrefs.SetFloat("GradePoinMaxPetEpic6", gradeMaxPoin);
				}

				if (PlayerPrefs.HasKey(keyPetEpicGrade[5]))
				{
					gradePet = PlayerPrefs.GetFloat(keyPetEpicGrade[5]);
				}
				else
				{
					gradePet = 1;
					PlayerPrefs.SetFloat(keyPetEpicGrade[5], gradePet);
				}
				countGradePoin = gradePoin / gradeMaxPoin;
				startGradeIncrease = (gradePoin - 1) / gradeMaxPoin;

				if (countGradePoin == 1 && gradePet < gradeMax)
				{
					gradeMaxPoin = gradeMaxPoin + 1;
					PlayerPrefs.SetFloat("GradePoinMaxPetEpic6", gradeMaxPoin);
					PlayerPrefs.SetFloat("GradePoinPetEpic6", 0);

					gradePet = gradePet + 1;
					PlayerPrefs.SetFloat(keyPetEpicGrade[5], gradePet);
				}
				StarInGradePet();
			}
			else if (epicPetNumb == 7)
			{
				// Epic pet 7: the same steps, with the PetEpic7 keys and index 6.
				PlayerPrefs.SetInt("EpicPet7", 1);
				IconPet.GetComponent<SpriteRenderer>().sprite = IconEpicPet[6];
				petNameText.text = petEpicName[6];


				if (PlayerPrefs.HasKey("GradePoinPetEpic7"))
				{
					gradePoin = PlayerPrefs.GetFloat("GradePoinPetEpic7");

					if (PlayerPrefs.GetFloat(keyPetEpicGrade[6]) < gradeMax)
					{
						gradePoin = gradePoin + 1;
						PlayerPrefs.SetFloat("GradePoinPetEpic7", gradePoin);
					}
				}
				else
				{
					gradePoin = 0;
					PlayerPrefs.SetFloat("GradePoinPetEpic7", gradePoin);
				}

				if (PlayerPrefs.HasKey("GradePoinMaxPetEpic7"))
				{
					gradeMaxPoin = PlayerPrefs.GetFloat("GradePoinMaxPetEpic7");
				}
				else
				{
					gradeMaxPoin = 2;
					PlayerPrefs.SetFloat("GradePoinMaxPetEpic7", gradeMaxPoin);
				}

				if (PlayerPrefs.HasKey(keyPetEpicGrade[6]))
				{
					gradePet = PlayerPrefs.GetFloat(keyPetEpicGrade[6]);
				}
				else
				{
					gradePet = 1;
					PlayerPrefs.SetFloat(keyPetEpicGrade[6], gradePet);
				}
				countGradePoin = gradePoin / gradeMaxPoin;
				startGradeIncrease = (gradePoin - 1) / gradeMaxPoin;

				if (countGradePoin == 1 && gradePet < gradeMax)
				{
					gradeMaxPoin = gradeMaxPoin + 1;
					PlayerPrefs.SetFloat("GradePoinMaxPetEpic7", gradeMaxPoin);
					PlayerPrefs.SetFloat("GradePoinPetEpic7", 0);

					gradePet = gradePet + 1;
					PlayerPrefs.SetFloat(keyPetEpicGrade[6], gradePet);
				}
				StarInGradePet();
			}
		}
		else if (classPet > 99)//Class Legend 1%
		{
			ClassImage.GetComponent<Image>().sprite = classImageSprite[3];

			// The upper bound is excluded, so 1 or 2. A non-zero legendPetNumb later selects the
			// second summon clip.
			legendPetNumb = Random.Range(1, 3);
			commonPetNumb = 0;
			rarePetNumb = 0;
			epicPetNumb = 0;

			if (legendPetNumb == 1)
			{
				// Legend pet 1: the same grade steps, with the LegendPet1 and PetLegend1 keys and
				// index 0.
				PlayerPrefs.SetInt("LegendPet1", 1);
				IconPet.GetComponent<SpriteRenderer>().sprite = IconLegendPet[0];
				petNameText.text = petLegendName[0];


				if (PlayerPrefs.HasKey("GradePoinPetLegend1"))
				{
					gradePoin = PlayerPrefs.GetFloat("GradePoinPetLegend1");

					if (PlayerPrefs.GetFloat(keyPetLegendGrade[0]) < gradeMax)
					{
						gradePoin = gradePoin + 1;
						PlayerPrefs.SetFloat("GradePoinPetLegend1", gradePoin);
					}
				}
				else
				{
					gradePoin = 0;
					PlayerPrefs.SetFloat("GradePoinPetLegend1", gradePoin);
				}

				if (PlayerPrefs.HasKey("GradePoinMaxPetLegend1"))
				{
					gradeMaxPoin = PlayerPrefs.GetFloat("GradePoinMaxPetLegend1");
				}
				else
				{
					gradeMaxPoin = 2;
					PlayerPrefs.SetFloat("GradePoinMaxPetLegend1", gradeMaxPoin);
				}

				if (PlayerPrefs.HasKey(keyPetLegendGrade[0]))
				{
					gradePet = PlayerPrefs.GetFloat(keyPetLegendGrade[0]);
				}
				else
				{
					gradePet = 1;
					PlayerPrefs.SetFloat(keyPetLegendGrade[0], gradePet);
				}
				countGradePoin = gradePoin / gradeMaxPoin;
				startGradeIncrease = (gradePoin - 1) / gradeMaxPoin;

				if (countGradePoin == 1 && gradePet < gradeMax)
				{
					gradeMaxPoin = gradeMaxPoin + 1;
					PlayerPrefs.SetFloat("GradePoinMaxPetLegend1", gradeMaxPoin);
					PlayerPrefs.SetFloat("GradePoinPetLegend1", 0);

					gradePet = gradePet + 1;
					PlayerPrefs.SetFloat(keyPetLegendGrade[0], gradePet);
				}
				StarInGradePet();
			}
			else if (legendPetNumb == 2)
			{
				// Legend pet 2: the same steps, with the PetLegend2 keys and index 1.
				PlayerPrefs.SetInt("LegendPet2", 1);
				IconPet.GetComponent<SpriteRenderer>().sprite = IconLegendPet[1];
				petNameText.text = petLegendName[1];


				if (PlayerPrefs.HasKey("GradePoinPetLegend2"))
				{
					gradePoin = PlayerPrefs.GetFloat("GradePoinPetLegend2");

					if (PlayerPrefs.GetFloat(keyPetLegendGrade[1]) < gradeMax)
					{
						gradePoin = gradePoin + 1;
						PlayerPrefs.SetFloat("GradePoinPetLegend2", gradePoin);
					}
				}
				else
				{
					gradePoin = 0;
					PlayerPrefs.SetFloat("GradePoinPetLegend2", gradePoin);
				}

				if (PlayerPrefs.HasKey("GradePoinMaxPetLegend2"))
				{
					gradeMaxPoin = PlayerPrefs.GetFloat("GradePoinMaxPetLegend2");
				}
				else
				{
					gradeMaxPoin = 2;
					PlayerPrefs.SetFloat("GradePoinMaxPetLegend2", gradeMaxPoin);
				}

				if (PlayerPrefs.HasKey(keyPetLegendGrade[1]))
				{
					gradePet = PlayerPrefs.GetFloat(keyPetLegendGrade[1]);
				}
				else
				{
					gradePet = 1;
					PlayerPrefs.SetFloat(keyPetLegendGrade[1], gradePet);
				}
				countGradePoin = gradePoin / gradeMaxPoin;
				startGradeIncrease = (gradePoin - 1) / gradeMaxPoin;

				if (countGradePoin == 1 && gradePet < gradeMax)
				{
					gradeMaxPoin = gradeMaxPoin + 1;
					PlayerPrefs.SetFloat("GradePoinMaxPetLegend2", gradeMaxPoin);
					PlayerPrefs.SetFloat("GradePoinPetLegend2", 0);

					gradePet = gradePet + 1;
					PlayerPrefs.SetFloat(keyPetLegendGrade[1], gradePet);
				}
				StarInGradePet();
			}
		}

		//Effect
		PanelSummonEffect.SetActive(true);
		// The same reveal as for crystal rolls; only the sound differs, by legendPetNumb.
		StartCoroutine(IconPetSummonDellay());
	}

	/// <summary>
	/// Closes the result panel and hides the icon, OK button, star animation and glow. The grade
	/// fields are left as they are, so Update keeps drawing the last state.
	/// </summary>
	public void ExitPanelSummonEffectButton()
	{
		buttonSound.GetComponent<AudioSource>().clip = buttonAudio;
		buttonSound.Play();

		// Steps 2 and 11, set by the forced summons, advance to 3 and 12 here; ExitPanelSummon
		// later moves 3 and 12 on to 4 and 13.
		int tutorial = PlayerPrefs.GetInt("Tutorial");
		if (tutorial == 2)
		{
			PlayerPrefs.SetInt("Tutorial", 3);
		}
		if (tutorial == 11)
		{
			PlayerPrefs.SetInt("Tutorial", 12);
		}

		PanelSummonEffect.SetActive(false);
		IconPetSummon.SetActive(false);
		ButtonOk.SetActive(false);
		StarGradePetIncrease.SetActive(false);
		// Turning the Animator off here pairs with the star coroutines turning it on again before
		// each trigger.
		StarGradePetIncrease.GetComponent<Animator>().enabled = false;
		// Clearing the flag allows the next reveal at grade 18 to pay its gem.
		dropGem = false;
		BarGradeFillGlow.SetActive(false);
	}

	/// <summary>
	/// Reveals a result on a fixed timeline: it hides the class image, name and bar; after 0.1 s
	/// plays the summon clip; at 0.8 s shows image, name and icon; at 1.3 s shows the bar; at 1.8 s
	/// starts the fill climb. It then handles a grade-up and a max-grade gem before showing
	/// ButtonOk.
	/// </summary>
	IEnumerator IconPetSummonDellay()
	{
		ClassImage.GetComponent<Image>().enabled = false;
		petNameText.GetComponent<Text>().enabled = false;
		BarGrade.SetActive(false);
		// Cleared so a previous grade-up no longer keeps the bar empty or freezes its text.
		gradeDecrease = false;
		yield return new WaitForSeconds(0.1f);

		// Sound plays only while the effect panel is up and ButtonOk hidden, so a reveal that
		// starts while OK is already showing stays silent.
		if (PanelSummonEffect.activeSelf && !ButtonOk.activeSelf)
		{
			// Non-legend results use summonAudio[0] and legend results summonAudio[1].
			if (legendPetNumb == 0)
			{
				buttonSound.GetComponent<AudioSource>().clip = summonAudio[0];
				buttonSound.Play();
			}
			else if (legendPetNumb > 0)
			{
				buttonSound.GetComponent<AudioSource>().clip = summonAudio[1];
				buttonSound.Play();
			}
		}
		
		
		yield return new WaitForSeconds(0.7f);
		ClassImage.GetComponent<Image>().enabled = true;
		petNameText.GetComponent<Text>().enabled = true;
		IconPetSummon.SetActive(true);

		yield return new WaitForSeconds(0.5f);
		BarGrade.SetActive(true);

		yield return new WaitForSeconds(0.5f);
		// Lets Update start raising the fill from startGradeIncrease toward countGradePoin.
		gradeIncrease = true;

		// Grade-up only: after a second of full bar the flags flip, so Update empties the bar and
		// stops rewriting the text. The text then shows 0 over the new maximum, for example 0/3
		// after reaching grade 2.
		if (countGradePoin == 1 && gradeIncrease)
		{
			yield return new WaitForSeconds(1f);
			gradeIncrease = false;
			gradeDecrease = true;
			BarCountGradePoinText.text = 0 + "/" + gradeMaxPoin;
		}

		yield return new WaitForSeconds(1f);

		// At grade 18 one gem is added per reveal while dropGem is false, including on the summon
		// whose grade-up reached 18. The balance is read after the 0.7 s wait, right before the
		// write.
		if (dropGem == false && gradePet == gradeMax)
		{
			dropGem = true;
			BarGradeFillGlow.SetActive(true);

			yield return new WaitForSeconds(0.7f);
			gem = PlayerPrefs.GetFloat("Gem");
			gem = gem + 1;
			PlayerPrefs.SetFloat("Gem", gem);

			// The spawned text gets score 1, matching the single gem added.
			GameObject DropItem = (GameObject)Instantiate(SpawnGemText, dropGemPos.position, Quaternion.identity);
			DropItem.GetComponent<SpawnText>().score = 1;
			yield return new WaitForSeconds(1f);
		}
		// ButtonOk appears 2.8 s after the start, or 3.8 s after a grade-up, with 1.7 s more when
		// a gem is paid.
		ButtonOk.SetActive(true);
	}

	/// <summary>
	/// Runs every frame while the screen is active. It refreshes both buy buttons from the stored
	/// balances, then draws the bar fill, the bar text and the three band stars from the fields the
	/// last roll and reveal left.
	/// </summary>
	void Update()
	{
		crystal = PlayerPrefs.GetFloat("Crystal");
		gem = PlayerPrefs.GetFloat("Gem");
		// Uses the same >= rule as the buy handlers: a balance exactly at the price shows the
		// affordable sprite.
		if (gem < gemSummonPrice)
		{
			buttonSummonCommonToLegend.GetComponent<Image>().sprite = ButtonSummonSprite[0];
		}
		else
		{
			buttonSummonCommonToLegend.GetComponent<Image>().sprite = ButtonSummonSprite[1];
		}
		if (crystal < crystalSummonPice)
		{
			buttonSummonCommonToEpic.GetComponent<Image>().sprite = ButtonSummonSprite[0];
		}
		else
		{
			buttonSummonCommonToEpic.GetComponent<Image>().sprite = ButtonSummonSprite[1];
		}

		// Three states: climbing (gradeIncrease only), emptied after a grade-up (gradeDecrease
		// only), and static at the pre-summon level otherwise.
		if (gradeIncrease && gradeDecrease == false)
		{
			if (startGradeIncrease < countGradePoin)
			{
				// The fill rises 0.8 per second. Each summon moves the bar by 1/gradeMaxPoin, at
				// most 0.5, so the climb takes at most 0.625 s, within the one second before a
				// full bar is emptied.
				startGradeIncrease = startGradeIncrease + 0.8f * Time.deltaTime;
				BarGradeFill.fillAmount = startGradeIncrease;
			}
			else
			{
				// Once the climb passes countGradePoin, the fill is pinned to the exact value.
				BarGradeFill.fillAmount = countGradePoin;
			}
		}
		else if (gradeDecrease == true && gradeIncrease == false)
		{
			// Holds the bar empty after a grade-up until the next reveal clears gradeDecrease.
			BarGradeFill.fillAmount = 0;
		}
		else
		{
			// Between a buy and the reveal's climb, the bar shows the level from before this
			// summon.
			BarGradeFill.fillAmount = startGradeIncrease;
		}

		// Checked after the fill branches, so at grade 18 the bar is full and labelled every frame
		// whatever the flags say.
		if (gradePet == gradeMax)
		{
			BarCountGradePoinText.text = " Grade Max ";
			BarGradeFill.fillAmount = 1;
		}
		else if (gradePet < gradeMax && gradeDecrease == false)
		{
			// The summon that fills the bar has already raised gradeMaxPoin, so it shows its points
			// over themselves, e.g. 2/2.
			BarCountGradePoinText.text = gradePoin + "/" + (countGradePoin == 1 ? gradePoin : gradeMaxPoin);
		}

		// Star1 to Star3 share one sprite per band of three grades, the first sprite of that band:
		// grade 8 is in the 7–9 band and uses StarGradePetSprite[6]. A grade of 0, before any
		// summon, falls in the first band.
		if (gradePet <= 3)
		{
			Star1.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[0];
			Star2.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[0];
			Star3.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[0];
		}
		else if (gradePet > 3 && gradePet <= 6)
		{
			Star1.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[3];
			Star2.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[3];
			Star3.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[3];
		}
		else if (gradePet > 6 && gradePet <= 9)
		{
			Star1.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[6];
			Star2.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[6];
			Star3.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[6];
		}
		else if (gradePet > 9 && gradePet <= 12)
		{
			Star1.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[9];
			Star2.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[9];
			Star3.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[9];
		}
		else if (gradePet > 12 && gradePet <= 15)
		{
			Star1.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[12];
			Star2.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[12];
			Star3.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[12];
		}
		else if (gradePet > 15 && gradePet <= 18)
		{
			Star1.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[15];
			Star2.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[15];
			Star3.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[15];
		}
	}

	/// <summary>
	/// Shows the star sprite for gradePet at index gradePet − 1, so grade 5 uses [4]. On a grade-up
	/// summon it first shows the previous grade's sprite and starts a coroutine that swaps in the
	/// animation after 2 s. The trigger number is ((gradePet − 1) mod 3) + 1, so grade 4 uses
	/// isStarGrade1 and grade 18 uses isStarGrade3.
	/// </summary>
	void StarInGradePet()
	{
		// Grade 1 never comes from a grade-up, so it has no animation branch.
		if (gradePet <= 1)//1
		{
			StarGradePet.SetActive(true);
			StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[0];
		}
		else if (gradePet == 2) //2
		{
			// Grade 2 reached on this summon: the grade 1 sprite stays until the isStarGrade2
			// animation replaces it.
			if (countGradePoin == 1)
			{
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[0];
				StartCoroutine(StarGradePetIncrease2Delay());
			}
			else
			{
				// Without a grade-up the increase object is hidden and the static star shown,
				// replacing an animation left by an earlier summon.
				StarGradePetIncrease.SetActive(false);
				StarGradePet.SetActive(true);
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[1];
			}
		}
		else if (gradePet == 3)//3
		{
			if (countGradePoin == 1)
			{
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[1];
				StartCoroutine(StarGradePetIncrease3Delay());
			}
			else
			{
				StarGradePetIncrease.SetActive(false);
				StarGradePet.SetActive(true);
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[2];
			}
		}
		else if (gradePet == 4)//4
		{
			// Grade 4 starts a new band, and its trigger number wraps back to 1.
			if (countGradePoin == 1)
			{
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[2];
				StartCoroutine(StarGradePetIncrease1Delay());
			}
			else
			{
				StarGradePetIncrease.SetActive(false);
				StarGradePet.SetActive(true);
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[3];
			}
		}
		else if (gradePet == 5)//5
		{
			if (countGradePoin == 1)
			{
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[3];
				StartCoroutine(StarGradePetIncrease2Delay());
			}
			else
			{
				StarGradePetIncrease.SetActive(false);
				StarGradePet.SetActive(true);
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[4];
			}
		}
		else if (gradePet == 6)//6
		{
			if (countGradePoin == 1)
			{
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[4];
				StartCoroutine(StarGradePetIncrease3Delay());
			}
			else
			{
				StarGradePetIncrease.SetActive(false);
				StarGradePet.SetActive(true);
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[5];
			}
		}
		else if (gradePet == 7)//7
		{
			if (countGradePoin == 1)
			{
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[5];
				StartCoroutine(StarGradePetIncrease1Delay());
			}
			else
			{
				StarGradePetIncrease.SetActive(false);
				StarGradePet.SetActive(true);
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[6];
			}
		}
		else if (gradePet == 8)//8
		{
			if (countGradePoin == 1)
			{
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[6];
				StartCoroutine(StarGradePetIncrease2Delay());
			}
			else
			{
				StarGradePetIncrease.SetActive(false);
				StarGradePet.SetActive(true);
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[7];
			}
		}
		else if (gradePet == 9)//9
		{
			if (countGradePoin == 1)
			{
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[7];
				StartCoroutine(StarGradePetIncrease3Delay());
			}
			else
			{
				StarGradePetIncrease.SetActive(false);
				StarGradePet.SetActive(true);
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[8];
			}
		}
		else if (gradePet == 10)//10
		{
			if (countGradePoin == 1)
			{
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[8];
				StartCoroutine(StarGradePetIncrease1Delay());
			}
			else
			{
				StarGradePetIncrease.SetActive(false);
				StarGradePet.SetActive(true);
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[9];
			}
		}
		else if (gradePet == 11)//11
		{
			if (countGradePoin == 1)
			{
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[9];
				StartCoroutine(StarGradePetIncrease2Delay());
			}
			else
			{
				StarGradePetIncrease.SetActive(false);
				StarGradePet.SetActive(true);
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[10];
			}
		}
		else if (gradePet == 12)//12
		{
			if (countGradePoin == 1)
			{
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[10];
				StartCoroutine(StarGradePetIncrease3Delay());
			}
			else
			{
				StarGradePetIncrease.SetActive(false);
				StarGradePet.SetActive(true);
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[11];
			}
		}
		else if (gradePet == 13)//13
		{
			if (countGradePoin == 1)
			{
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[11];
				StartCoroutine(StarGradePetIncrease1Delay());
			}
			else
			{
				StarGradePetIncrease.SetActive(false);
				StarGradePet.SetActive(true);
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[12];
			}
		}
		else if (gradePet == 14)
		{
			if (countGradePoin == 1)
			{
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[12];
				StartCoroutine(StarGradePetIncrease2Delay());
			}
			else
			{
				StarGradePetIncrease.SetActive(false);
				StarGradePet.SetActive(true);
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[13];
			}
		}
		else if (gradePet == 15)//15
		{
			if (countGradePoin == 1)
			{
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[13];
				StartCoroutine(StarGradePetIncrease3Delay());
			}
			else
			{
				StarGradePetIncrease.SetActive(false);
				StarGradePet.SetActive(true);
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[14];
			}
		}
		else if (gradePet == 16)
		{
			if (countGradePoin == 1)
			{
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[14];
				StartCoroutine(StarGradePetIncrease1Delay());
			}
			else
			{
				StarGradePetIncrease.SetActive(false);
				StarGradePet.SetActive(true);
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[15];
			}
		}
		else if (gradePet == 17)//17
		{
			if (countGradePoin == 1)
			{
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[15];
				StartCoroutine(StarGradePetIncrease2Delay());
			}
			else
			{
				StarGradePetIncrease.SetActive(false);
				StarGradePet.SetActive(true);
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[16];
			}
		}
		else if (gradePet == 18)//18
		{
			// Reaching grade 18 animates with isStarGrade3; a later summon at grade 18 shows
			// StarGradePetSprite[17] directly.
			if (countGradePoin == 1)
			{
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[16];
				StartCoroutine(StarGradePetIncrease3Delay());
			}
			else
			{
				StarGradePetIncrease.SetActive(false);
				StarGradePet.SetActive(true);
				StarGradePet.GetComponent<SpriteRenderer>().sprite = StarGradePetSprite[17];
			}
		}
	}

	/// <summary>
	/// The three star coroutines differ only in the trigger name. They start in the same frame as
	/// the reveal, so the 2 s wait ends 0.2 s after the bar starts climbing; then they hide the
	/// static star, enable the Animator and fire the trigger.
	/// </summary>
	IEnumerator StarGradePetIncrease1Delay()
	{
		yield return new WaitForSeconds(2f);
		StarGradePet.SetActive(false);

		StarGradePetIncrease.SetActive(true);
		StarGradePetIncrease.GetComponent<Animator>().enabled = true;
		Animator StarGradePetIncrease1 = StarGradePetIncrease.GetComponent<Animator>();
		StarGradePetIncrease1.SetTrigger("isStarGrade1");
	}
	IEnumerator StarGradePetIncrease2Delay()
	{
		yield return new WaitForSeconds(2f);
		StarGradePet.SetActive(false);

		StarGradePetIncrease.SetActive(true);
		StarGradePetIncrease.GetComponent<Animator>().enabled = true;
		Animator StarGradePetIncrease2 = StarGradePetIncrease.GetComponent<Animator>();
		StarGradePetIncrease2.SetTrigger("isStarGrade2");
	}
	IEnumerator StarGradePetIncrease3Delay()
	{
		yield return new WaitForSeconds(2f);
		StarGradePet.SetActive(false);

		StarGradePetIncrease.SetActive(true);
		StarGradePetIncrease.GetComponent<Animator>().enabled = true;
		Animator StarGradePetIncrease3 = StarGradePetIncrease.GetComponent<Animator>();
		StarGradePetIncrease3.SetTrigger("isStarGrade3");
	}
}
