/*
 * Tests enemy walking, skill buffs and debuffs, rock breakers, bosses and the player's skill bar,
 * built from small helpers that give each object a trigger collider and one script. Contacts go
 * through a local Meet that delivers OnTrigger messages only while both objects exist and have
 * their colliders on, and it reports whether it did. A destroyed or switched-off object therefore
 * shows up as taking no more hits. Shoot, Strikes and Appears wrap a contact or a frame loop
 * around this. Expected values are traced from a wave-5 enemy with 25 % defence.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests : Scene
{
	/// <summary>Two colliders meet: the engine sends the message to both, and only while both colliders are on.</summary>
	static bool Meet (GameObject a, GameObject b, string message = "OnTriggerEnter2D")
	{
		// Unity's == null is also true for destroyed objects, so a destroyed shot or buff gives
		// false. A switched-off collider stops the contact too, which the tests use to show that
		// an effect has taken its one target.
		if (a == null || b == null || !a.GetComponent<Collider2D> ().enabled || !b.GetComponent<Collider2D> ().enabled) return false;
		a.SendMessage (message, b.GetComponent<Collider2D> ());
		b.SendMessage (message, a.GetComponent<Collider2D> ());
		return true;
	}

	/// <summary>An object with a trigger collider and one script; a prefab unless asked otherwise.</summary>
	static T Part<T> (string name, string tag = null, bool prefab = true) where T : Component, new()
	{
		// Objects the scripts clone are prefabs; placed objects such as crossings and areas pass
		// prefab: false.
		GameObject g = prefab ? Prefab (name, tag) : Make (name, tag);
		g.AddComponent<CircleCollider2D> ();
		return g.AddComponent<T> ();
	}

	static GameObject Point (string name, float x, float y)
	{
		GameObject g = Make (name);
		g.transform.position = new Vector3 (x, y, 0);
		return g;
	}

	/// <summary>A "Pos" crossing on the path.</summary>
	static PathPosition Crossing (float x, float y, params GameObject[] crossingPath)
	{
		PathPosition pos = Part<PathPosition> ("Pos", "Pos", false);
		pos.transform.position = new Vector3 (x, y, 0);
		// The given points become the crossing's ways, in order.
		pos.CrossingPath = System.Array.ConvertAll (crossingPath, g => g.transform);
		return pos;
	}

	/// <summary>An enemy as the wave spawns it: high hp, medium defence and speed (hp 90 and speed 0.5 at wave 5).</summary>
	static EnemyController Enemy (float x, float y, string name = "Enemy")
	{
		GameObject g = Make (name, "Enemy");
		g.transform.position = new Vector3 (x, y, 0);
		g.AddComponent<CircleCollider2D> ();
		EnemyController enemy = g.AddComponent<EnemyController> ();
		enemy.hpHigh = enemy.defMedium = enemy.speedMedium = true;
		enemy.keyEnemy = name;
		enemy.barFill = Make<Image> ("HpBar", parent: g);
		// All four text prefabs are one object, so damage and drop texts all appear as
		// "SpawnText(Clone)"; its label is a child Text.
		enemy.SpawnText = enemy.SpawnCoinText = enemy.SpawnCrystalText = enemy.SpawnGemText = Prefab ("SpawnText");
		enemy.SpawnText.AddComponent<SpawnText> ().spawnText = Make<Text> ("Label", parent: enemy.SpawnText);
		return enemy;
	}

	/// <summary>The last made of the scene's objects with this tag.</summary>
	static GameObject Newest (string tag)
	{
		GameObject[] found = GameObject.FindGameObjectsWithTag (tag);
		// Gives null when none exist; with several, the last in the array is taken as the newest.
		return found.Length == 0 ? null : found[found.Length - 1];
	}

	/// <summary>A pet's skill shot (the fields its PetAttackSkill sets) hits the enemy; the explosion and the buff it leaves meet the enemy.</summary>
	static GameObject Shoot (BeamManager beam, EnemyController enemy, float atk, float percentage = 0, float timer = 0, string buff = null)
	{
		// A copy of the beam prefab, set up like a skill shot and met with the enemy at once.
		BeamManager shot = Object.Instantiate (beam, enemy.transform.position, Quaternion.identity);
		shot.atkBeam = atk;
		shot.percentageBuff = percentage;
		shot.timer = timer;
		Meet (shot.gameObject, enemy.gameObject);
		if (buff == null) return null;
		// The explosion clone is found by its prefab's name. The buff is the newest object with
		// the buff tag, and it is returned so the test can check that it is gone once its time
		// ends.
		Meet (GameObject.Find (beam.ExplosionBeam.name + "(Clone)"), enemy.gameObject);
		GameObject effect = Newest (buff);
		Meet (effect, enemy.gameObject);
		return effect;
	}

	/// <summary>Runs frames for the given time and tells whether an object of that name was there after any of them.</summary>
	static bool Appears (string name, float seconds)
	{
		bool seen = false;
		// Frames run while t stays below seconds less 1e-4, so 1.5 gives 15 frames even though
		// adding 0.1 drifts in float.
		for (float t = 0; t < seconds - 1e-4f; t += 0.1f) {
			EngineHost.RunFrame (0.1f);
			seen |= GameObject.Find (name) != null;
		}
		return seen;
	}

	[Fact]
	public void J21_EnemyWalksThePath ()
	{
		PlayerPrefs.SetInt ("Wave", 5);
		// Both start points lie up and to the left of the enemy at (0, 4), so its first walk turns
		// it left.
		Point ("StartPos1", -1f, 3f);
		Point ("StartPos2", -1.5f, 3f);
		GameObject a = Point ("A", 2f, 1f), b = Point ("B", 2f, -1f), rock = Point ("RockWay", -3f, 0f);
		EnemyController enemy = Enemy (0f, 4f);
		PathFinderEnemyCommon walker = enemy.gameObject.AddComponent<PathFinderEnemyCommon> ();
		walker.SpineCharacter = Make<SkeletonAnimation> ("Spine", parent: enemy.gameObject);
		Run (1f);
		Assert.Equal (-1f, walker.SpineCharacter.transform.localScale.x);
		Assert.Equal ("Walk", walker.SpineCharacter.AnimationName);
		Run (4f);
		// After 5 s the enemy stands near one of the start points.
		Vector3 start = enemy.transform.position;
		Assert.InRange (start.x, -1.7f, -0.8f);
		Assert.InRange (start.y, 2.8f, 3.2f);
		// A seed under which a pick among all three would take the rock's way: closed, it is never picked.
		int seed = 0;
		// The loop finds the first seed whose first Range(0, 3) is 2, the rock's index among a, b
		// and rock. InitState runs again so that the crossing's pick draws that same first number.
		do Random.InitState (++seed); while (Random.Range (0, 3) != 2);
		Random.InitState (seed);
		Assert.True (Meet (enemy.gameObject, Crossing (start.x, start.y, a, b, rock).gameObject));
		Run (12f);
		Vector2 at = enemy.transform.position;
		// It ends exactly on A or B, facing right since both lie to its right.
		Assert.True (at == (Vector2)a.transform.position || at == (Vector2)b.transform.position);
		Assert.Equal (1f, walker.SpineCharacter.transform.localScale.x);
		// A second crossing with the rock way open. The enemy turns left toward RockWay2 at x 1
		// and stops exactly on it.
		PathPosition open = Crossing (at.x, at.y, Point ("C", 4f, 0f), Point ("RockWay2", 1f, -3f));
		open.RockOpen = true;
		Meet (enemy.gameObject, open.gameObject);
		Run (2f);
		Assert.Equal (-1f, walker.SpineCharacter.transform.localScale.x);
		Run (7f);
		Assert.True ((Vector2)enemy.transform.position == new Vector2 (1f, -3f));
	}

	[Fact]
	public void J23_SkillBeamPutsDamageOverTime ()
	{
		PlayerPrefs.SetInt ("Wave", 5);
		EnemyController enemy = Enemy (1f, 0f), later = Enemy (1.2f, 0f, "Later");
		ExplosionBuffDemage explosion = Part<ExplosionBuffDemage> ("ExplosionDemage");
		explosion.BuffDemage = Part<BuffDemage> ("BuffDemage", "BuffDemage").gameObject;
		explosion.destroyDellay = 0.5f;
		BeamManager beam = Part<BeamManager> ("SkillBeam", "Beam"), plain = Part<BeamManager> ("PetBeam", "Beam");
		beam.ExplosionBeam = explosion.gameObject;
		EngineHost.RunFrame (0.1f);
		// What a pet's PetAttackSkill sets on its skill shot.
		BeamManager shot = Object.Instantiate (beam, Vector3.zero, Quaternion.identity);
		shot.atkBeam = 40f;
		shot.percentageBuff = 50f;
		shot.timer = 2f;
		Assert.True (Meet (shot.gameObject, enemy.gameObject));
		// 40 less 25 % is 30, and 90 - 30 = 60.
		Assert.Equal (60f, enemy.hp);
		GameObject blast = GameObject.Find ("ExplosionDemage(Clone)");
		// The blast and the burn each take only the first enemy they meet; the second Meet finds
		// them gone or switched off and returns false.
		Assert.True (Meet (blast, enemy.gameObject));
		Assert.False (Meet (blast, later.gameObject));
		GameObject burn = GameObject.Find ("BuffDemage(Clone)");
		Assert.True (Meet (burn, enemy.gameObject));
		Assert.False (Meet (burn, later.gameObject));
		Run (1f);
		// 50 % of the attack, less the medium defence: 15 hp a second.
		Assert.Equal (45f, enemy.hp, 1);
		// The burn rides 0.25 above the enemy.
		Assert.Equal (0.25f, burn.transform.position.y - enemy.transform.position.y, 3);
		// A plain hit meanwhile (8 less 25 %) leaves the burn at its own rate.
		Shoot (plain, enemy, 8f);
		// Over its 2 s the burn takes 30 and the plain hit takes 6: 60 - 30 - 6 = 24, with slack
		// for frame timing.
		Run (1.5f);
		Assert.True (burn == null);
		Assert.InRange (enemy.hp, 22.4f, 24.1f);
		float left = enemy.hp;
		// Once the burn is gone the hp holds.
		Run (1f);
		Assert.Equal (left, enemy.hp);
		// The second enemy was never hurt.
		Assert.Equal (90f, later.hp);
	}

	[Fact]
	public void SkillEffects_DefenceCutSlowAndFreezeEndWithTheirTime ()
	{
		PlayerPrefs.SetInt ("Wave", 5);
		EnemyController enemy = Enemy (0f, 0f), thief = Enemy (0f, 1f, "Thief");
		thief.thieve = true;
		BeamManager plain = Part<BeamManager> ("PetBeam", "Beam");
		BeamManager cutBeam = Part<BeamManager> ("DefenseBeam", "Beam");
		ExplosionBuffReduceDefense cut = Part<ExplosionBuffReduceDefense> ("ExplosionDefense");
		cut.BuffReduceDefense = Part<BuffReduceDefense> ("BuffReduceDefense", "BuffReduceDefense").gameObject;
		cutBeam.ExplosionBeam = cut.gameObject;
		BeamManager slowBeam = Part<BeamManager> ("SpeedBeam", "Beam");
		ExplosionBuffReduceSpeed slow = Part<ExplosionBuffReduceSpeed> ("ExplosionSpeed");
		slow.BuffReduceSpeed = Part<BuffReduceSpeed> ("BuffReduceSpeed", "BuffReduceSpeed").gameObject;
		slowBeam.ExplosionBeam = slow.gameObject;
		// The freeze buff is tagged "FreezeSkill" and has an Animator, so its thaw trigger can be
		// read.
		ExplosionBuffReduceSpeedNearby frost = Part<ExplosionBuffReduceSpeedNearby> ("ExplosionFreeze");
		frost.BuffReduceSpeed = Part<BuffFreeze> ("BuffFreeze", "FreezeSkill").gameObject;
		frost.BuffReduceSpeed.AddComponent<Animator> ();
		frost.destroyDellay = 0.5f;
		EngineHost.RunFrame (0.1f);

		// Defence cut: 20 less 25 % is 15, then 40 less (10 less 40 %) is 34 while it lasts, 30 after.
		GameObject defenceCut = Shoot (cutBeam, enemy, 20f, 40f, 1f, "BuffReduceDefense");
		Assert.Equal (75f, enemy.hp);
		EngineHost.RunFrame (0.1f);
		Shoot (plain, enemy, 40f);
		Assert.Equal (41f, enemy.hp, 3);
		Run (1f);
		// The cut's 1 s timer has run out.
		Assert.True (defenceCut == null);
		Shoot (plain, enemy, 40f);
		Assert.Equal (11f, enemy.hp, 3);

		// Slow: 40 % off the speed while it lasts.
		GameObject slowDown = Shoot (slowBeam, enemy, 0f, 40f, 1f, "BuffReduceSpeed");
		EngineHost.RunFrame (0.1f);
		// 0.5 less 40 % is 0.3.
		Assert.Equal (0.3f, enemy.speed, 3);
		Run (1.1f);
		Assert.True (slowDown == null);
		// After the 1 s timer the speed is 0.5 again.
		Assert.Equal (0.5f, enemy.speed);

		// Freeze: speed 0 for its time, thawing at the end; a thief is not frozen.
		foreach (EnemyController target in new[] { enemy, thief }) {
			// Each target gets its own blast copy, placed on it, which takes that target only.
			ExplosionBuffReduceSpeedNearby blast = Object.Instantiate (frost, target.transform.position, Quaternion.identity);
			blast.buffCount = 1f;
			blast.percentageBuff = 100f;
			Assert.True (Meet (blast.gameObject, target.gameObject));
			Assert.False (Meet (blast.gameObject, (target == enemy ? thief : enemy).gameObject));
			Assert.True (Meet (Newest ("FreezeSkill"), target.gameObject));
		}
		// FindGameObjectWithTag returns one of the two freeze buffs.
		BuffFreeze ice = GameObject.FindGameObjectWithTag ("FreezeSkill").GetComponent<BuffFreeze> ();
		EngineHost.RunFrame (0.1f);
		Assert.Equal (0f, enemy.speed);
		Assert.True (enemy.freeze);
		Assert.Equal (0.5f, thief.speed);
		// The thaw trigger is set within 0.8 s, inside the 1 s buff, and the ice is destroyed by
		// 1.3 s.
		Assert.DoesNotContain ("isFreezeOff", ice.GetComponent<Animator> ().triggers);
		Run (0.7f);
		Assert.Contains ("isFreezeOff", ice.GetComponent<Animator> ().triggers);
		Run (0.5f);
		Assert.True (ice == null);
		Assert.False (enemy.freeze);
		Assert.Equal (0.5f, enemy.speed);
	}

	[Fact]
	public void SkillEffects_AreaPercentageAndFlood ()
	{
		PlayerPrefs.SetInt ("Wave", 5);
		EnemyController first = Enemy (0f, 0f), second = Enemy (0.5f, 0f, "Second");
		EngineHost.RunFrame (0.1f);

		// The damage area (as a pet's skill spawns it) hurts all inside by 20 less 25 % a second, then goes.
		BuffDemageArea area = Part<BuffDemageArea> ("DemageArea", "DemageArea", false);
		area.atkBeam = 20f;
		area.destroyDellay = 1f;
		// The area is met on every frame, the way a resting body gets stay messages. Once the area
		// is destroyed, Meet returns false and the loop only runs frames.
		for (int frame = 0; frame < 15; frame++) {
			EngineHost.RunFrame (0.1f);
			Meet (area.gameObject, first.gameObject, "OnTriggerStay2D");
			Meet (area.gameObject, second.gameObject, "OnTriggerStay2D");
		}
		Assert.True (area == null);
		// 20 less 25 % is 15 a second for about 1 s, leaving about 75 of 90.
		Assert.InRange (first.hp, 73.4f, 76.6f);
		Assert.Equal (first.hp, second.hp);

		// A percentage beam takes 10 % of the starting hp (90), less the medium defence.
		BeamDemagePercentage percent = Part<BeamDemagePercentage> ("PercentBeam", "BeamDemagePercentage");
		BeamDemagePercentage hit = Object.Instantiate (percent, Vector3.zero, Quaternion.identity);
		hit.percentageAttackDemage = 10f;
		float before = first.hp;
		Assert.True (Meet (hit.gameObject, first.gameObject));
		Assert.False (Meet (hit.gameObject, second.gameObject));
		// 10 % of 90 is 9, and 9 less 25 % is 6.75.
		Assert.Equal (before - 6.75f, first.hp, 3);
		EngineHost.RunFrame (0.1f);
		// The percentage beam is destroyed one frame after its hit.
		Assert.True (hit == null);

		// The water flood slows by its percentage while it lasts.
		BuffReduceSpeedWaterFlood flood = Part<BuffReduceSpeedWaterFlood> ("WaterFlood", "BuffReduceSpeed", false);
		flood.percentageBuff = 50f;
		Meet (flood.gameObject, first.gameObject);
		EngineHost.RunFrame (0.1f);
		// 0.5 less 50 % is 0.25. The percentage is read again each frame, so changing it to 20
		// gives 0.4.
		Assert.Equal (0.25f, first.speed, 3);
		flood.percentageBuff = 20f;
		EngineHost.RunFrame (0.1f);
		Assert.Equal (0.4f, first.speed, 3);
		Object.Destroy (flood.gameObject);
		Run (0.2f);
		// Destroying the flood gives the speed back; the second enemy was never in it.
		Assert.Equal (0.5f, first.speed);
		Assert.Equal (0.5f, second.speed);
	}

	/// <summary>A rock on the path that opens the given crossing when broken.</summary>
	static ObstacleHpBar Rock (float x, float y, PathPosition opens, string key = "HpObstacleCurrent1 Upper")
	{
		// A placed rock with 30 hp, saved under keyHpObstacle, that opens the given crossing when
		// it breaks.
		ObstacleHpBar rock = Part<ObstacleHpBar> ("Rock", "Obstacle", false);
		rock.transform.position = new Vector3 (x, y, 0);
		rock.gameObject.AddComponent<SpriteRenderer> ();
		rock.hpObstacle = 30f;
		rock.keyHpObstacle = key;
		rock.barFill = Make<Image> ("RockHpBar", parent: rock.gameObject);
		rock.pathPosition = opens;
		return rock;
	}

	static EnemyRockBreaker RockBreaker (float x, float y)
	{
		Point ("StartPos1", 0f, 0f);
		Point ("StartPos2", 5f, 5f);
		EnemyController enemy = Enemy (x, y, "RockBreaker");
		EnemyRockBreaker breaker = enemy.gameObject.AddComponent<EnemyRockBreaker> ();
		breaker.SpineCharacter = Make<SkeletonAnimation> ("Spine", parent: enemy.gameObject);
		// Shots leave from this child and are clones of the "RockBeam" prefab's Rigidbody2D.
		breaker.shootingPos = Make ("ShootingPos", parent: enemy.gameObject).transform;
		BeamEnemy beam = Part<BeamEnemy> ("RockBeam");
		beam.ExplosionRock = Prefab ("RockExplosion");
		breaker.BeamRockBreaker = beam.gameObject.AddComponent<Rigidbody2D> ();
		// Each strike takes attackEnemy, 10 hp, from the rock.
		breaker.deadDelay = 1.5f;
		breaker.attackEnemy = 10f;
		PathFinderEnemyRockBreaker walker = enemy.gameObject.AddComponent<PathFinderEnemyRockBreaker> ();
		walker.rockBreaker = walker.startPosLeft = true;
		return breaker;
	}

	/// <summary>Runs frames; each rock-breaker shot that appears flies into the rock. Gives the number of strikes.</summary>
	static int Strikes (ObstacleHpBar rock, float seconds)
	{
		int strikes = 0;
		for (float t = 0; t < seconds - 1e-4f; t += 0.1f) {
			EngineHost.RunFrame (0.1f);
			// Meet returns false when no clone exists or the rock's collider is off, so only real
			// contacts count.
			if (Meet (GameObject.Find ("RockBeam(Clone)"), rock.gameObject)) strikes++;
		}
		return strikes;
	}

	[Fact]
	public void J26_RockBreakerOpensThePath ()
	{
		PlayerPrefs.SetInt ("Wave", 5);
		GameObject rockWay = Point ("RockWay", 0f, -3f);
		PathPosition crossing = Crossing (0f, 0f, Point ("A", 2f, 2f), rockWay);
		ObstacleHpBar rock = Rock (-1f, 0f, crossing);
		EnemyRockBreaker breaker = RockBreaker (-2f, 0f);
		Run (2f);
		// The breaker reaches the rock and stops there.
		Assert.True (Meet (breaker.gameObject, rock.gameObject));
		Vector3 stopped = breaker.transform.position;
		// One strike lands within 1.3 s.
		Assert.Equal (1, Strikes (rock, 1.3f));
		Assert.Equal ("Hit", breaker.SpineCharacter.AnimationName);
		Assert.Equal (stopped, breaker.transform.position);
		EngineHost.RunFrame (0.1f);
		// 30 - 10 = 20 is saved under the rock's key, and the bar shows 20 of 30.
		Assert.Equal (20f, PlayerPrefs.GetFloat ("HpObstacleCurrent1 Upper"));
		Assert.Equal (2f / 3f, rock.barFill.fillAmount, 3);
		// Two more strikes take 20 to 0. The broken rock hides, stops taking contacts and opens
		// its crossing.
		Assert.Equal (2, Strikes (rock, 2.5f));
		Assert.False (rock.GetComponent<SpriteRenderer> ().enabled);
		Assert.False (rock.GetComponent<Collider2D> ().enabled);
		Assert.True (crossing.RockOpen);
		Assert.Equal (0f, PlayerPrefs.GetFloat ("HpObstacleCurrent1 Upper"));
		Run (2f);
		Assert.Equal ("Walk", breaker.SpineCharacter.AnimationName);
		// With the rock's collider off no strike can land, and the breaker has walked on to the
		// crossing at x 0.
		Assert.Equal (0, Strikes (rock, 1f));
		Assert.InRange (breaker.transform.position.x, -0.2f, 0.2f);
		Meet (breaker.gameObject, crossing.gameObject);
		Run (7f);
		// With the rock gone, the breaker goes down the rock way and ends exactly on it.
		Assert.True ((Vector2)breaker.transform.position == (Vector2)rockWay.transform.position);
	}

	[Fact]
	public void Rock_SavedHpAndClosedPassage ()
	{
		PlayerPrefs.SetInt ("Wave", 5);
		// HpObstacle 50 is the full hp the bar is measured against. The worn rock's saved 20 shows
		// 0.4, and a saved 0 starts broken with its crossing open.
		PlayerPrefs.SetFloat ("HpObstacle", 50f);
		PlayerPrefs.SetFloat ("HpObstacleCurrent2 Middle", 20f);
		PlayerPrefs.SetFloat ("HpObstacleCurrent3 Bottom", 0f);
		GameObject rockWay = Point ("RockWay", 0f, -3f);
		PathPosition closed = Crossing (0f, 0f, Point ("A", 2f, 2f), rockWay);
		PathPosition opened = Crossing (0f, 0f, Point ("B", 2f, 2f), Point ("RockWay2", 0f, 3f));
		ObstacleHpBar worn = Rock (-1f, 0f, closed, "HpObstacleCurrent2 Middle");
		ObstacleHpBar broken = Rock (1f, 0f, opened, "HpObstacleCurrent3 Bottom");
		EnemyRockBreaker breaker = RockBreaker (-2f, 0f);
		EngineHost.RunFrame (0.1f);
		Assert.Equal (20f, worn.hpObstacle);
		Assert.Equal (0.4f, worn.barFill.fillAmount, 3);
		Assert.True (worn.GetComponent<SpriteRenderer> ().enabled);
		Assert.False (closed.RockOpen);
		Assert.False (broken.GetComponent<SpriteRenderer> ().enabled);
		Assert.True (opened.RockOpen);

		// Unlike other enemies, a rock breaker may pick the closed rock's way.
		PathFinderEnemyRockBreaker walker = breaker.GetComponent<PathFinderEnemyRockBreaker> ();
		int rockPicks = 0;
		// Each seed repeats the crossing's pick; 1 to 19 rock picks out of 20 means both ways were
		// chosen.
		for (int seed = 0; seed < 20; seed++) {
			Random.InitState (seed);
			Meet (breaker.gameObject, closed.gameObject);
			if (walker.nextPath == rockWay.transform) rockPicks++;
		}
		Assert.InRange (rockPicks, 1, 19);

		// Frozen, it holds its strikes and starts again when the freeze ends.
		Meet (breaker.gameObject, worn.gameObject);
		BuffFreeze ice = Part<BuffFreeze> ("Ice", "FreezeSkill", false);
		ice.gameObject.AddComponent<Animator> ();
		ice.buffCount = 1.5f;
		ice.percentageBuff = 100f;
		Meet (ice.gameObject, breaker.gameObject);
		// No strike lands while it is frozen, with its Spine off; one strike lands in the 1.5 s
		// after.
		Assert.Equal (0, Strikes (worn, 1.5f));
		Assert.False (breaker.SpineCharacter.enabled);
		Assert.Equal (1, Strikes (worn, 1.5f));
		Assert.True (breaker.SpineCharacter.enabled);
	}

	[Fact]
	public void RockBreaker_KilledMidFightStrikesNoMore ()
	{
		// Killed in its wind-up, after its shot left, or while frozen with its strike due (the thaw would resume the fight).
		foreach (string when in new[] { "wind-up", "shot", "frozen" }) {
			EngineHost.Clear ();
			PlayerPrefs.SetInt ("Wave", 5);
			// A rock at x -1 whose crossing has one way.
			ObstacleHpBar rock = Rock (-1f, 0f, Crossing (0f, 0f, Point ("A", 2f, 2f)));
			EnemyRockBreaker breaker = RockBreaker (-2f, 0f);
			EngineHost.RunFrame (0.1f);
			Meet (breaker.gameObject, rock.gameObject);
			if (when == "frozen") {
				BuffFreeze ice = Part<BuffFreeze> ("Ice", "FreezeSkill", false);
				ice.gameObject.AddComponent<Animator> ();
				// A 0.5 s full freeze, after which hitCount is zeroed.
				ice.buffCount = 0.5f;
				ice.percentageBuff = 100f;
				Meet (ice.gameObject, breaker.gameObject);
				EngineHost.RunFrame (0.1f);
				breaker.hitCount = 0f;
			} else {
				// Runs up to 2 s until the shot exists, or until the breaker's hit flag is up.
				CombatTests.RunUntil (() => when == "shot" ? GameObject.Find ("RockBeam(Clone)") != null : breaker.hit, 2f);
			}
			// The breaker is killed by zeroing its hp directly.
			breaker.GetComponent<EnemyController> ().hp = 0f;
			// 14 frames in all. Only a shot already in flight may still land, and the breaker
			// keeps its Dead animation throughout.
			int strikes = Strikes (rock, 0.1f);
			bool deadOnly = true;
			for (int frame = 0; frame < 13; frame++) {
				strikes += Strikes (rock, 0.1f);
				deadOnly &= breaker.SpineCharacter.AnimationName == "Dead";
			}
			Assert.Equal (when == "shot" ? 1 : 0, strikes);
			Assert.True (deadOnly, when);
		}
	}

	/// <summary>A pet on its floor that shoots beams (PetControllerIncreaseDemageAttack), its body a "PetBody" child.</summary>
	static PetControllerIncreaseDemageAttack Pet (float x, float y)
	{
		// A pet tagged "Pet" with keys under fixed names and grade 1. Beam and BeamSkill are the
		// Rigidbody2D of two beam prefabs, so its shots appear as "PetBeam(Clone)" and
		// "PetSkillBeam(Clone)".
		GameObject g = Make ("Pet", "Pet");
		g.transform.position = new Vector3 (x, y, 0);
		g.AddComponent<AudioSource> ();
		g.AddComponent<CircleCollider2D> ();
		PetParameter parameter = g.AddComponent<PetParameter> ();
		parameter.keyPetOnFloor = "Pet On Floor";
		parameter.keyFloorNumbPet = "Floor Numb Pet";
		parameter.keyPetGrade = "Grade Pet";
		PlayerPrefs.SetFloat ("Grade Pet", 1f);
		PetControllerIncreaseDemageAttack pet = g.AddComponent<PetControllerIncreaseDemageAttack> ();
		pet.CharacterSpine = Make<SkeletonAnimation> ("Spine", parent: g).gameObject;
		pet.TurretAim = Make ("TurretAim", parent: g);
		pet.ShootingPos = Make ("ShootingPos", parent: pet.TurretAim).transform;
		pet.levelText = Make<Text> ("LevelText", parent: g);
		pet.priceLevelUpText = Make<Text> ("PriceText", parent: g);
		pet.Beam = Part<BeamManager> ("PetBeam", "Beam").gameObject.AddComponent<Rigidbody2D> ();
		pet.BeamSkill = Part<BeamManager> ("PetSkillBeam", "Beam").gameObject.AddComponent<Rigidbody2D> ();
		pet.SkillAura = Prefab ("SkillAura");
		pet.startAtkPower = 20f;
		pet.attackSpeed = 1f;
		pet.attackSkillSpeed = 60f;
		pet.rotateSpeed = 360f;
		pet.shootingRange = 2f;
		pet.keyPetPowerUp = "Pet Power";
		pet.keyPetLevel = "Pet Level";
		pet.keyPriceLevelUp = "Pet Price";
		// PetBody is a placed child with its own collider; the boss's freeze shot meets it, not
		// the pet.
		Part<PetBody> ("PetBody", "PetBody", false).transform.SetParent (g.transform);
		return pet;
	}

	/// <summary>A boss enemy; its skill effect starts hidden.</summary>
	static EnemyController BossEnemy (string name, out GameObject skillEffect)
	{
		EnemyController enemy = Enemy (-1f, -1f, name);
		enemy.boss = true;
		// The SkillEffect child stays hidden until a skill shows it.
		skillEffect = Make ("SkillEffect", parent: enemy.gameObject);
		skillEffect.SetActive (false);
		return enemy;
	}

	[Fact]
	public void J27_FreezeBossShootsAPet ()
	{
		PlayerPrefs.SetInt ("Wave", 5);
		// Battle is on from the start, and both start points lie on the boss at (-1, -1).
		PlayerPrefs.SetInt ("Battle", 1);
		Point ("StartPos1", -1f, -1f);
		Point ("StartPos2", -1f, -1f);
		PetControllerIncreaseDemageAttack pet = Pet (0f, 0f);
		EnemyController enemy = BossEnemy ("FreezeBoss", out GameObject effect);
		PathFinderEnemyBossAttackFreeze boss = enemy.gameObject.AddComponent<PathFinderEnemyBossAttackFreeze> ();
		boss.SpineCharacter = Make<SkeletonAnimation> ("Spine", parent: enemy.gameObject);
		boss.SkillEffect = effect;
		boss.skillStartCount = 20f;
		boss.TurretAim = Make ("BossAim", parent: boss.gameObject);
		boss.ShootingPos = Make ("BossShootingPos", parent: boss.TurretAim).transform;
		boss.BeamSkill = Part<EnemyAttack> ("FreezeShot").gameObject.AddComponent<Rigidbody2D> ();
		boss.startAttackDelay = 1f;
		boss.timerSkillBuff = 3f;
		boss.rotateSpeed = 360f;
		EngineHost.RunFrame (0.1f);
		// The boss, about 1.41 from the pet, is inside the pet's shootingRange of 2.
		Assert.True (Meet (pet.gameObject, boss.gameObject));
		Meet (boss.gameObject, Crossing (-1f, -1f, Point ("Next", -1.5f, -1.5f)).gameObject);
		// The pet fires within 1.5 s. The freeze shot comes in the next 0.5 s, with the skill
		// effect on and the "Ice" animation playing.
		Assert.True (Appears ("PetBeam(Clone)", 1.5f));
		Assert.True (GameObject.Find ("FreezeShot(Clone)") == null);
		Assert.True (Appears ("FreezeShot(Clone)", 0.5f));
		Assert.True (boss.SkillEffect.activeSelf);
		Assert.Equal ("Ice", boss.SpineCharacter.AnimationName);
		// The freeze shot meets the pet's PetBody child.
		Assert.True (Meet (GameObject.Find ("FreezeShot(Clone)"), pet.transform.Find ("PetBody").gameObject));
		Run (0.8f);
		Assert.True (pet.GetComponent<PetParameter> ().attackFreeze);
		Assert.False (pet.CharacterSpine.GetComponent<SkeletonAnimation> ().enabled);
		// While frozen, attackFreeze is on, the Spine is off and no beam comes for 2 s. Within 1.5
		// s more the pet fires again, thawed, and the boss walks.
		Assert.False (Appears ("PetBeam(Clone)", 2f));
		Assert.True (Appears ("PetBeam(Clone)", 1.5f));
		Assert.False (pet.GetComponent<PetParameter> ().attackFreeze);
		Assert.True (pet.CharacterSpine.GetComponent<SkeletonAnimation> ().enabled);
		Assert.Equal ("Walk", boss.SpineCharacter.AnimationName);
	}

	[Fact]
	public void BossBuffs_DefenceAndSpeedOnEveryEnemyOnce ()
	{
		PlayerPrefs.SetInt ("Wave", 5);
		Point ("StartPos1", -1f, -1f);
		Point ("StartPos2", -1f, -1f);
		// A plain enemy at (3, 3), away from both bosses, with its two buff effects hidden.
		EnemyController goblin = Enemy (3f, 3f, "Goblin");
		goblin.BuffIncreaseSpeedEffect = Make ("SpeedEffect", parent: goblin.gameObject);
		goblin.BuffIncreaseDefenseEffect = Make ("DefenseEffect", parent: goblin.gameObject);
		goblin.BuffIncreaseSpeedEffect.SetActive (false);
		goblin.BuffIncreaseDefenseEffect.SetActive (false);
		EnemyController enemy = BossEnemy ("DefenceBoss", out GameObject effect);
		PathFinderEnemyBossBuffDefense guard = enemy.gameObject.AddComponent<PathFinderEnemyBossBuffDefense> ();
		guard.SpineCharacter = Make<SkeletonAnimation> ("Spine", parent: enemy.gameObject);
		guard.SkillEffect = effect;
		// The defence skill lands between 0.8 and 1.1 s after the crossing.
		guard.skillStartCount = 1f;
		enemy = BossEnemy ("SpeedBoss", out effect);
		PathFinderEnemyBossBuffSpeed runner = enemy.gameObject.AddComponent<PathFinderEnemyBossBuffSpeed> ();
		runner.SpineCharacter = Make<SkeletonAnimation> ("Spine", parent: enemy.gameObject);
		runner.SkillEffect = effect;
		runner.skillStartCount = 2f;
		PathPosition crossing = Crossing (-1f, -1f, Point ("Next", -1.5f, -1.5f));
		BeamManager beam = Part<BeamManager> ("PetBeam", "Beam");
		EngineHost.RunFrame (0.1f);
		Meet (guard.gameObject, crossing.gameObject);
		Meet (runner.gameObject, crossing.gameObject);
		Run (0.8f);
		// The buff is not there yet at 0.8 s; by 1.1 s the goblin and the other boss both carry
		// the defence buff.
		Assert.False (goblin.skillBossBuffIncreaseDefense);
		Run (0.3f);
		Assert.True (goblin.skillBossBuffIncreaseDefense && runner.GetComponent<EnemyController> ().skillBossBuffIncreaseDefense);
		Assert.True (guard.SkillEffect.activeSelf);
		Assert.Equal ("Buff", guard.SpineCharacter.AnimationName);
		EngineHost.RunFrame (0.1f);
		// The goblin's defence effect turns on a frame later.
		Assert.True (goblin.BuffIncreaseDefenseEffect.activeSelf);
		// 40 less the medium defence (10) and 30 % more of it: 27.
		Shoot (beam, goblin, 40f);
		// 10 + 3 = 13 off 40 gives 27, and 90 - 27 = 63.
		Assert.Equal (63f, goblin.hp, 3);
		// Halved by a flood when the speed skill comes: 0.3 on its own 0.5, and it keeps that after the flood.
		BuffReduceSpeedWaterFlood flood = Part<BuffReduceSpeedWaterFlood> ("WaterFlood", "BuffReduceSpeed", false);
		flood.percentageBuff = 50f;
		Meet (flood.gameObject, goblin.gameObject);
		Run (1f);
		// 0.5 + 0.3 = 0.8, halved by the flood, is 0.4; without the flood it is 0.8.
		Assert.Equal (0.4f, goblin.speed, 3);
		Object.Destroy (flood.gameObject);
		Run (0.2f);
		Assert.Equal (0.8f, goblin.speed, 3);
		Assert.True (goblin.BuffIncreaseSpeedEffect.activeSelf);
		// The defence boss keeps a speed of 0.5.
		Assert.Equal (0.5f, guard.GetComponent<EnemyController> ().speed);
		Assert.True (runner.SkillEffect.activeSelf);
		Run (1f);
		Assert.Equal ("Walk", guard.SpineCharacter.AnimationName);
		// A second crossing for the speed boss. 3 s later the goblin is still at 0.8, so the buff
		// does not stack.
		Meet (runner.gameObject, crossing.gameObject);
		Run (3f);
		Assert.Equal (0.8f, goblin.speed, 3);
	}

	/// <summary>The battle's skill bar: wave 12 opens the meteor and freeze skills; the freeze cast freezes what it lands on.</summary>
	static SkillPlayerManager SkillBar ()
	{
		// Wave 12 sets which skills are unlocked, and the camera is placed at z -10 in front of
		// the field.
		PlayerPrefs.SetInt ("Wave", 12);
		Make<Camera> ("Main Camera", "MainCamera").transform.position = new Vector3 (0, 0, -10);
		// The tests find ButtonMenu by name to check that it is switched off while a skill is
		// armed.
		Make<Button> ("ButtonMenu");
		Make<Button> ("ButtonSettingOpen");
		SkillPlayerManager skills = Make<SkillPlayerManager> ("SkillPlayerManager");
		skills.gameObject.AddComponent<AudioSource> ();
		skills.LightningLock = Make ("LightningLock");
		skills.FreezeLock = Make ("FreezeLock");
		skills.MeteorLock = Make ("MeteorLock");
		skills.BarMpFill = Make<Image> ("BarMpFill");
		skills.ButtonSkillLightning = SkillButton ("ButtonSkillLightning", out skills.ButtonSpriteLightning);
		skills.ButtonSkillFreeze = SkillButton ("ButtonSkillFreeze", out skills.ButtonSpriteFreeze);
		skills.ButtonSkillMeteor = SkillButton ("ButtonSkillMeteor", out skills.ButtonSpriteMeteor);
		skills.AlertNotAttackArea = Prefab ("AlertNotAttackArea");
		skills.lightningSkillCost = 8f;
		skills.freezeSkillCost = 5f;
		skills.meteorSkillCost = 4f;
		skills.startTimeFreeze = 4f;
		// The freeze cast is a FreezeSkill prefab that leaves an "Ice" BuffReduceSpeed marked
		// freezingSkill; the bar fires its Rigidbody2D.
		ExplosionBuffReduceSpeedNearby freeze = Part<ExplosionBuffReduceSpeedNearby> ("FreezeSkill");
		freeze.destroyDellay = 1f;
		BuffReduceSpeed ice = Part<BuffReduceSpeed> ("Ice", "BuffReduceSpeed");
		ice.freezingSkill = true;
		freeze.BuffReduceSpeed = ice.gameObject;
		freeze.gameObject.AddComponent<FreezeSkillAttack> ();
		skills.FreezingAttackSkill = freeze.gameObject.AddComponent<Rigidbody2D> ();
		return skills;

		// A static local function after the return: each button gets an Image, a Button and two
		// sprites that the tests compare by index.
		static GameObject SkillButton (string name, out Sprite[] sprites)
		{
			GameObject button = Make (name);
			button.AddComponent<Image> ();
			button.AddComponent<Button> ();
			sprites = new[] { new Sprite (), new Sprite () };
			return button;
		}
	}

	[Fact]
	public void J28_PlayerCastsFreeze ()
	{
		PlayerPrefs.SetInt ("Battle", 1);
		// 3 mana against a freeze cost of 5.
		PlayerPrefs.SetFloat ("BarMp", 3f);
		Canvas petCanvas = Make<Canvas> ("PetCanvas", "Canvas Pet");
		SkillPlayerManager skills = SkillBar ();
		EngineHost.RunFrame (0.1f);
		// Wave 12 opens freeze but not lightning, and the freeze button is off for lack of mana.
		Assert.False (skills.FreezeLock.activeSelf);
		Assert.True (skills.LightningLock.activeSelf);
		Assert.False (skills.ButtonSkillFreeze.GetComponent<Button> ().interactable);
		// Pressing it without mana leaves sprite 1.
		skills.FreezeSkill ();
		EngineHost.RunFrame (0.1f);
		Assert.Same (skills.ButtonSpriteFreeze[1], skills.ButtonSkillFreeze.GetComponent<Image> ().sprite);
		Run (7f);
		// 7 s of battle refill the bar to 0.516, that is 5.16 of a full 10, enough for the freeze.
		Assert.Equal (0.516f, skills.BarMpFill.fillAmount, 2);
		Assert.True (skills.ButtonSkillFreeze.GetComponent<Button> ().interactable);
		// Now it arms: sprite 0 shows, and the pet canvas and menu button are off while the player
		// picks a spot.
		skills.FreezeSkill ();
		EngineHost.RunFrame (0.1f);
		Assert.Same (skills.ButtonSpriteFreeze[0], skills.ButtonSkillFreeze.GetComponent<Image> ().sprite);
		Assert.False (petCanvas.enabled);
		Assert.False (GameObject.Find ("ButtonMenu").GetComponent<Button> ().enabled);

		// A touch outside the field only warns; one inside casts there and spends the MP.
		EngineHost.SetInput (touches: new Vector2 (0f, -4f));
		EngineHost.RunFrame (0.1f);
		Assert.NotNull (GameObject.Find ("AlertNotAttackArea(Clone)"));
		Assert.Null (GameObject.Find ("FreezeSkill(Clone)"));
		// (0, -4) lies outside the field and (1, 1) inside it.
		EngineHost.SetInput (touches: new Vector2 (1f, 1f));
		EngineHost.RunFrame (0.1f);
		GameObject cast = GameObject.Find ("FreezeSkill(Clone)");
		Assert.Equal (new Vector3 (1f, 1f, 0f), cast.transform.position);
		// About 0.25 is left after the cost of 5. Each magic-use counter reads 1, and the canvas
		// and menu are back on.
		Assert.Equal (0.25f, PlayerPrefs.GetFloat ("BarMp"), 2);
		Assert.Equal (1f, PlayerPrefs.GetFloat ("UseSkillMagic25x"));
		Assert.Equal (1f, PlayerPrefs.GetFloat ("UseSkillMagic100x"));
		Assert.Equal (1f, PlayerPrefs.GetFloat ("UseSkillMagic250x"));
		Assert.True (petCanvas.enabled);
		Assert.True (GameObject.Find ("ButtonMenu").GetComponent<Button> ().enabled);

		// The cast holds the saved freeze time and freezes the enemy it lands on for it.
		EnemyController enemy = Enemy (1f, 1f);
		EngineHost.RunFrame (0.1f);
		Assert.True (Meet (cast, enemy.gameObject));
		// The ice left by the cast carries startTimeFreeze, 4 s.
		Assert.Equal (4f, Newest ("BuffReduceSpeed").GetComponent<BuffReduceSpeed> ().buffCount);
		Assert.True (Meet (Newest ("BuffReduceSpeed"), enemy.gameObject));
		// The enemy is still frozen at 3.8 s and thawed by 4.3 s.
		Run (3.8f);
		Assert.Equal (0f, enemy.speed);
		Assert.True (enemy.freeze);
		Run (0.5f);
		Assert.False (enemy.freeze);
		Assert.Equal (0.5f, enemy.speed);
	}

	[Fact]
	public void PlayerSkills_RefillOnlyInBattleAndOneArmedAtATime ()
	{
		PlayerPrefs.SetFloat ("BarMp", 5f);
		SkillPlayerManager skills = SkillBar ();
		// Out of battle the bar does not refill.
		Run (1f);
		Assert.Equal (5f, PlayerPrefs.GetFloat ("BarMp"));
		// Mana of exactly the freeze cost turns its button on.
		Assert.True (skills.ButtonSkillFreeze.GetComponent<Button> ().interactable);
		// Meteor arms and shows sprite 0. Arming freeze then disarms meteor (sprite 1), and a
		// second freeze press disarms freeze.
		skills.MeteorSkill ();
		EngineHost.RunFrame (0.1f);
		Assert.Same (skills.ButtonSpriteMeteor[0], skills.ButtonSkillMeteor.GetComponent<Image> ().sprite);
		skills.FreezeSkill ();
		EngineHost.RunFrame (0.1f);
		Assert.Same (skills.ButtonSpriteFreeze[0], skills.ButtonSkillFreeze.GetComponent<Image> ().sprite);
		Assert.Same (skills.ButtonSpriteMeteor[1], skills.ButtonSkillMeteor.GetComponent<Image> ().sprite);
		skills.FreezeSkill ();
		EngineHost.RunFrame (0.1f);
		Assert.Same (skills.ButtonSpriteFreeze[1], skills.ButtonSkillFreeze.GetComponent<Image> ().sprite);
		Assert.True (GameObject.Find ("ButtonMenu").GetComponent<Button> ().enabled);
		// With nothing armed, the touch casts nothing.
		EngineHost.SetInput (touches: new Vector2 (1f, 1f));
		EngineHost.RunFrame (0.1f);
		Assert.Null (GameObject.Find ("FreezeSkill(Clone)"));
		PlayerPrefs.SetInt ("Battle", 1);
		// 17 s of battle fill the bar from 5 to the cap of 10.
		Run (17f);
		Assert.InRange (PlayerPrefs.GetFloat ("BarMp"), 10f, 10.03f);
		Assert.Equal (1f, skills.BarMpFill.fillAmount);
	}

	[Fact]
	public void PlayerSkills_LightningAndMeteorStrikeWithTheirSavedAttack ()
	{
		// Lightning is opened by its flag, and 20 mana covers both casts.
		PlayerPrefs.SetInt ("LightningSkillOpen", 1);
		PlayerPrefs.SetFloat ("LightningSkillAttack", 120f);
		PlayerPrefs.SetFloat ("MeteorSkillAttack", 80f);
		PlayerPrefs.SetFloat ("BarMp", 20f);
		SkillPlayerManager skills = SkillBar ();
		skills.LightningAttackSkill = Part<BeamManager> ("LightningSkill", "LightningSkill").gameObject.AddComponent<Rigidbody2D> ();
		skills.MeteorAttackSkill = Part<BeamManager> ("MeteorSkill", "MeteorSkill").gameObject;
		EnemyController enemy = Enemy (1f, 1f);
		EngineHost.RunFrame (0.1f);
		float hp = enemy.hp;

		// Lightning ignores defence; the meteor's 80 loses the medium defence (20).
		skills.LightningSkill ();
		EngineHost.SetInput (touches: new Vector2 (1f, 1f));
		EngineHost.RunFrame (0.1f);
		Assert.True (Meet (GameObject.Find ("LightningSkill(Clone)"), enemy.gameObject));
		Assert.Equal (hp - 120f, enemy.hp, 3);
		skills.MeteorSkill ();
		EngineHost.SetInput (touches: new Vector2 (1f, 1f));
		EngineHost.RunFrame (0.1f);
		Assert.True (Meet (GameObject.Find ("MeteorSkill(Clone)"), enemy.gameObject));
		// 120 + 60 = 180 taken in all.
		Assert.Equal (hp - 180f, enemy.hp, 3);
	}
}
