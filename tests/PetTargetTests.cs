using System;
using UnityEngine;
using Xunit;

public class PetTargetTests : Scene
{
	/// <summary>The twelve pets that aim at enemies and shoot.</summary>
	internal static readonly Func<MonoBehaviour>[] ShootingPets = {
		() => CombatTests.Pet<PetControllerBuffDemageAttack> ("BuffDemageAttack"),
		() => CombatTests.Pet<PetControllerBuffDemageNearby> ("BuffDemageNearby"),
		() => CombatTests.Pet<PetControllerBuffDemageNearbyEpic1> ("BuffDemageNearbyEpic1"),
		() => CombatTests.Pet<PetControllerBuffReduceDefense> ("BuffReduceDefense"),
		() => CombatTests.Pet<PetControllerBuffSpeed> ("BuffSpeed"),
		() => CombatTests.Pet<PetControllerBuffSpeedNearby> ("BuffSpeedNearby"),
		() => CombatTests.Pet<PetControllerBuffSpeedNearbyEpic6> ("BuffSpeedNearbyEpic6"),
		() => CombatTests.Pet<PetControllerBuffSpeedNearbyLegend2> ("BuffSpeedNearbyLegend2"),
		() => CombatTests.Pet<PetControllerDemageByPercentage> ("DemageByPercentage"),
		() => CombatTests.Pet<PetControllerIncreaseDemageAttack> ("IncreaseDemageAttack"),
		() => CombatTests.Pet<PetControllerPetLegend1> ("PetLegend1"),
		() => CombatTests.Pet<PetTurretController> ("Turret"),
	};

	static GameObject Target (MonoBehaviour pet)
	{
		return (GameObject)pet.GetType ().GetField ("target", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue (pet);
	}

	[Fact]
	public void PetTargets_WeakestLivingEnemy ()
	{
		foreach (Func<MonoBehaviour> make in ShootingPets) {
			EngineHost.Clear ();
			MonoBehaviour pet = make ();
			string name = pet.name;
			EnemyController[] e = Array.ConvertAll (new[] { "Shot", "Dead", "Gone", "A", "B", "C" }, n => CombatTests.Enemy (n));
			Run (0.1f);
			float[] hp = { 50, 0, 1, 30, 10, 20 };
			for (int i = 0; i < e.Length; i++) {
				e[i].hp = hp[i];
				CombatTests.Meet (pet, e[i]);
			}
			// The first target and a weaker listed enemy are destroyed in range; a dead one is listed.
			UnityEngine.Object.Destroy (e[0].gameObject);
			UnityEngine.Object.Destroy (e[2].gameObject);
			Run (0.2f);
			// The pet turns to the weakest living enemy, B.
			Assert.True (Target (pet) == e[4].gameObject, name);
			// A leaves: the pet keeps B; B leaves: it takes C.
			CombatTests.Meet (pet, e[3], "OnTriggerExit2D");
			Assert.True (Target (pet) == e[4].gameObject, name);
			CombatTests.Meet (pet, e[4], "OnTriggerExit2D");
			Assert.True (Target (pet) == e[5].gameObject, name);
			// C leaves with no living enemy left: the pet aims at nobody.
			CombatTests.Meet (pet, e[5], "OnTriggerExit2D");
			Assert.True (Target (pet) == null, name);
		}
	}
}
