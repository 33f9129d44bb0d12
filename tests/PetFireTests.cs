using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PetFireTests : Scene
{
	[Fact]
	public void PetHoldsFireWithNoLivingTarget ()
	{
		TextWriter console = Console.Error;
		try {
			foreach (Func<MonoBehaviour> make in PetTargetTests.ShootingPets) {
				EngineHost.Clear ();
				StringWriter errors = new StringWriter ();
				Console.SetError (errors);
				PlayerPrefs.SetInt ("Battle", 1);
				PlayerPrefs.SetInt ("Wave", 10);
				// One shot prefab that serves every pet's beam and skill.
				GameObject shot = Prefab ("Beam", "Beam");
				shot.AddComponent<CircleCollider2D> ();
				shot.AddComponent<BeamManager> ();
				shot.AddComponent<BeamDemagePercentage> ();
				shot.AddComponent<ExplosionBuffDemageNearby> ();
				shot.AddComponent<BuffDemageArea> ();
				shot.AddComponent<ExplosionBuffReduceSpeedNearby> ();
				Make ("WaterCollider", null, shot).AddComponent<BeamManager> ();
				Rigidbody2D body = shot.AddComponent<Rigidbody2D> ();
				MonoBehaviour pet = make ();
				CombatTests.Inspect (pet, ("Beam", body), ("BeamSkill", body), ("attackSkillSpeed", 2));
				string name = pet.name;
				// A freeze-boss shot holds the pet while an enemy walks in (the turret and BuffDemageNearby, which ignore it, take the enemy as target).
				pet.GetComponent<PetParameter> ().attackFreeze = true;
				EnemyController dying = CombatTests.Enemy ("Dying", new Vector3 (1, -1, 0));
				Run (0.1f);
				CombatTests.Meet (pet, dying);
				// Another pet kills it at once; its body vanishes a frame later, before its exit comes; the thaw follows.
				dying.hp = 0;
				Run (0.1f);
				UnityEngine.Object.Destroy (dying.gameObject);
				pet.GetComponent<PetParameter> ().attackFreeze = false;
				// Both the shot (1 s) and the skill (2 s) fall due with no one to aim at: nothing fires, nothing breaks.
				Assert.True (CombatTests.RunUntil (() => GameObject.Find ("Beam(Clone)") != null, 2.5f) > 2.45f, name);
				Assert.True (errors.ToString () == "", name + ": " + errors);

				EnemyController living = CombatTests.Enemy ("Living", new Vector3 (1, -1, 0));
				living.hpHigh = true;
				Run (0.1f);
				CombatTests.Meet (pet, living);
				CombatTests.Meet (pet, dying, "OnTriggerExit2D");
				// The waiting shot goes off at the living enemy after its wind-up.
				Assert.InRange (CombatTests.RunUntil (() => GameObject.Find ("Beam(Clone)") != null, 1f), 0.3f, 0.6f);
				Assert.True (errors.ToString () == "", name + ": " + errors);
			}
		} finally {
			Console.SetError (console);
		}
	}
}
