/*
 * Exercises the summon panel, the tree and gallery buttons that open it, and the collection's pet
 * icons and status board, all built by hand from GameObjects and components. The helpers build the
 * pieces: SummonScene wires every field the panel reads and leaves it closed, OpenByTree runs a
 * frame before and after the tap, WalkingEnemy and Effects supply what the panel pauses, and Board
 * supplies what the icons fill in. Each test seeds PlayerPrefs, fixes Random's seed before a
 * summon so the roll repeats, runs set spans of frames, and asserts PlayerPrefs values and UI
 * state.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SummonTests : Scene
{
	/// <summary>
	/// Each Sprite is a separate new object, so Assert.Same can tell which index of an array the
	/// code picked.
	/// </summary>
	static Sprite[] Sprites (int count)
	{
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++) sprites[i] = new Sprite ();
		return sprites;
	}

	/// <summary>prefix1 .. prefixN, as the Inspector lists names and keys.</summary>
	static string[] Numbered (string prefix, int count)
	{
		string[] names = new string[count];
		// Numbering starts at 1: Numbered ("GradePetRare", 8) yields GradePetRare1 to
		// GradePetRare8, so element 4 holds GradePetRare5.
		for (int i = 0; i < count; i++) names[i] = prefix + (i + 1);
		return names;
	}

	/// <summary>The menu's first run writes the game-wide defaults of a new save; then the player leaves it.</summary>
	static void FreshSave ()
	{
		StartMenu menu = Make<StartMenu> ("StartMenu");
		// One frame lets the menu write the save defaults before it is destroyed and the test's
		// own values go in after them.
		EngineHost.RunFrame (0.1f);
		Object.Destroy (menu.gameObject);
	}

	/// <summary>The gameplay scene's tree gem and its closed summon panel (crystal price 10, gem price 60).</summary>
	static SummonManager SummonScene ()
	{
		// The tree carries an AudioSource and a Collider2D because J14 checks that a tap plays its
		// sound and disables its collider.
		OpenPanelSummon tree = Make<OpenPanelSummon> ("TreeGem");
		tree.gameObject.AddComponent<AudioSource> ();
		tree.gameObject.AddComponent<Collider2D> ();
		tree.ParticleTreeGem = Make ("ParticleTreeGem", parent: tree.gameObject);
		GameObject panel = Make ("PanelSummon");
		panel.AddComponent<AudioSource> ();
		SummonManager summon = panel.AddComponent<SummonManager> ();
		tree.PanelSummon = panel;
		summon.TreeGem = tree.gameObject;
		// Panelmenu starts hidden; the gallery test turns it on to stand for the menu pause.
		summon.Panelmenu = Hidden ("Panelmenu", null);
		// A crystal summon costs 10 and a gem summon 60. The tests' balances are set against these
		// prices, so 25 crystals leave 15.
		summon.crystalSummonPice = 10f;
		summon.gemSummonPrice = 60f;
		summon.buttonAudio = new AudioClip ();
		summon.summonAudio = new[] { new AudioClip (), new AudioClip () };
		// Each summon button gets an Image. The tests expect its sprite to be
		// ButtonSummonSprite[1] while the balance covers the price and [0] once it does not.
		summon.buttonSummonCommonToEpic = Make<Button> ("ButtonSummonCrystal", parent: panel);
		summon.buttonSummonCommonToEpic.gameObject.AddComponent<Image> ();
		summon.buttonSummonCommonToLegend = Make<Button> ("ButtonSummonGem", parent: panel);
		summon.buttonSummonCommonToLegend.gameObject.AddComponent<Image> ();
		summon.ButtonSummonSprite = Sprites (2);
		// The effect panel starts hidden and is shown as soon as a summon succeeds; its children
		// are the parts the reveal fills in over the following seconds.
		GameObject effect = summon.PanelSummonEffect = Hidden ("PanelSummonEffect", panel);
		summon.ClassImage = Make<Image> ("ClassImage", parent: effect);
		summon.classImageSprite = Sprites (4);
		summon.petNameText = Make<Text> ("PetName", parent: effect);
		summon.IconPetSummon = Hidden ("IconPetSummon", effect);
		summon.IconPet = Make<SpriteRenderer> ("IconPet", parent: summon.IconPetSummon).gameObject;
		summon.BarGrade = Make ("BarGrade", parent: effect);
		summon.BarGradeFill = Make<Image> ("BarGradeFill", parent: summon.BarGrade);
		summon.BarCountGradePoinText = Make<Text> ("BarCountGradePoin", parent: summon.BarGrade);
		summon.BarGradeFillGlow = Hidden ("BarGradeFillGlow", summon.BarGrade);
		summon.StarGradePet = Make<SpriteRenderer> ("StarGradePet", parent: effect).gameObject;
		summon.StarGradePetIncrease = Hidden ("StarGradePetIncrease", effect);
		summon.StarGradePetIncrease.AddComponent<Animator> ();
		summon.Star1 = Make<SpriteRenderer> ("Star1", parent: effect).gameObject;
		summon.Star2 = Make<SpriteRenderer> ("Star2", parent: effect).gameObject;
		summon.Star3 = Make<SpriteRenderer> ("Star3", parent: effect).gameObject;
		// Eighteen star sprites indexed by grade minus one: a grade 1 pet shows element 0 and a
		// grade 18 pet element 17.
		summon.StarGradePetSprite = Sprites (18);
		summon.ButtonOk = Hidden ("ButtonOk", effect);
		summon.dropGemPos = Make ("DropGemPos", parent: effect).transform;
		// A prefab carrying SpawnText and Text; J16 finds its clone by the name
		// SpawnGemText(Clone) and reads "+1" from it.
		summon.SpawnGemText = Prefab ("SpawnGemText");
		SpawnText gemText = summon.SpawnGemText.AddComponent<SpawnText> ();
		gemText.spawnText = summon.SpawnGemText.AddComponent<Text> ();
		gemText.dropItem = true;
		// Names, grade keys and icons run in parallel for each class (6 common, 8 rare, 7 epic, 2
		// legend). Rare pet 5 is "Rare pet 5", GradePetRare5 and IconRarePet[4].
		summon.petCommonName = Numbered ("Common pet ", 6);
		summon.petRareName = Numbered ("Rare pet ", 8);
		summon.petEpicName = Numbered ("Epic pet ", 7);
		summon.petLegendName = Numbered ("Legend pet ", 2);
		summon.keyPetCommonGrade = Numbered ("GradePetCommon", 6);
		summon.keyPetRareGrade = Numbered ("GradePetRare", 8);
		summon.keyPetEpicGrade = Numbered ("GradePetEpic", 7);
		summon.keyPetLegendGrade = Numbered ("GradePetLegend", 2);
		summon.IconCommonPet = Sprites (6);
		summon.IconRarePet = Sprites (8);
		summon.IconEpicPet = Sprites (7);
		summon.IconLegendPet = Sprites (2);
		// Deactivated last, once every field is set, so the panel begins closed and only an open
		// call shows it.
		panel.SetActive (false);
		return summon;
	}

	/// <summary>The tree is tapped once its Start has run: the panel opens and starts.</summary>
	static void OpenByTree (SummonManager summon)
	{
		// The first frame lets the tree's Start run before the tap; the second lets the newly
		// opened panel start.
		EngineHost.RunFrame (0.1f);
		summon.TreeGem.SendMessage ("OnMouseDown");
		EngineHost.RunFrame (0.1f);
	}

	/// <summary>An enemy walking from the left toward StartPos1/StartPos2, with its Spine body and hp Canvas.</summary>
	static EnemyController WalkingEnemy ()
	{
		// Both start positions sit at x = 10, so the enemy's x grows while it walks; J14 relies on
		// this to see it stop and resume.
		Make ("StartPos1").transform.position = new Vector3 (10f, 0f, 0f);
		Make ("StartPos2").transform.position = new Vector3 (10f, 0f, 0f);
		EnemyController enemy = Make<EnemyController> ("Enemy", "Enemy");
		enemy.keyEnemy = "EnemySlime";
		enemy.hpLow = true;
		enemy.speedMedium = true;
		enemy.gameObject.AddComponent<Collider2D> ();
		GameObject canvas = Make ("Canvas", parent: enemy.gameObject);
		enemy.barFill = Make<Image> ("BarFill", parent: canvas);
		// Walking and J14 look up the Spine child and the Canvas by these names.
		enemy.gameObject.AddComponent<PathFinderEnemyCommon> ().SpineCharacter = Make<SkeletonAnimation> ("Spine", "SpineEnemy", enemy.gameObject);
		return enemy;
	}

	/// <summary>One live effect of each tag the panel pauses, each with the parts the scripts look up.</summary>
	static GameObject[] Effects ()
	{
		GameObject[] effects = {
			Make<BuffDemage> ("BuffDemage", "BuffDemage").gameObject,
			Make<BuffFreeze> ("BuffFreeze", "FreezeSkill").gameObject,
			Make<BuffReduceDefense> ("BuffReduceDefense", "BuffReduceDefense").gameObject,
			Make<BuffReduceSpeed> ("BuffReduceSpeed", "BuffReduceSpeed").gameObject,
			Make<BuffDemageArea> ("DemageArea", "DemageArea").gameObject,
		};
		// Each effect gets a count of 10, and the damage area a delay of 10, before its scripts
		// first run.
		effects[0].GetComponent<BuffDemage> ().buffCount = 10f;
		effects[1].GetComponent<BuffFreeze> ().buffCount = 10f;
		effects[2].GetComponent<BuffReduceDefense> ().buffCount = 10f;
		effects[3].GetComponent<BuffReduceSpeed> ().buffCount = 10f;
		effects[4].GetComponent<BuffDemageArea> ().destroyDellay = 10f;
		// Only the damage area has a Collider2D; Running treats a missing collider as running.
		effects[4].AddComponent<Collider2D> ();
		foreach (GameObject effect in effects) {
			effect.AddComponent<SpriteRenderer> ();
			effect.AddComponent<Animator> ();
		}
		return effects;
	}

	static bool Running (GameObject effect)
	{
		// GetComponent<MonoBehaviour> finds the buff script, since neither SpriteRenderer nor
		// Animator is a MonoBehaviour. An effect counts as running only if its renderer, animator,
		// script and any collider are all enabled.
		return effect.GetComponent<SpriteRenderer> ().enabled && effect.GetComponent<Animator> ().enabled && effect.GetComponent<MonoBehaviour> ().enabled
			&& (effect.GetComponent<Collider2D> () == null || effect.GetComponent<Collider2D> ().enabled);
	}

	static bool Walking (EnemyController enemy)
	{
		// Walking needs every part back: the controller, collider and pathfinder enabled, and the
		// Spine body and hp Canvas active.
		return enemy.enabled && enemy.GetComponent<Collider2D> ().enabled && enemy.GetComponent<PathFinderEnemyCommon> ().enabled
			&& enemy.transform.Find ("Spine").gameObject.activeSelf && enemy.transform.Find ("Canvas").gameObject.activeSelf;
	}

	[Fact]
	public void J14_OpenSummon ()
	{
		PlayerPrefs.SetInt ("DoubleSpeed", 1);
		// The test expects opening the panel to set Battle from 1 to 0, and closing it to set
		// Battle back to 1.
		PlayerPrefs.SetInt ("Battle", 1);
		// Ten crystals, exactly the crystal price; the tree's particle is expected to show after
		// half a second, while the gallery test, with no crystals and Battle 0, expects it hidden.
		PlayerPrefs.SetFloat ("Crystal", 10f);
		SummonManager summon = SummonScene ();
		EnemyController enemy = WalkingEnemy ();
		GameObject[] effects = Effects ();
		Run (0.5f);
		Assert.True (summon.TreeGem.GetComponent<OpenPanelSummon> ().ParticleTreeGem.activeSelf);
		Assert.True (enemy.transform.position.x > 0.2f);

		// Tapped straight away, since Run (0.5f) has already let the tree start. The position is
		// taken right after, so the later check proves the enemy froze.
		summon.TreeGem.SendMessage ("OnMouseDown");
		Vector3 stopped = enemy.transform.position;
		Run (1f);
		Assert.Equal (0, PlayerPrefs.GetInt ("Battle"));
		Assert.True (summon.gameObject.activeSelf);
		Assert.True (summon.TreeGem.GetComponent<AudioSource> ().isPlaying);
		Assert.False (summon.TreeGem.GetComponent<Collider2D> ().enabled);
		Assert.False (enemy.enabled || enemy.GetComponent<Collider2D> ().enabled || enemy.GetComponent<PathFinderEnemyCommon> ().enabled);
		Assert.False (enemy.transform.Find ("Spine").gameObject.activeSelf || enemy.transform.Find ("Canvas").gameObject.activeSelf);
		Assert.Equal (stopped, enemy.transform.position);
		// Every paused effect has its renderer, animator and script off, and the damage area its
		// collider too.
		Assert.All (effects, effect => Assert.False (effect.GetComponent<SpriteRenderer> ().enabled || effect.GetComponent<Animator> ().enabled || effect.GetComponent<MonoBehaviour> ().enabled));
		Assert.False (effects[4].GetComponent<Collider2D> ().enabled);

		summon.ExitButton ();
		// Closing takes between 0.4 s and 0.6 s: the panel is still open after this run and closed
		// after the next.
		Run (0.4f);
		Assert.True (summon.gameObject.activeSelf);
		Run (0.2f);
		Assert.False (summon.gameObject.activeSelf);
		Assert.True (summon.TreeGem.GetComponent<Collider2D> ().enabled);
		Assert.Equal (1, PlayerPrefs.GetInt ("Battle"));
		// Closing also puts the time scale back to 1 and restarts the enemy and every effect.
		Assert.Equal (1f, Time.timeScale);
		Assert.True (Walking (enemy));
		Assert.All (effects, effect => Assert.True (Running (effect)));
		// A further run shows the enemy really moves again, not only that its parts are enabled.
		Run (0.2f);
		Assert.True (enemy.transform.position.x > stopped.x);
	}

	[Fact]
	public void J14_OpenSummon_FromGalleryLeavesTheMenuPause ()
	{
		PlayerPrefs.SetInt ("DoubleSpeed", 1);
		// Battle 0 with Panelmenu active stands for opening from the menu pause; the enemy is
		// disabled by hand to match that pause.
		PlayerPrefs.SetInt ("Battle", 0);
		SummonManager summon = SummonScene ();
		summon.Panelmenu.SetActive (true);
		OpenPanelSummonFromGallery gallery = Make<OpenPanelSummonFromGallery> ("ButtonSummonGallery");
		gallery.gameObject.AddComponent<AudioSource> ();
		gallery.PanelSummon = summon.gameObject;
		EnemyController enemy = WalkingEnemy ();
		enemy.enabled = false;
		enemy.GetComponent<PathFinderEnemyCommon> ().enabled = false;
		Run (0.2f);
		Assert.False (summon.TreeGem.GetComponent<OpenPanelSummon> ().ParticleTreeGem.activeSelf);

		gallery.OpenPanelSummon ();
		Run (0.2f);
		Assert.True (summon.gameObject.activeSelf);
		Assert.True (gallery.GetComponent<AudioSource> ().isPlaying);
		summon.ExitButton ();
		// After closing, Battle stays 0 and the enemy stays disabled: leaving the panel keeps the
		// menu pause instead of starting the battle.
		Run (0.6f);
		Assert.False (summon.gameObject.activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("Battle"));
		Assert.False (enemy.enabled || enemy.GetComponent<PathFinderEnemyCommon> ().enabled);
	}

	[Fact]
	public void J15_CrystalSummon ()
	{
		// The save defaults are written first, so the values set next are not overwritten.
		FreshSave ();
		PlayerPrefs.SetFloat ("Crystal", 25f);
		// SummonCount and the three Summon counters start at 5; one summon is expected to raise
		// the counters to 6.
		PlayerPrefs.SetInt ("SummonCount", 5);
		PlayerPrefs.SetFloat ("Summon10Pet", 5f);
		PlayerPrefs.SetFloat ("Summon25Pet", 5f);
		PlayerPrefs.SetFloat ("Summon50Pet", 5f);
		// Rare pet 5 is owned at grade 1 with 1 of 2 grade points. The seeded roll gives it again,
		// so its point fills the bar: grade 2, points back to 0 and a new maximum of 3.
		PlayerPrefs.SetInt ("RarePet5", 1);
		PlayerPrefs.SetFloat ("GradePoinPetRare5", 1f);
		PlayerPrefs.SetFloat ("GradePoinMaxPetRare5", 2f);
		PlayerPrefs.SetFloat ("GradePetRare5", 1f);
		SummonManager summon = SummonScene ();
		OpenByTree (summon);
		Assert.Same (summon.ButtonSummonSprite[1], summon.buttonSummonCommonToEpic.GetComponent<Image> ().sprite);

		Random.InitState (23);
		// Price, counters and grade change at once, before any frame runs, while the class image
		// stays hidden.
		summon.ButtonSummonCommonToEpic ();
		Assert.Equal (15f, PlayerPrefs.GetFloat ("Crystal"));
		Assert.Equal (6f, PlayerPrefs.GetFloat ("Summon10Pet"));
		Assert.Equal (6f, PlayerPrefs.GetFloat ("Summon25Pet"));
		Assert.Equal (6f, PlayerPrefs.GetFloat ("Summon50Pet"));
		Assert.Equal (2f, PlayerPrefs.GetFloat ("GradePetRare5"));
		Assert.Equal (0f, PlayerPrefs.GetFloat ("GradePoinPetRare5"));
		Assert.Equal (3f, PlayerPrefs.GetFloat ("GradePoinMaxPetRare5"));
		Assert.True (summon.PanelSummonEffect.activeSelf);
		Assert.False (summon.ClassImage.enabled);

		// After 1 s the rare class image, name, icon and the still-grade-1 star (element 0) are
		// shown, with summonAudio[0] as the clip.
		Run (1f);
		Assert.Same (summon.summonAudio[0], summon.GetComponent<AudioSource> ().clip);
		Assert.True (summon.ClassImage.enabled && summon.IconPetSummon.activeSelf);
		Assert.Same (summon.classImageSprite[1], summon.ClassImage.sprite);
		Assert.Equal ("Rare pet 5", summon.petNameText.text);
		Assert.Same (summon.IconRarePet[4], summon.IconPet.GetComponent<SpriteRenderer> ().sprite);
		Assert.Same (summon.StarGradePetSprite[0], summon.StarGradePet.GetComponent<SpriteRenderer> ().sprite);
		// At 2.6 s the bar shows the old 2/2 full with the grade-up trigger set; at 4 s it has
		// moved to 0/3 and the OK button appears.
		Run (1.6f);
		Assert.Equal (1f, summon.BarGradeFill.fillAmount);
		Assert.Equal ("2/2", summon.BarCountGradePoinText.text);
		Assert.Contains ("isStarGrade2", summon.StarGradePetIncrease.GetComponent<Animator> ().triggers);
		Assert.False (summon.StarGradePet.activeSelf);
		Run (1.4f);
		Assert.Equal ("0/3", summon.BarCountGradePoinText.text);
		Assert.Equal (0f, summon.BarGradeFill.fillAmount);
		Assert.True (summon.ButtonOk.activeSelf);

		// Closing the reveal needs no frame: the panel, icon and OK button are hidden at once.
		summon.ExitPanelSummonEffectButton ();
		Assert.False (summon.PanelSummonEffect.activeSelf || summon.IconPetSummon.activeSelf || summon.ButtonOk.activeSelf);
		summon.ExitButton ();
		Run (0.6f);
		Assert.False (summon.gameObject.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("Battle"));
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void J15_CrystalSummon_ThirdIsRareAndTooFewCrystalsGiveNothing ()
	{
		// Fifteen crystals pay for one summon of 10 but not a second; SummonCount 2 makes this the
		// third summon, which the test expects to be rare.
		PlayerPrefs.SetFloat ("Crystal", 15f);
		PlayerPrefs.SetInt ("SummonCount", 2);
		SummonManager summon = SummonScene ();
		OpenByTree (summon);
		Random.InitState (0);
		summon.ButtonSummonCommonToEpic ();
		Run (4f);
		// Rare pet 6 is new: owned, grade 1, with 0 of 2 points.
		Assert.Equal (1, PlayerPrefs.GetInt ("RarePet6"));
		Assert.Same (summon.classImageSprite[1], summon.ClassImage.sprite);
		Assert.Equal (0f, PlayerPrefs.GetFloat ("GradePoinPetRare6"));
		Assert.Equal (2f, PlayerPrefs.GetFloat ("GradePoinMaxPetRare6"));
		Assert.Equal (1f, PlayerPrefs.GetFloat ("GradePetRare6"));
		Assert.Equal ("0/2", summon.BarCountGradePoinText.text);
		Assert.Same (summon.StarGradePetSprite[0], summon.StarGradePet.GetComponent<SpriteRenderer> ().sprite);
		// Five crystals are below the price, so the button shows element 0.
		Assert.Same (summon.ButtonSummonSprite[0], summon.buttonSummonCommonToEpic.GetComponent<Image> ().sprite);
		summon.ExitPanelSummonEffectButton ();

		// The refused summon changes nothing: crystals stay 5, the counter stays 1, no reveal
		// opens, the last pet's name stays and SummonCount stays 3.
		summon.ButtonSummonCommonToEpic ();
		Run (4f);
		Assert.Equal (5f, PlayerPrefs.GetFloat ("Crystal"));
		Assert.Equal (1f, PlayerPrefs.GetFloat ("Summon10Pet"));
		Assert.False (summon.PanelSummonEffect.activeSelf);
		Assert.Equal ("Rare pet 6", summon.petNameText.text);
		Assert.Equal (3, PlayerPrefs.GetInt ("SummonCount"));
	}

	[Fact]
	public void J15_CrystalSummon_TutorialGivesCommonPets1And2 ()
	{
		// Tutorial step 1 is expected to give Common pet 1 and to advance to 2 on summoning, 3 on
		// closing the reveal and 4 on closing the panel. Twenty crystals pay for the two summons,
		// leaving 0.
		PlayerPrefs.SetInt ("Tutorial", 1);
		PlayerPrefs.SetFloat ("Crystal", 20f);
		SummonManager summon = SummonScene ();
		OpenByTree (summon);
		summon.ButtonSummonCommonToEpic ();
		Assert.Equal (1, PlayerPrefs.GetInt ("CommonPet1"));
		Assert.Equal ("Common pet 1", summon.petNameText.text);
		Assert.Same (summon.classImageSprite[0], summon.ClassImage.sprite);
		Assert.Equal (2, PlayerPrefs.GetInt ("Tutorial"));
		Run (4f);
		summon.ExitPanelSummonEffectButton ();
		Assert.Equal (3, PlayerPrefs.GetInt ("Tutorial"));
		summon.ExitButton ();
		Run (0.6f);
		Assert.Equal (4, PlayerPrefs.GetInt ("Tutorial"));

		// The battle reloads the scene; the tutorial goes on to the tree's step 9.
		SceneManager.LoadScene ("Gameplay1");
		// After the load, a fresh panel is built: step 9 goes to 10 on the tap, 11 on summoning
		// Common pet 2, and 13 once both are closed.
		EngineHost.RunFrame (0.1f);
		PlayerPrefs.SetInt ("Tutorial", 9);
		summon = SummonScene ();
		OpenByTree (summon);
		Assert.Equal (10, PlayerPrefs.GetInt ("Tutorial"));
		summon.ButtonSummonCommonToEpic ();
		Assert.Equal (1, PlayerPrefs.GetInt ("CommonPet2"));
		Assert.Equal ("Common pet 2", summon.petNameText.text);
		Assert.Equal (11, PlayerPrefs.GetInt ("Tutorial"));
		Run (4f);
		summon.ExitPanelSummonEffectButton ();
		summon.ExitButton ();
		Run (0.6f);
		Assert.Equal (13, PlayerPrefs.GetInt ("Tutorial"));
		Assert.Equal (0f, PlayerPrefs.GetFloat ("Crystal"));

		// The tutorial over and the third (rare) summon past, the same screen summons any common pet again.
		PlayerPrefs.SetInt ("Tutorial", 16);
		// With the tutorial over and the rare third summon past, the same panel is reopened. The
		// class sprite stays common, but the pet is no longer Common pet 2 by force.
		PlayerPrefs.SetInt ("SummonCount", 3);
		PlayerPrefs.SetFloat ("Crystal", 10f);
		OpenByTree (summon);
		Random.InitState (1);
		summon.ButtonSummonCommonToEpic ();
		Assert.Same (summon.classImageSprite[0], summon.ClassImage.sprite);
		Assert.NotEqual ("Common pet 2", summon.petNameText.text);
	}

	[Fact]
	public void J16_GemSummon ()
	{
		// Seventy gems pay for one summon of 60. Epic pet 6 is at grade 18, the last star sprite,
		// with 3 of 19 points, and the seeded roll gives it again.
		PlayerPrefs.SetFloat ("Gem", 70f);
		PlayerPrefs.SetInt ("EpicPet6", 1);
		PlayerPrefs.SetFloat ("GradePoinPetEpic6", 3f);
		PlayerPrefs.SetFloat ("GradePoinMaxPetEpic6", 19f);
		PlayerPrefs.SetFloat ("GradePetEpic6", 18f);
		SummonManager summon = SummonScene ();
		OpenByTree (summon);
		Assert.Same (summon.ButtonSummonSprite[1], summon.buttonSummonCommonToLegend.GetComponent<Image> ().sprite);
		Random.InitState (10);
		summon.ButtonSummonEpicToLegend ();
		Assert.Equal (10f, PlayerPrefs.GetFloat ("Gem"));
		Assert.Equal (1f, PlayerPrefs.GetFloat ("Summon10Pet"));
		Assert.Equal ("Epic pet 6", summon.petNameText.text);
		Assert.Same (summon.classImageSprite[2], summon.ClassImage.sprite);
		Assert.Same (summon.StarGradePetSprite[17], summon.StarGradePet.GetComponent<SpriteRenderer> ().sprite);

		// At grade 18 the point is not stored, so it stays 3. The bar reads " Grade Max ", full
		// and glowing. One gem is credited between 3 s and 3.6 s, with a "+1" text that is gone by
		// 5.1 s.
		Run (3f);
		Assert.Equal (" Grade Max ", summon.BarCountGradePoinText.text);
		Assert.Equal (1f, summon.BarGradeFill.fillAmount);
		Assert.Same (summon.StarGradePetSprite[15], summon.Star1.GetComponent<SpriteRenderer> ().sprite);
		Assert.True (summon.BarGradeFillGlow.activeSelf);
		Assert.Equal (10f, PlayerPrefs.GetFloat ("Gem"));
		Run (0.6f);
		Assert.Equal (11f, PlayerPrefs.GetFloat ("Gem"));
		Assert.Equal ("+1", GameObject.Find ("SpawnGemText(Clone)").GetComponent<Text> ().text);
		Run (1.5f);
		Assert.True (summon.ButtonOk.activeSelf);
		Assert.Equal (11f, PlayerPrefs.GetFloat ("Gem"));
		Assert.Null (GameObject.Find ("SpawnGemText(Clone)"));
		Assert.Equal (3f, PlayerPrefs.GetFloat ("GradePoinPetEpic6"));

		// The next pet's point is checked against its own grade, not the grade-18 pet's.
		PlayerPrefs.SetInt ("EpicPet3", 1);
		// Epic pet 3 at 0 points and a balance of 60 again; its point rising to 1 shows the
		// grade-18 pet's maximum no longer applies.
		PlayerPrefs.SetFloat ("GradePoinPetEpic3", 0f);
		PlayerPrefs.SetFloat ("Gem", 60f);
		summon.ExitPanelSummonEffectButton ();
		Random.InitState (2);
		summon.ButtonSummonEpicToLegend ();
		Assert.Equal ("Epic pet 3", summon.petNameText.text);
		Assert.Equal (1f, PlayerPrefs.GetFloat ("GradePoinPetEpic3"));
	}

	[Fact]
	public void J16_GemSummon_LegendOn100AndTooFewGemsGiveNothing ()
	{
		// Sixty gems pay for exactly one summon; the seed gives Legend pet 1, with the legend
		// class sprite (element 3) and summonAudio[1].
		PlayerPrefs.SetFloat ("Gem", 60f);
		SummonManager summon = SummonScene ();
		OpenByTree (summon);
		Random.InitState (12);
		summon.ButtonSummonEpicToLegend ();
		Assert.Equal (1, PlayerPrefs.GetInt ("LegendPet1"));
		Assert.Equal ("Legend pet 1", summon.petNameText.text);
		Assert.Same (summon.classImageSprite[3], summon.ClassImage.sprite);
		Run (0.2f);
		Assert.Same (summon.summonAudio[1], summon.GetComponent<AudioSource> ().clip);
		Run (4f);
		Assert.Equal (0f, PlayerPrefs.GetFloat ("Gem"));
		Assert.Same (summon.ButtonSummonSprite[0], summon.buttonSummonCommonToLegend.GetComponent<Image> ().sprite);
		summon.ExitPanelSummonEffectButton ();

		// A second press with 0 gems gives nothing: no gem spent, the counter stays 1 and no
		// reveal opens.
		summon.ButtonSummonEpicToLegend ();
		Run (4f);
		Assert.Equal (0f, PlayerPrefs.GetFloat ("Gem"));
		Assert.Equal (1f, PlayerPrefs.GetFloat ("Summon10Pet"));
		Assert.False (summon.PanelSummonEffect.activeSelf);
	}

	/// <summary>The collection's status board, found by name when an icon is tapped.</summary>
	static StatusBoard Board ()
	{
		// Five class sprites and eighteen grade sprites, indexed from 0: class 2 shows element 1
		// and grade 3 shows element 2.
		StatusBoard board = Make<StatusBoard> ("StatusBoardSelect");
		board.namePetText = Make<Text> ("Name", parent: board.gameObject);
		board.ClassPetImage = Make<Image> ("Class", parent: board.gameObject).gameObject;
		board.ClassPetSprite = Sprites (5);
		board.levelPetText = Make<Text> ("Level", parent: board.gameObject);
		board.GradePetImage = Make<Image> ("Grade", parent: board.gameObject).gameObject;
		board.GradePetSprite = Sprites (18);
		board.powerPetText = Make<Text> ("Power", parent: board.gameObject);
		board.speedPetText = Make<Text> ("Speed", parent: board.gameObject);
		board.skillPetText = Make<Text> ("Skill", parent: board.gameObject);
		return board;
	}

	[Fact]
	public void J17_Collection ()
	{
		// Rare pet 5 at level 5, power 100 and grade 3 with a 20 % boost; the icon is expected to
		// show a power of 260.
		PlayerPrefs.SetInt ("RarePet5", 1);
		PlayerPrefs.SetInt ("LevelPetRare5", 5);
		PlayerPrefs.SetFloat ("PowerPetRare5", 100f);
		PlayerPrefs.SetFloat ("GradePetRare5", 3f);
		PlayerPrefs.SetFloat ("GradePoinPetRare5", 2f);
		PlayerPrefs.SetFloat ("GradePoinMaxPetRare5", 4f);
		PlayerPrefs.SetFloat ("PercentageMonsterAttackBoost", 20f);
		StatusBoard board = Board ();
		ButtonIconPet icon = Make<ButtonIconPet> ("IconRarePet5");
		icon.namePet = "Rare pet 5";
		icon.classPet = 2;
		icon.keyPetLevel = "LevelPetRare5";
		icon.keyPetPower = "PowerPetRare5";
		icon.keyPetGrade = "GradePetRare5";
		icon.lvUpAtkPower = 10f;
		icon.speedPet = 0.5f;
		icon.skillInfo = "Slows an enemy";
		icon.StarGrade = Make<Image> ("StarGrade", parent: icon.gameObject);
		icon.starGrade = Sprites (18);
		// Unlocked but not placed on the floor: the lock hides and the use button shows.
		PetUnlock unlock = icon.gameObject.AddComponent<PetUnlock> ();
		unlock.keyUnlockPet = "RarePet5";
		unlock.keyPetOnFloor = "RarePet5OnFloor";
		unlock.ButtonIconLock = Make ("Lock", parent: icon.gameObject);
		unlock.ButtonUse = Hidden ("ButtonUse", icon.gameObject);
		// The grade count text reads points over maximum, here 2/4.
		GradeCountStarPet count = icon.gameObject.AddComponent<GradeCountStarPet> ();
		count.keyGradePoinPet = "GradePoinPetRare5";
		count.keyGradePoinMaxPet = "GradePoinMaxPetRare5";
		count.CountGradePoinText = Make<Text> ("GradeCount", parent: icon.gameObject);
		Run (0.2f);
		Assert.Equal (260f, icon.powerPet);
		Assert.Same (icon.starGrade[2], icon.StarGrade.sprite);
		Assert.False (unlock.ButtonIconLock.activeSelf);
		Assert.True (unlock.ButtonUse.activeSelf);
		Assert.Equal ("2/4", count.CountGradePoinText.text);

		// Tapping the icon fills the board after a frame; the pet's speed of 0.5 reads "Very
		// Fast".
		icon.PetStatusBoard ();
		EngineHost.RunFrame (0.1f);
		Assert.Equal ("Rare pet 5", board.namePetText.text);
		Assert.Same (board.ClassPetSprite[1], board.ClassPetImage.GetComponent<Image> ().sprite);
		Assert.Equal ("Lv. 5", board.levelPetText.text);
		Assert.Same (board.GradePetSprite[2], board.GradePetImage.GetComponent<Image> ().sprite);
		Assert.Equal ("260", board.powerPetText.text);
		Assert.Equal ("Very Fast", board.speedPetText.text);
		Assert.Equal ("Slows an enemy", board.skillPetText.text);
	}

	[Fact]
	public void J17_Collection_Epic5AndTotemShowTheirSkillPercent ()
	{
		// The totem icon writes its base 2 % into PercentageBuffSpeedEpic3. At level 5 and grade
		// 3, 2 + 4 × 0.5 = 4, plus 20 % of 4 gives the 4.8 in the skill text.
		PlayerPrefs.SetInt ("LevelPetEpic5", 3);
		PlayerPrefs.SetFloat ("PowerPetEpic5", 10f);
		PlayerPrefs.SetFloat ("GradePetEpic5", 2f);
		PlayerPrefs.SetInt ("LevelPetEpic3", 5);
		PlayerPrefs.SetFloat ("GradePetEpic3", 3f);
		PlayerPrefs.SetFloat ("PercentageMonsterAttackBoost", 20f);
		PlayerPrefs.SetFloat ("PercentageMonsterAttackBoostWithGem", 10f);
		StatusBoard board = Board ();
		ButtonIconPetEpic5 epic = Make<ButtonIconPetEpic5> ("IconEpicPet5");
		epic.classPet = 3;
		epic.keyPetLevel = "LevelPetEpic5";
		epic.keyPetPower = "PowerPetEpic5";
		epic.keyPetGrade = "GradePetEpic5";
		epic.lvUpAtkPower = 2f;
		epic.StarGrade = Make<Image> ("StarGrade", parent: epic.gameObject);
		epic.starGrade = Sprites (18);
		ButtonIconPetTotem totem = Make<ButtonIconPetTotem> ("IconEpicPet3");
		totem.classPet = 3;
		totem.keyPetLevel = "LevelPetEpic3";
		totem.keyPetPower = "PowerPetEpic3";
		totem.keyPetGrade = "GradePetEpic3";
		totem.keyPercentageBuffSpeed = "PercentageBuffSpeedEpic3";
		totem.lvUpPercentageBuffSpeed = 0.5f;
		totem.StarGrade = Make<Image> ("StarGrade", parent: totem.gameObject);
		totem.starGrade = Sprites (18);
		Run (0.2f);
		Assert.Equal (2f, PlayerPrefs.GetFloat ("PercentageBuffSpeedEpic3"));
		Assert.Same (totem.starGrade[2], totem.StarGrade.sprite);

		epic.PetStatusBoard ();
		EngineHost.RunFrame (0.1f);
		Assert.Equal ("Reduce an enemy's HP by 18%", board.skillPetText.text);
		Assert.Equal ("0", board.powerPetText.text);
		Assert.Same (board.GradePetSprite[1], board.GradePetImage.GetComponent<Image> ().sprite);
		totem.PetStatusBoard ();
		EngineHost.RunFrame (0.1f);
		Assert.Equal ("Boosts Speed adjacent Pets 4.8% and +5% when charged", board.skillPetText.text);
		Assert.Equal ("Lv. 5", board.levelPetText.text);
	}

	[Fact]
	public void J17_Collection_LockAndUseButtonsAndSpeedBands ()
	{
		// With no prefs set, the pet is locked: the lock shows and the use button hides. Once
		// unlocked and placed, both hide.
		PetUnlock unlock = Make<PetUnlock> ("IconLegendPet2");
		unlock.keyUnlockPet = "LegendPet2";
		unlock.keyPetOnFloor = "LegendPet2OnFloor";
		unlock.ButtonIconLock = Hidden ("Lock", unlock.gameObject);
		unlock.ButtonUse = Make ("ButtonUse", parent: unlock.gameObject);
		EngineHost.RunFrame (0.1f);
		Assert.True (unlock.ButtonIconLock.activeSelf);
		Assert.False (unlock.ButtonUse.activeSelf);
		PlayerPrefs.SetInt ("LegendPet2", 1);
		PlayerPrefs.SetInt ("LegendPet2OnFloor", 1);
		EngineHost.RunFrame (0.1f);
		Assert.False (unlock.ButtonIconLock.activeSelf || unlock.ButtonUse.activeSelf);
		// An icon with no use button, its pet unlocked and placed, runs without a script error.
		unlock.ButtonUse = null;
		// Console.Error is captured for one frame with ButtonUse null and then restored, so any
		// script error logged in that frame shows up in the string.
		System.IO.TextWriter console = System.Console.Error;
		System.IO.StringWriter errors = new System.IO.StringWriter ();
		System.Console.SetError (errors);
		EngineHost.RunFrame (0.1f);
		System.Console.SetError (console);
		Assert.Equal ("", errors.ToString ());

		StatusBoard board = Board ();
		// Each pair is a speed and the band the board shows for it, from "-" at 0 to "Very Slow"
		// at 2.6.
		foreach ((float speed, string shown) in new[] { (0f, "-"), (1.5f, "Fast"), (2.5f, "Slow"), (2.6f, "Very Slow") }) {
			board.speedPet = speed;
			EngineHost.RunFrame (0.1f);
			Assert.Equal (shown, board.speedPetText.text);
		}
	}
}
