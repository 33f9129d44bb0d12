/*
 * Checks, for ten buffing pet controllers, that attack power and attack interval follow totem and
 * potion buffs and return exactly to the unbuffed values when the buffs end, and that a level-up
 * at grade 3 scales attack by grade and boost. The same grade rule is then checked on two totems
 * and a collection icon. Each pet is built fresh after the engine is cleared, its stats are seeded
 * through PlayerPrefs keys prefixed by its name, and frames run before every assertion so the
 * controllers can react.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PetBuffTests : Scene
{
	/// <summary>
	/// Factories rather than instances, so each loop pass builds a new pet after the engine is
	/// cleared. The list is ShootingPets without BuffDemageNearby and the turret, and each string
	/// is the name the PlayerPrefs keys are built from.
	/// </summary>
	static readonly Func<MonoBehaviour>[] BuffedPets = {
		() => CombatTests.Pet<PetControllerBuffDemageAttack> ("BuffDemageAttack"),
		() => CombatTests.Pet<PetControllerBuffDemageNearbyEpic1> ("BuffDemageNearbyEpic1"),
		() => CombatTests.Pet<PetControllerBuffReduceDefense> ("BuffReduceDefense"),
		() => CombatTests.Pet<PetControllerBuffSpeed> ("BuffSpeed"),
		() => CombatTests.Pet<PetControllerBuffSpeedNearby> ("BuffSpeedNearby"),
		() => CombatTests.Pet<PetControllerBuffSpeedNearbyEpic6> ("BuffSpeedNearbyEpic6"),
		() => CombatTests.Pet<PetControllerBuffSpeedNearbyLegend2> ("BuffSpeedNearbyLegend2"),
		() => CombatTests.Pet<PetControllerDemageByPercentage> ("DemageByPercentage"),
		() => CombatTests.Pet<PetControllerIncreaseDemageAttack> ("IncreaseDemageAttack"),
		() => CombatTests.Pet<PetControllerPetLegend1> ("PetLegend1"),
	};

	[Fact]
	public void BuffsThatEnd_GiveTheUnbuffedAttackAndIntervalBack ()
	{
		foreach (Func<MonoBehaviour> make in BuffedPets) {
			EngineHost.Clear ();
			// dynamic lets one loop read and set AtkPower, attackSpeed and ButtonLevelUp on every
			// controller type, since the factory types each pet only as MonoBehaviour.
			dynamic pet = make ();
			string name = ((Component)pet).name;
			PlayerPrefs.SetFloat (name + " Power", 40f);
			PlayerPrefs.SetFloat (name + " Grade", 1f);
			pet.attackSpeed = 2f;
			PetParameter parameter = ((Component)pet).GetComponent<PetParameter> ();
			// One run first, so the pet takes up its seeded power, grade and interval before any
			// buff is switched on.
			Run (0.1f);
			// A totem raises attack by 30 % and cuts the interval by 25 %.
			parameter.buffBoostAttack = parameter.buffAttackSpeedUp = true;
			parameter.percentageBuffBoostAttack = 30f;
			parameter.percentageBuffAttackSpeed = 25f;
			Run (0.1f);
			// 40 raised by 30 % is 52, and a 2 s interval cut by 25 % is 1.5 s; both checks allow
			// a small tolerance.
			Assert.Equal (52f, (float)pet.AtkPower, 3);
			Assert.Equal (1.5f, (float)pet.attackSpeed, 3);
			// The totem goes: the pet is back to 40 and 2 s.
			parameter.buffBoostAttack = parameter.buffAttackSpeedUp = false;
			Run (0.1f);
			// Exact equality, unlike the tolerant checks above: ending a buff must give back
			// exactly 40 and 2.
			Assert.True (40f == (float)pet.AtkPower, name);
			Assert.True (2f == (float)pet.attackSpeed, name);

			// A potion adds 50 % while one is held, and a later potion counts again.
			foreach ((float potions, float attack) in new[] { (1f, 60f), (0f, 40f), (1f, 60f) }) {
				// Each pair is a potion count and the attack expected after a run: 40 plus 50 % is
				// 60.
				PlayerPrefs.SetFloat ("AttackBoostBuff", potions);
				Run (0.1f);
				Assert.True (attack == (float)pet.AtkPower, name + " " + potions);
			}
		}
	}

	[Fact]
	public void LevelUp_AtGrade3_RaisesTheGradeAndBoostBonusesToo ()
	{
		foreach (Func<MonoBehaviour> make in BuffedPets) {
			EngineHost.Clear ();
			dynamic pet = make ();
			string name = ((Component)pet).name;
			PlayerPrefs.SetFloat ("Coin", 1000f);
			PlayerPrefs.SetFloat (name + " Power", 40f);
			PlayerPrefs.SetFloat (name + " Grade", 3f);
			PlayerPrefs.SetFloat ("PercentageMonsterAttackBoost", 10f);
			pet.lvUpAtkPower = 10f;
			Run (0.2f);
			pet.ButtonLevelUp ();
			// For the percentage pet, 50 plus the grade's 2 plus the boost's 5 is 57; for the
			// others, 50 doubled is 100, plus 5 is 105.
			Run (0.2f);
			// Base 40, level 2 adds 10, grade 3 doubles the 50, the 10 % boost of 50 adds 5.
			// The percentage pet's grade adds a flat 2.
			Assert.True ((name == "DemageByPercentage" ? 57f : 105f) == (float)pet.AtkPower, name);
		}

		// The attack totem: base 15 %, level 2 adds 1, grade 3 adds 20 % of 16; the speed totem: base 2 %, 20 % of 3.
		EngineHost.Clear ();
		PlayerPrefs.SetFloat ("Coin", 1000f);
		PetControllerTotemEpic4 totem = CombatTests.Totem<PetControllerTotemEpic4> ("AttackTotem", Vector3.zero);
		PetControllerTotemEpic3 speedTotem = CombatTests.Totem<PetControllerTotemEpic3> ("SpeedTotem", Vector3.right);
		PlayerPrefs.SetFloat ("AttackTotem Grade", 3f);
		PlayerPrefs.SetFloat ("SpeedTotem Grade", 3f);
		totem.lvUpPercentageBuffAttack = speedTotem.lvUpPercentageBuffSpeed = 1f;
		Run (0.2f);
		totem.ButtonLevelUp ();
		speedTotem.ButtonLevelUp ();
		Run (0.2f);
		// Attack totem: 15 + 1 = 16, and 20 % of 16 is 3.2, giving 19.2. Speed totem: 2 + 1 = 3,
		// plus 0.6, giving 3.6.
		Assert.Equal (19.2f, totem.percentageBuffAttack, 3);
		Assert.Equal (3.6f, speedTotem.percentageBuffSpeed, 3);

		// The collection's speed totem icon: base 2 %, level 6 adds 2.5, grade 3 adds 20 % of 4.5.
		EngineHost.Clear ();
		PlayerPrefs.SetInt ("LevelPetEpic3", 5);
		PlayerPrefs.SetFloat ("GradePetEpic3", 3f);
		ButtonIconPetTotem icon = Make<ButtonIconPetTotem> ("IconEpicPet3");
		icon.keyPetLevel = "LevelPetEpic3";
		icon.keyPetPower = "PowerPetEpic3";
		icon.keyPetGrade = "GradePetEpic3";
		icon.keyPercentageBuffSpeed = "PercentageBuffSpeedEpic3";
		icon.lvUpPercentageBuffSpeed = 0.5f;
		icon.StarGrade = Make<Image> ("StarGrade", parent: icon.gameObject);
		icon.starGrade = Array.ConvertAll (new int[18], i => new Sprite ());
		Run (0.2f);
		// The level changes while the icon is already running, so the check shows it picks up the
		// new level: 20 % of 4.5 is 0.9, giving 5.4.
		PlayerPrefs.SetInt ("LevelPetEpic3", 6);
		Run (0.2f);
		Assert.Equal (5.4f, icon.percentageBuffSpeed, 3);
	}
}
