using System;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CombatTests : Scene
{
	/// <summary>Sets the named public fields that the component has, as the Inspector would.</summary>
	static void Inspect (object component, params (string name, object value)[] fields)
	{
		foreach ((string name, object value) in fields) {
			var field = component.GetType ().GetField (name);
			if (field != null) field.SetValue (component, value is IConvertible && field.FieldType.IsPrimitive ? Convert.ChangeType (value, field.FieldType) : value);
		}
	}

	/// <summary>A pet as its prefab holds it: controller, PetParameter, sound, trigger circle, Spine
	/// child, a hidden "RangeOfAttack" ring, the turret aim with its shooting point, level and price
	/// texts; its saved keys are named after it.</summary>
	static T Pet<T> (string name, Vector3 position = default) where T : MonoBehaviour, new()
	{
		GameObject pet = Make (name, "Pet");
		pet.transform.position = position;
		PetParameter parameter = pet.AddComponent<PetParameter> ();
		parameter.namePet = name;
		parameter.classPet = 2;
		parameter.keyPetGrade = name + " Grade";
		parameter.skillInfo = name + " skill";
		parameter.keyPetOnFloor = name + " On Floor";
		parameter.keyFloorNumbPet = name + " Floor";
		pet.AddComponent<AudioSource> ();
		pet.AddComponent<CircleCollider2D> ();
		GameObject spine = Make ("Spine", null, pet);
		spine.AddComponent<SkeletonAnimation> ();
		GameObject ring = Make ("RangeOfAttack", null, pet);
		ring.AddComponent<Animator> ();
		ring.SetActive (false);
		GameObject aim = Make ("TurretAim", null, pet);
		T controller = pet.AddComponent<T> ();
		Inspect (controller, ("namePet", name), ("classPet", 2), ("skillPet", name + " skill"), ("keyPetGrade", name + " Grade"),
			("keyPetLevel", name + " Level"), ("keyPriceLevelUp", name + " Price"), ("keyPetPowerUp", name + " Power"),
			("keyPercentageBuffSpeed", name + " Percentage"), ("keyPercentageBuffAttack", name + " Percentage"),
			("startPriceLevelUp", 100), ("increasePriceLevelUp", 50), ("startAtkPower", 10), ("attackSpeed", 1),
			("attackSkillSpeed", 100), ("rotateSpeed", 360), ("shootingRange", 2),
			("levelText", Make<Text> ("LevelText", null, pet)), ("priceLevelUpText", Make<Text> ("PriceText", null, pet)),
			("SkillAura", Prefab ("SkillAura")), ("CharacterSpine", spine), ("TurretAim", aim),
			("ShootingPos", Make ("ShootingPos", null, aim).transform));
		return controller;
	}

	/// <summary>The status board, hidden until a pet fills it.</summary>
	static StatusBoard Board ()
	{
		StatusBoard board = Make<StatusBoard> ("BoardStatus", "BoardStatus");
		Text Line (string name) { Text t = Make<Text> (name, null, board.gameObject); t.enabled = false; return t; }
		board.namePetText = Line ("Name");
		board.levelPetText = Line ("Level");
		board.powerPetText = Line ("Power");
		board.speedPetText = Line ("Speed");
		board.skillPetText = Line ("Skill");
		board.ClassPetImage = Make<Image> ("Class", null, board.gameObject).gameObject;
		board.GradePetImage = Make<Image> ("Grade", null, board.gameObject).gameObject;
		board.ClassPetSprite = Array.ConvertAll (new int[5], i => new Sprite ());
		board.GradePetSprite = Array.ConvertAll (new int[18], i => new Sprite ());
		return board;
	}

	static GameObject TextPrefab (string name, bool dropItem)
	{
		GameObject prefab = Prefab (name);
		SpawnText spawn = prefab.AddComponent<SpawnText> ();
		spawn.spawnText = prefab.AddComponent<Text> ();
		spawn.dropItem = dropItem;
		return prefab;
	}

	/// <summary>An enemy as the spawner sets it: tagged "Enemy", a collider, its hp bar and texts.</summary>
	static EnemyController Enemy (string name, Vector3 position = default)
	{
		EnemyController enemy = Make<EnemyController> (name, "Enemy");
		enemy.transform.position = position;
		enemy.gameObject.AddComponent<CircleCollider2D> ();
		enemy.barFill = Make<Image> ("Bar", null, enemy.gameObject);
		enemy.SpawnText = TextPrefab ("SpawnText", false);
		enemy.SpawnCoinText = TextPrefab ("SpawnCoin", true);
		enemy.SpawnCrystalText = TextPrefab ("SpawnCrystal", true);
		enemy.SpawnGemText = TextPrefab ("SpawnGem", true);
		return enemy;
	}

	/// <summary>Two colliders meet: the engine tells both objects.</summary>
	static void Meet (Component a, Component b, string message = "OnTriggerEnter2D")
	{
		a.gameObject.SendMessage (message, b.GetComponent<Collider2D> ());
		b.gameObject.SendMessage (message, a.GetComponent<Collider2D> ());
	}

	/// <summary>A pet's beam of the given attack hits the enemy.</summary>
	static BeamManager Hit (EnemyController enemy, float attack, float percentageIncreaseDemage = 0)
	{
		BeamManager beam = Make<BeamManager> ("Beam", "Beam");
		beam.gameObject.AddComponent<CircleCollider2D> ();
		beam.atkBeam = attack;
		beam.percentageIncreaseDemage = percentageIncreaseDemage;
		EngineHost.RunFrame (0.01f);
		Meet (beam, enemy);
		return beam;
	}

	/// <summary>Runs frames of 0.1 s until found is not null (at most limit seconds); gives the seconds run.</summary>
	static float RunUntil (Func<bool> found, float limit)
	{
		float t = 0;
		while (!found () && t < limit) { EngineHost.RunFrame (0.1f); t += 0.1f; }
		return t;
	}

	[Fact]
	public void J19_PetLevelUpAndStatus ()
	{
		Func<MonoBehaviour>[] pets = {
			() => Pet<PetControllerBuffDemageAttack> ("BuffDemageAttack"),
			() => Pet<PetControllerBuffDemageNearby> ("BuffDemageNearby"),
			() => Pet<PetControllerBuffDemageNearbyEpic1> ("BuffDemageNearbyEpic1"),
			() => Pet<PetControllerBuffReduceDefense> ("BuffReduceDefense"),
			() => Pet<PetControllerBuffSpeed> ("BuffSpeed"),
			() => Pet<PetControllerBuffSpeedNearby> ("BuffSpeedNearby"),
			() => Pet<PetControllerBuffSpeedNearbyEpic6> ("BuffSpeedNearbyEpic6"),
			() => Pet<PetControllerBuffSpeedNearbyLegend2> ("BuffSpeedNearbyLegend2"),
			() => Pet<PetControllerDemageByPercentage> ("DemageByPercentage"),
			() => Pet<PetControllerIncreaseDemageAttack> ("IncreaseDemageAttack"),
			() => Pet<PetControllerPetLegend1> ("PetLegend1"),
			() => Pet<PetControllerTotemEpic3> ("TotemEpic3"),
			() => Pet<PetControllerTotemEpic4> ("TotemEpic4"),
			() => Pet<PetTurretController> ("Turret"),
		};
		foreach (Func<MonoBehaviour> make in pets) {
			EngineHost.Clear ();
			StatusBoard board = Board ();
			GameObject otherRing = Make ("RangeOfAttack", null, Make ("OtherPet", "Pet"));
			otherRing.AddComponent<Animator> ();
			dynamic pet = make ();
			string name = ((Component)pet).name;
			PlayerPrefs.SetFloat ("Coin", 130f);
			PlayerPrefs.SetFloat (name + " Power", 40f);
			PlayerPrefs.SetInt (name + " Price", 100);
			PlayerPrefs.SetInt (name + " Level", 3);
			// The summon writes the grade as a float (issue 4, mend 8).
			PlayerPrefs.SetFloat (name + " Grade", 1f);
			Run (0.2f);
			Assert.Equal ("Lv3", (string)pet.levelText.text);
			Assert.Equal ("100", (string)pet.priceLevelUpText.text);

			pet.ButtonLevelUp ();
			Run (0.2f);
			Assert.Equal ("Lv4", (string)pet.levelText.text);
			Assert.Equal ("150", (string)pet.priceLevelUpText.text);
			Assert.Equal (30f, PlayerPrefs.GetFloat ("Coin"));
			Assert.Equal (4, PlayerPrefs.GetInt (name + " Level"));
			Assert.Equal (150, PlayerPrefs.GetInt (name + " Price"));

			pet.ButtonLevelUp ();
			Run (0.2f);
			Assert.Equal ("Lv4", (string)pet.levelText.text);
			Assert.Equal (30f, PlayerPrefs.GetFloat ("Coin"));
			Assert.Equal (150, PlayerPrefs.GetInt (name + " Price"));

			pet.ButtonStatus ();
			Run (0.3f);
			Assert.True (board.namePetText.enabled, name);
			Assert.Equal (name, board.namePetText.text);
			Assert.Equal ("Lv. 4", board.levelPetText.text);
			// The percentage pet shows its power in the skill line instead.
			Assert.Equal (name == "DemageByPercentage" ? "0" : "40", board.powerPetText.text);
			Assert.Equal ("Fast", board.speedPetText.text);
			Assert.Equal (1f, board.gradePetNumb);
			Assert.Same (board.GradePetSprite[0], board.GradePetImage.GetComponent<Image> ().sprite);
			GameObject ring = ((Component)pet).transform.Find ("RangeOfAttack").gameObject;
			Assert.True (ring.activeSelf, name);
			Assert.True (ring.GetComponent<Animator> ().enabled);
			Assert.False (otherRing.activeSelf);
		}
	}
}
