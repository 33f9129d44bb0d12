/*
 * Drives the pet, enemy, beam, totem and status-board scripts through scripted frames, then checks
 * the prefs, fields, texts and objects those scripts leave behind. Builders such as Pet, Totem,
 * Enemy and Walker assemble each object with the children and public fields its script is given.
 * They name its PlayerPrefs keys after the object, so a test can preset them. A test sets prefs
 * and builds objects, lets a first Run or RunFrame pass, then delivers contacts with Meet or Hit
 * and advances time. RunUntil measures how long a condition takes to hold, and the enemy tests use
 * it too.
 */
using System;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CombatTests : Scene
{
	/// <summary>Sets the named public fields that the component has, as the Inspector would.</summary>
	internal static void Inspect (object component, params (string name, object value)[] fields)
	{
		// Names the component's type lacks as public fields are skipped, so one list can go to
		// every pet type, whatever subset of these fields it declares.
		foreach ((string name, object value) in fields) {
			System.Reflection.FieldInfo field = component.GetType ().GetField (name);
			// Convert.ChangeType turns a boxed int such as 100 into 100f when the field is a
			// float, because SetValue throws on a mismatched primitive. References such as Text or
			// GameObject pass through unchanged.
			if (field != null) field.SetValue (component, value is IConvertible && field.FieldType.IsPrimitive ? Convert.ChangeType (value, field.FieldType) : value);
		}
	}

	/// <summary>A pet as its prefab holds it: controller, PetParameter, sound, trigger circle, Spine
	/// child, a hidden "RangeOfAttack" ring, the turret aim with its shooting point, level and price
	/// texts; its saved keys are named after it.</summary>
	internal static T Pet<T> (string name, Vector3 position = default) where T : MonoBehaviour, new()
	{
		GameObject pet = Make (name, "Pet");
		pet.transform.position = position;
		// The PetParameter keys are the pet's name plus " Grade", " On Floor" and " Floor". A pet
		// named "Pet" therefore reads "Pet Grade", which the tests preset.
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
		// The ring starts hidden; the status tests check that ButtonStatus shows it.
		GameObject ring = Make ("RangeOfAttack", null, pet);
		ring.AddComponent<Animator> ();
		ring.SetActive (false);
		GameObject aim = Make ("TurretAim", null, pet);
		// The controller is added after the Spine child, ring and aim because the fields filled
		// below point at them.
		T controller = pet.AddComponent<T> ();
		// Both percentage keys map to the same name + " Percentage", so a totem named "SpeedTotem"
		// reads "SpeedTotem Percentage" for either buff. A start price of 100 growing by 50
		// matches the 100 and 150 price texts in J19. ShootingPos is a child of the aim, so it
		// turns with it.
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
		// Every text line starts disabled, so an enabled name line shows that a pet filled the
		// board.
		StatusBoard board = Make<StatusBoard> ("BoardStatus", "BoardStatus");
		Text Line (string name) { Text t = Make<Text> (name, null, board.gameObject); t.enabled = false; return t; }
		board.namePetText = Line ("Name");
		board.levelPetText = Line ("Level");
		board.powerPetText = Line ("Power");
		board.speedPetText = Line ("Speed");
		board.skillPetText = Line ("Skill");
		board.ClassPetImage = Make<Image> ("Class", null, board.gameObject).gameObject;
		board.GradePetImage = Make<Image> ("Grade", null, board.gameObject).gameObject;
		// new int[5] only sets the length: five class sprites and eighteen grade sprites, each a
		// separate instance so Assert.Same can tell which index a grade picked.
		board.ClassPetSprite = Array.ConvertAll (new int[5], i => new Sprite ());
		board.GradePetSprite = Array.ConvertAll (new int[18], i => new Sprite ());
		return board;
	}

	/// <summary>An enemy as the spawner sets it: tagged "Enemy", a collider, its hp bar and texts.</summary>
	internal static EnemyController Enemy (string name, Vector3 position = default)
	{
		// Each floating-text prefab carries a SpawnText whose spawnText is a Text on the prefab
		// itself. dropItem is false only for the damage text and true for coin, crystal and gem.
		GameObject TextPrefab (string prefabName, bool dropItem)
		{
			GameObject prefab = Prefab (prefabName);
			SpawnText spawn = prefab.AddComponent<SpawnText> ();
			spawn.spawnText = prefab.AddComponent<Text> ();
			spawn.dropItem = dropItem;
			return prefab;
		}
		EnemyController enemy = Make<EnemyController> (name, "Enemy");
		enemy.transform.position = position;
		// The enemy's saved key becomes name + " Seen".
		enemy.keyEnemy = name + " Seen";
		enemy.gameObject.AddComponent<CircleCollider2D> ();
		enemy.barFill = Make<Image> ("Bar", null, enemy.gameObject);
		enemy.SpawnText = TextPrefab ("SpawnText", false);
		enemy.SpawnCoinText = TextPrefab ("SpawnCoin", true);
		enemy.SpawnCrystalText = TextPrefab ("SpawnCrystal", true);
		enemy.SpawnGemText = TextPrefab ("SpawnGem", true);
		return enemy;
	}

	/// <summary>Two colliders meet: the engine tells both objects.</summary>
	internal static void Meet (Component a, Component b, string message = "OnTriggerEnter2D")
	{
		// Each side receives the other's Collider2D. Unlike the enemy tests' Meet, this one sends
		// even when a collider is switched off.
		a.gameObject.SendMessage (message, b.GetComponent<Collider2D> ());
		b.gameObject.SendMessage (message, a.GetComponent<Collider2D> ());
	}

	/// <summary>An enemy that walks the path from StartPos1/StartPos2.</summary>
	static EnemyController Walker (string name)
	{
		// A low-hp, medium-speed enemy with a PathFinderEnemyCommon; the tests read walk and death
		// animation names from its Spine child.
		EnemyController enemy = Enemy (name);
		enemy.hpLow = true;
		enemy.speedMedium = true;
		enemy.gameObject.AddComponent<PathFinderEnemyCommon> ().SpineCharacter = Make<SkeletonAnimation> ("Spine", null, enemy.gameObject);
		return enemy;
	}

	static void StartPositions ()
	{
		// Both start points are the same spot, three units left of the origin. A walker leaves the
		// origin whichever one it picks, and J25 checks that it moved off zero.
		Make ("StartPos1").transform.position = new Vector3 (-3, 0, 0);
		Make ("StartPos2").transform.position = new Vector3 (-3, 0, 0);
	}

	/// <summary>A pet's beam of the given attack hits each enemy (the beams start one frame before).</summary>
	static void Hit (float attack, float percentageIncreaseDemage, params EnemyController[] enemies)
	{
		// Array.ConvertAll makes one beam per enemy, in the same order, so beams[i] later meets
		// only enemies[i].
		BeamManager[] beams = Array.ConvertAll (enemies, e => Make<BeamManager> ("Beam", "Beam"));
		foreach (BeamManager beam in beams) {
			beam.gameObject.AddComponent<CircleCollider2D> ();
			beam.atkBeam = attack;
			beam.percentageIncreaseDemage = percentageIncreaseDemage;
		}
		EngineHost.RunFrame (0.01f);
		for (int i = 0; i < enemies.Length; i++) Meet (beams[i], enemies[i]);
	}

	/// <summary>Runs frames of 0.1 s until found() holds, for at most limit seconds; gives the seconds run.</summary>
	internal static float RunUntil (Func<bool> found, float limit)
	{
		int frames = 0;
		// The bound limit * 10 - 0.5 absorbs float error. For limit 3 it is 29.5, so at most 30
		// frames of 0.1 s run and a condition that never holds returns 3. A condition already true
		// returns 0 without running a frame.
		for (; !found () && frames < limit * 10 - 0.5f; frames++) EngineHost.RunFrame (0.1f);
		return frames / 10f;
	}

	[Fact]
	public void J19_PetLevelUpAndStatus ()
	{
		// These are factories, so each pet is built only after its pass has cleared the engine and
		// made a fresh board.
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
			// A second pet's ring, which ButtonStatus is expected to switch off while it shows
			// this pet's own ring.
			GameObject otherRing = Make ("RangeOfAttack", null, Make ("OtherPet", "Pet"));
			otherRing.AddComponent<Animator> ();
			// dynamic lets the same ButtonLevelUp, ButtonStatus and text reads work on fourteen
			// unrelated controller types.
			dynamic pet = make ();
			string name = ((Component)pet).name;
			// The prefs are written after building but before the first Run, under the key names
			// Pet gave this pet.
			PlayerPrefs.SetFloat ("Coin", 130f);
			PlayerPrefs.SetFloat (name + " Power", 40f);
			PlayerPrefs.SetInt (name + " Price", 100);
			PlayerPrefs.SetInt (name + " Level", 3);
			// The summon writes the grade as a float (issue 4, mend 8).
			PlayerPrefs.SetFloat (name + " Grade", 1f);
			Run (0.2f);
			Assert.Equal ("Lv3", (string)pet.levelText.text);
			Assert.Equal ("100", (string)pet.priceLevelUpText.text);

			// Going from Lv3 to Lv4 at a price of 100 leaves 130 - 100 = 30 coins, and the price
			// rises by 50 to 150.
			pet.ButtonLevelUp ();
			Run (0.2f);
			Assert.Equal ("Lv4", (string)pet.levelText.text);
			Assert.Equal ("150", (string)pet.priceLevelUpText.text);
			Assert.Equal (30f, PlayerPrefs.GetFloat ("Coin"));
			Assert.Equal (4, PlayerPrefs.GetInt (name + " Level"));
			Assert.Equal (150, PlayerPrefs.GetInt (name + " Price"));

			// With 30 coins against a price of 150, the second press changes neither the level,
			// the coins nor the price.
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
			// Grade 1 picks the first grade sprite.
			Assert.Equal (1f, board.gradePetNumb);
			Assert.Same (board.GradePetSprite[0], board.GradePetImage.GetComponent<Image> ().sprite);
			// Only this pet's ring is shown, with its Animator on.
			GameObject ring = ((Component)pet).transform.Find ("RangeOfAttack").gameObject;
			Assert.True (ring.activeSelf, name);
			Assert.True (ring.GetComponent<Animator> ().enabled);
			Assert.False (otherRing.activeSelf);
		}
	}

	[Fact]
	public void PetLevelCap_AndStatusInBattle ()
	{
		// Totem sits at level 9 with 1000 coins. Capped, already saved at 10, shows "MAX" from the
		// first frame.
		PlayerPrefs.SetFloat ("Coin", 1000f);
		PlayerPrefs.SetInt ("Totem Level", 9);
		PlayerPrefs.SetInt ("Totem Price", 100);
		PlayerPrefs.SetInt ("Capped Level", 10);
		StatusBoard board = Board ();
		PetControllerTotemEpic3 totem = Totem<PetControllerTotemEpic3> ("Totem", Vector3.zero), capped = Totem<PetControllerTotemEpic3> ("Capped", Vector3.right);
		Run (0.1f);
		Assert.Equal ("MAX", capped.priceLevelUpText.text);
		Assert.Equal ("100", totem.priceLevelUpText.text);
		// The speed totem stops at level 10.
		totem.ButtonLevelUp ();
		// The second press is refused at the cap: 1000 - 100 = 900 coins shows that only the first
		// press was paid.
		totem.ButtonLevelUp ();
		Run (0.1f);
		Assert.Equal ("Lv10", totem.levelText.text);
		Assert.Equal ("MAX", totem.priceLevelUpText.text);
		Assert.Equal (900f, PlayerPrefs.GetFloat ("Coin"));
		Assert.Equal (10, PlayerPrefs.GetInt ("Totem Level"));

		// In battle the status button shows the ring only; the board stays hidden.
		PlayerPrefs.SetInt ("Battle", 1);
		Run (0.1f);
		totem.ButtonStatus ();
		Run (0.2f);
		Assert.True (totem.transform.Find ("RangeOfAttack").gameObject.activeSelf);
		Assert.False (board.namePetText.enabled);
		// The board's name stays null, so nothing was written to it in battle.
		Assert.Null (board.namePet);
	}

	[Fact]
	public void J22_PetAttacksEnemyInRange ()
	{
		// These prefs belong to the pet named "Pet". Wave 10 gives the enemy the 140 hp used
		// below.
		PlayerPrefs.SetFloat ("Pet Power", 40f);
		PlayerPrefs.SetFloat ("Pet Grade", 1f);
		PlayerPrefs.SetInt ("Wave", 10);
		PetControllerBuffDemageAttack pet = Pet<PetControllerBuffDemageAttack> ("Pet");
		GameObject beamPrefab = Prefab ("Beam", "Beam");
		// The pet keeps the prefab's Rigidbody2D as its beam, so fired clones are named
		// "Beam(Clone)" and record the forces pushed on them.
		pet.Beam = beamPrefab.AddComponent<Rigidbody2D> ();
		beamPrefab.AddComponent<BeamManager> ();
		beamPrefab.AddComponent<CircleCollider2D> ();
		EnemyController enemy = Enemy ("Enemy", new Vector3 (1, -1, 0));
		enemy.hpHigh = true;
		enemy.defMedium = true;
		// A second enemy, up and to the left, is met after the first. The aim staying at 315
		// degrees shows the first one stays the target.
		EnemyController later = Enemy ("Later", new Vector3 (-1, 1, 0));
		Run (0.1f);
		Meet (pet, enemy);
		Meet (pet, later);
		// The first to enter is the target. Out of battle it turns to the enemy (down right: aim at 315 degrees, Spine mirrored) and holds fire.
		Run (2f);
		// The aim from (0, 0) to (1, -1) is atan2(-1, 1) = -45 degrees, reported as 315.
		Assert.Equal (315f, pet.TurretAim.transform.eulerAngles.z, 1);
		Assert.Equal (-1f, pet.CharacterSpine.transform.localScale.x);
		Assert.Null (GameObject.Find ("Beam(Clone)"));

		PlayerPrefs.SetInt ("Battle", 1);
		// The attack time (1 s), then the 0.4 s wind-up.
		Assert.InRange (RunUntil (() => GameObject.Find ("Beam(Clone)") != null, 3f), 1.3f, 1.7f);
		GameObject beam = GameObject.Find ("Beam(Clone)");
		// Two force components of 141.4 make a push of about 200 along the down-right diagonal:
		// 200 × cos 45° = 141.4.
		Vector2 force = beam.GetComponent<Rigidbody2D> ().forces[0];
		Assert.Equal (141.4f, force.x, 0);
		Assert.Equal (-141.4f, force.y, 0);
		Meet (beam.GetComponent<BeamManager> (), enemy);
		Run (0.1f);
		// hp 40 + 10 × wave; attack 40 less 25 % defence.
		Assert.Equal (110f, enemy.hp);
		// The bar shows 110 of 140.
		Assert.Equal (110f / 140f, enemy.barFill.fillAmount, 3);
		Assert.Equal ("30", GameObject.Find ("SpawnText(Clone)").GetComponent<Text> ().text);
		// Unity's == null is true for the destroyed beam.
		Assert.True (beam == null);

		// With both enemies gone from its range, the pet has no target.
		Meet (pet, enemy, "OnTriggerExit2D");
		Meet (pet, later, "OnTriggerExit2D");
		// No beam for the next 3 s.
		Assert.Equal (3f, RunUntil (() => GameObject.Find ("Beam(Clone)") != null, 3f), 1);
		Assert.Equal (110f, enemy.hp);
	}

	[Fact]
	public void Defence_PerEnemyType ()
	{
		// At wave 20 each of these enemies starts at 200 hp.
		PlayerPrefs.SetInt ("Wave", 20);
		EnemyController low = Enemy ("Low"), medium = Enemy ("Medium"), high = Enemy ("High"), boss = Enemy ("Boss"), scaled = Enemy ("Scaled");
		low.defLow = scaled.defLow = true;
		medium.defMedium = boss.defMedium = true;
		high.defHigh = true;
		boss.skillBossBuffIncreaseDefense = true;
		Run (0.1f);
		// Low, medium and high defence take 10 %, 25 % and 40 % off a 100 hit, leaving 90, 75 and
		// 60.
		Hit (100f, 0f, low, medium, high, boss);
		// A beam's percentageIncreaseDemage scales its attack: 40 at 150 % is 60.
		Hit (40f, 150f, scaled);
		Assert.Equal (200f - 90f, low.hp);
		Assert.Equal (200f - 75f, medium.hp);
		Assert.Equal (200f - 60f, high.hp);
		// The boss's defence skill adds 30 % to the defence: 25 + 7.5.
		Assert.Equal (200f - 67.5f, boss.hp);
		// 60 less the low 10 % is 54.
		Assert.Equal (200f - 54f, scaled.hp);
	}

	[Fact]
	public void AttackPower_Bonuses ()
	{
		PlayerPrefs.SetFloat ("Pet Power", 40f);
		PlayerPrefs.SetInt ("Pet Level", 3);
		PlayerPrefs.SetFloat ("Pet Grade", 2f);
		PlayerPrefs.SetInt ("BonusTryAgain", 1);
		PlayerPrefs.SetFloat ("PercentageMonsterAttackTryAgain", 10f);
		PetControllerBuffDemageAttack pet = Pet<PetControllerBuffDemageAttack> ("Pet");
		// Each level above the first adds lvUpAtkPower, so level 3 adds 2 × 5.
		pet.lvUpAtkPower = 5f;
		Run (0.1f);
		// Base 40, two levels of 5, grade 2 adds half of 50, the try-again bonus 10 % of 50.
		Assert.Equal (40f + 10f + 25f + 5f, pet.AtkPower);
		// The try-again bonus is spent once used: its flag is back to 0 after the first frame.
		Assert.Equal (0, PlayerPrefs.GetInt ("BonusTryAgain"));
		PlayerPrefs.SetFloat ("PercentageMonsterAttackBoost", 20f);
		PlayerPrefs.SetFloat ("PercentageMonsterAttackBoostWithGem", 10f);
		Run (0.1f);
		// The boosts take 20 % and 10 % of the same 50, that is 10 and 5, on top of the 80 that
		// still holds the try-again 5.
		Assert.Equal (80f + 10f + 5f, pet.AtkPower);
		PlayerPrefs.SetFloat ("AttackBoostBuff", 1f);
		PlayerPrefs.SetFloat ("ActiveDoubleAttack", 1f);
		Run (0.1f);
		// The boost buff adds half of 50 and the double attack adds 2 × 50, giving 220. Half a
		// second later the sum is unchanged, so the bonuses are not added again each frame.
		Assert.Equal (95f + 25f + 100f, pet.AtkPower);
		Run (0.5f);
		Assert.Equal (220f, pet.AtkPower);
	}

	/// <summary>
	/// Builds a pet of type T and gives it an effect prefab named name + "Effect", a totem aura and
	/// a 3 s skill delay. It then saves grade 1 under the totem's name.
	/// </summary>
	internal static T Totem<T> (string name, Vector3 position) where T : MonoBehaviour, new()
	{
		T totem = Pet<T> (name, position);
		GameObject effect = Prefab (name + "Effect");
		effect.AddComponent<TotemEffect> ();
		Inspect (totem, ("totemEffect", effect), ("SkillAuraTotem", Prefab ("SkillAuraTotem")), ("startBuffSkillDelay", 3));
		PlayerPrefs.SetFloat (name + " Grade", 1f);
		return totem;
	}

	[Fact]
	public void J24_TotemsBuffTheirNeighbour ()
	{
		PlayerPrefs.SetFloat ("Pet Power", 40f);
		PlayerPrefs.SetFloat ("Pet Grade", 1f);
		// These are read through the shared name + " Percentage" key that Pet gives both buffs.
		PlayerPrefs.SetFloat ("SpeedTotem Percentage", 10f);
		PlayerPrefs.SetFloat ("AttackTotem Percentage", 30f);
		PetControllerBuffDemageAttack pet = Pet<PetControllerBuffDemageAttack> ("Pet");
		// An attackSpeed of 2 makes the 10 % speed buff a visible 0.2.
		pet.attackSpeed = 2f;
		// The body is a "PetBody"-tagged child with its own collider; the totems meet it rather
		// than the pet.
		PetBody body = Make<PetBody> ("Body", "PetBody", pet.gameObject);
		body.gameObject.AddComponent<CircleCollider2D> ();
		PetControllerTotemEpic3 speedTotem = Totem<PetControllerTotemEpic3> ("SpeedTotem", new Vector3 (1, 0, 0));
		PetControllerTotemEpic4 attackTotem = Totem<PetControllerTotemEpic4> ("AttackTotem", new Vector3 (-1, 0, 0));
		Run (0.1f);
		// Placed side by side: the engine reports the touch, and one stay; resting bodies get no more.
		foreach (MonoBehaviour totem in new MonoBehaviour[] { speedTotem, attackTotem }) {
			Meet (totem, body);
			Meet (totem, body, "OnTriggerStay2D");
		}
		Run (0.1f);
		// Each totem's effect clone is placed on the body it met.
		Assert.Equal (body.transform.position, GameObject.Find ("SpeedTotemEffect(Clone)").transform.position);
		Assert.Equal (body.transform.position, GameObject.Find ("AttackTotemEffect(Clone)").transform.position);

		PlayerPrefs.SetInt ("Battle", 1);
		Run (1f);
		// 40 raised by 30 % (issue 4, mend 2: the attack totem writes the attack boost, not the speed).
		Assert.Equal (52f, pet.AtkPower, 3);
		// The speed totem takes 10 % of 2, which is 0.2, off the attack speed.
		Assert.Equal (2f - 0.2f, pet.attackSpeed, 3);
		// Charged after 3 s of battle: 5 points more for 5 s.
		Run (2.5f);
		Assert.Equal ("Skill", attackTotem.GetComponentInChildren<SkeletonAnimation> ().AnimationName);
		// 30 + 5 = 35 %, so 40 × 1.35 = 54; and 15 % of 2 takes 0.3 off the speed.
		Assert.Equal (54f, pet.AtkPower, 3);
		Assert.Equal (2f - 0.3f, pet.attackSpeed, 3);
		// At 8.5 s into battle the 5 s charge has ended, and both buffs are back to their base
		// values.
		Run (5f);
		Assert.Equal ("Idle", speedTotem.GetComponentInChildren<SkeletonAnimation> ().AnimationName);
		Assert.Equal (52f, pet.AtkPower, 3);
		Assert.Equal (2f - 0.2f, pet.attackSpeed, 3);

		// Removing one totem takes away only its own effect.
		attackTotem.GetComponent<PetParameter> ().ButtonRemove ();
		Run (0.5f);
		Assert.Null (GameObject.Find ("AttackTotemEffect(Clone)"));
		Assert.NotNull (GameObject.Find ("SpeedTotemEffect(Clone)"));
	}

	[Fact]
	public void J25_EnemyDeathAndLoot ()
	{
		// The fixed seed makes the drop roll repeat from run to run.
		UnityEngine.Random.InitState (1);
		PlayerPrefs.SetFloat ("Coin", 10f);
		PlayerPrefs.SetFloat ("DoubleDropCoin", 1f);
		StartPositions ();
		EnemyController enemy = Walker ("Enemy");
		Run (1f);
		// A 100 hit kills the low-hp walker, which has moved off the origin by then.
		Hit (100f, 0f, enemy);
		Vector3 where = enemy.transform.position;
		Assert.NotEqual (Vector3.zero, where);
		// The dead enemy stays where it fell, plays "Dead" and turns its collider off; the coins
		// are not paid yet.
		Run (0.5f);
		Assert.Equal (where, enemy.transform.position);
		Assert.Equal ("Dead", enemy.GetComponentInChildren<SkeletonAnimation> ().AnimationName);
		Assert.False (enemy.GetComponent<Collider2D> ().enabled);
		Assert.Equal (10f, PlayerPrefs.GetFloat ("Coin"));
		// Between 0.5 and 0.9 s after the hit, the drop pays 2 coins under DoubleDropCoin, and
		// both kill counters reach 1.
		Run (0.4f);
		Assert.Equal (12f, PlayerPrefs.GetFloat ("Coin"));
		Assert.Equal ("+2", GameObject.Find ("SpawnCoin(Clone)").GetComponent<Text> ().text);
		Assert.Equal (1f, PlayerPrefs.GetFloat ("Kill100Enemies"));
		Assert.Equal (1f, PlayerPrefs.GetFloat ("Kill1000Enemies"));
		// By 1.6 s the enemy is destroyed and no more coins are paid.
		Run (0.7f);
		Assert.True (enemy == null);
		Assert.Equal (12f, PlayerPrefs.GetFloat ("Coin"));
	}

	[Fact]
	public void DropChances_UnderSeed ()
	{
		UnityEngine.Random.InitState (3);
		PlayerPrefs.SetFloat ("DoubleDropCoinBuff", 1f);
		PlayerPrefs.SetFloat ("DoubleDropCrystal", 1f);
		// 200 fresh enemies, each killed by its own 1000 beam.
		EnemyController[] enemies = Array.ConvertAll (new int[200], i => Enemy ("Enemy"));
		Run (0.1f);
		Hit (1000f, 0f, enemies);
		Run (1f);
		// One drop each, doubled: coins 90 % of the time, crystals 10 %.
		float coin = PlayerPrefs.GetFloat ("Coin"), crystal = PlayerPrefs.GetFloat ("Crystal");
		// Each enemy drops once, doubled: 200 × 2 = 400 in coins and crystals together.
		Assert.Equal (400f, coin + crystal);
		// 170 to 190 coin drops out of 200 is 85 % to 95 %.
		Assert.InRange (coin / 2, 170f, 190f);
		Assert.Equal (200f, PlayerPrefs.GetFloat ("Kill100Enemies"));
		Run (1f);
		Assert.Equal (400f, coin + crystal);

		// Coin reads 0 below, so the second round starts from cleared prefs, with only
		// DoubleDropCrystal set again.
		EngineHost.Clear ();
		PlayerPrefs.SetFloat ("DoubleDropCrystal", 1f);
		EnemyController[] thieves = Array.ConvertAll (new int[200], i => Enemy ("Thief"));
		foreach (EnemyController thief in thieves) thief.thieve = true;
		Run (0.1f);
		Hit (1000f, 0f, thieves);
		Run (1f);
		// No coins and no doubling: 6 to 10 crystals 70 % of the time (5.5 a thief), else 1 to 5 gems (0.8 a thief).
		Assert.Equal (0f, PlayerPrefs.GetFloat ("Coin"));
		// 200 thieves × 5.5 = 1100 crystals, give or take 100.
		Assert.InRange (PlayerPrefs.GetFloat ("Crystal"), 1000f, 1200f);
		// 200 thieves × 0.8 = 160 gems.
		Assert.InRange (PlayerPrefs.GetFloat ("Gem"), 120f, 200f);

		EngineHost.Clear ();
		PlayerPrefs.SetFloat ("DoubleDropCoin", 1f);
		PlayerPrefs.SetFloat ("DoubleDropCoinBuff", 1f);
		EnemyController boss = Enemy ("Boss");
		boss.boss = true;
		Run (0.1f);
		Hit (1000f, 0f, boss);
		Run (1f);
		// A boss always pays 10 coins, doubled by each of the two doublers.
		Assert.Equal (40f, PlayerPrefs.GetFloat ("Coin"));
		// The floating coin text shows the doubled total.
		Assert.Equal ("+40", GameObject.Find ("SpawnCoin(Clone)").GetComponent<Text> ().text);
	}

	[Fact]
	public void J30_DefeatAtTheGoal ()
	{
		PlayerPrefs.SetInt ("Battle", 1);
		StartPositions ();
		DeadManager goal = Make<DeadManager> ("DeadZone");
		goal.gameObject.AddComponent<CircleCollider2D> ();
		goal.nextScene = "Gameplay1";
		GameObject battleUi = Make ("BattleButtons", "Battle UI");
		EnemyController first = Walker ("Enemy1"), second = Walker ("Enemy2");
		// Both walkers leave the start points before anything reaches the goal.
		Run (1f);
		// Something other than an enemy passing the goal changes nothing.
		BeamManager beam = Make<BeamManager> ("Beam", "Beam");
		beam.gameObject.AddComponent<CircleCollider2D> ();
		// A beam entering the goal leaves the goal's collider on and the battle running.
		Meet (goal, beam);
		Assert.True (goal.GetComponent<Collider2D> ().enabled);
		Assert.Equal (1, PlayerPrefs.GetInt ("Battle"));

		// One enemy at the goal ends the battle. Every enemy dies where it stands, the battle UI
		// hides, Battle is saved as 0 and the goal stops taking contacts.
		Meet (goal, first);
		Vector3 where = second.transform.position;
		Run (1f);
		foreach (EnemyController enemy in new[] { first, second }) {
			Assert.True (enemy.dead);
			Assert.Equal (0f, enemy.speed);
			Assert.False (enemy.GetComponent<Collider2D> ().enabled);
		}
		Assert.Equal (where, second.transform.position);
		Assert.False (battleUi.activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("Battle"));
		Assert.False (goal.GetComponent<Collider2D> ().enabled);
		// 4.8 s after the defeat the scene has not changed yet. By 5.2 s nextScene is loaded and
		// the enemies are gone.
		Run (3.8f);
		Assert.Equal ("", SceneManager.GetActiveScene ().name);
		Run (0.4f);
		Assert.Equal ("Gameplay1", SceneManager.GetActiveScene ().name);
		Assert.True (first == null);
	}
}
