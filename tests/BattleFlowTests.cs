/*
 * Drives the gameplay scene from start to finish through the engine host. Each test seeds
 * PlayerPrefs, builds the objects that TDManager and its helpers expect, advances time with
 * EngineHost.RunFrame or Run, and then checks PlayerPrefs keys, object activity and component
 * flags. Gameplay assembles the scene and its prefabs from Pet and Enemy, Battle writes the save
 * keys for a chosen wave, and Tutorial lays the tutorial objects over an existing manager. A
 * requested scene load only takes effect when a frame ends, and the sceneLoaded handler then
 * rebuilds the scene. After a load, tests fetch the new manager through Manager and run one more
 * frame before reading its state.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BattleFlowTests : Scene
{
	/// <summary>Every load of a gameplay scene builds it again, as the engine would from the scene file.</summary>
	public BattleFlowTests ()
	{
		// The handler matches on the "Gameplay" prefix, so any gameplay scene name rebuilds the
		// objects, while a scene such as "WinWorld1" loads with nothing in it;
		// J29_Stage60OpensNextWorldWithoutRepeatBonus relies on that when it expects no TDManager.
		// Handlers a test adds later run after this one, so they can already find the rebuilt
		// objects.
		SceneManager.sceneLoaded += (scene, mode) => { if (scene.name.StartsWith ("Gameplay")) Gameplay (); };
	}

	/// <summary>
	/// Looks the manager up by name on every read rather than caching it, because a scene load
	/// replaces the TDManager object and an old reference then compares equal to null.
	/// </summary>
	static TDManager Manager { get { return GameObject.Find ("TDManager").GetComponent<TDManager> (); } }

	static GameObject Find (string name) { return GameObject.Find (name); }

	/// <summary>
	/// Gives each menu, skill or tutorial entry a Button component, so Enabled and interactable
	/// checks have something to read.
	/// </summary>
	static GameObject WithButton (string name) { return Make<Button> (name).gameObject; }

	/// <summary>An enemy prefab: EnemyController, its collider and bar, and the common path finder.</summary>
	static GameObject Enemy (string name)
	{
		// Enemy prefabs carry the "Enemy" tag argument, and the tests locate the spawned enemy
		// with FindGameObjectWithTag ("Enemy").
		GameObject enemy = Prefab (name, "Enemy");
		enemy.AddComponent<Collider2D> ();
		EnemyController controller = enemy.AddComponent<EnemyController> ();
		controller.hpLow = true;
		controller.speedLow = true;
		// The key is the prefab's own name, so each of the 71 enemy prefabs (60 stage, 10
		// tutorial, one thief) gets a distinct key.
		controller.keyEnemy = name;
		controller.barFill = Make<Image> ("BarFill", parent: enemy);
		// The tutorial tests read this path finder's enabled flag to tell whether the enemy is
		// walking or has been frozen.
		enemy.AddComponent<PathFinderEnemyCommon> ().SpineCharacter = Make<SkeletonAnimation> ("Spine", parent: enemy);
		return enemy;
	}

	/// <summary>A pet prefab: hidden range ring, edit canvas, PetParameter with its keys and a pet controller.</summary>
	static GameObject Pet (string name, int classPet)
	{
		GameObject pet = Prefab (name, "Pet");
		pet.AddComponent<AudioSource> ();
		pet.AddComponent<CircleCollider2D> ();
		// The ring starts hidden on the prefab. J18_PlacePets expects a placed clone to show it
		// while the prefab's own ring stays hidden, and J20_BattleStart expects it hidden again
		// once the battle starts.
		Hidden ("RangeOfAttack", pet).AddComponent<Animator> ();
		GameObject canvas = Make ("Canvas Pet", "Canvas Pet", pet);
		Make<Image> ("ButtonRemove", parent: canvas).gameObject.AddComponent<Button> ();
		GameObject levelUp = Make<Image> ("ButtonLevelUp", parent: canvas).gameObject;
		levelUp.AddComponent<Button> ();
		// The keys are built from the pet name, so for "PetCommon1" the floor is saved under
		// "PetCommon1 Floor" and the placed flag under "PetCommon1 On Floor"; J18_PlacePets reads
		// these back as 3 and 1.
		PetParameter parameter = pet.AddComponent<PetParameter> ();
		parameter.classPet = classPet;
		parameter.keyPetOnFloor = name + " On Floor";
		parameter.keyFloorNumbPet = name + " Floor";
		parameter.keyPetGrade = name + " Grade";
		PetControllerIncreaseDemageAttack controller = pet.AddComponent<PetControllerIncreaseDemageAttack> ();
		controller.keyPetPowerUp = name + " Power";
		controller.keyPetLevel = name + " Level";
		controller.keyPriceLevelUp = name + " Price";
		// With a starting price of 100, the single level-up in J33_Tutorial takes Coin from 150 to
		// 50.
		controller.startPriceLevelUp = 100;
		controller.levelText = Make<Text> ("LevelText", parent: canvas);
		// The level text sits under the pet canvas and the price text under the level-up button,
		// which matches the paths J20_BattleStart walks with transform.Find.
		controller.priceLevelUpText = Make<Text> ("Price", parent: levelUp);
		controller.SkillAura = Prefab ("SkillAura");
		controller.TurretAim = Make ("TurretAim", parent: pet);
		controller.CharacterSpine = Make<SkeletonAnimation> ("Spine", parent: pet).gameObject;
		return pet;
	}

	/// <summary>The gameplay scene that TDManager.Start and Update look up, with its prefabs.</summary>
	static TDManager Gameplay ()
	{
		TDManager manager = Make<TDManager> ("TDManager");
		manager.gameObject.AddComponent<AudioSource> ();
		// The status board gets one Text per pet stat and two image slots. Its sprite arrays are
		// allocated with every slot left empty.
		StatusBoard board = Make<StatusBoard> ("BoardStatus", "BoardStatus");
		board.namePetText = Make<Text> ("Name", parent: board.gameObject);
		board.levelPetText = Make<Text> ("Level", parent: board.gameObject);
		board.powerPetText = Make<Text> ("Power", parent: board.gameObject);
		board.speedPetText = Make<Text> ("Speed", parent: board.gameObject);
		board.skillPetText = Make<Text> ("Skill", parent: board.gameObject);
		board.ClassPetImage = Make<Image> ("Class", parent: board.gameObject).gameObject;
		board.GradePetImage = Make<Image> ("Grade", parent: board.gameObject).gameObject;
		board.ClassPetSprite = new Sprite[5];
		board.GradePetSprite = new Sprite[18];
		// TreeGem carries a Collider2D because several tests read that collider's enabled flag as
		// the state the manager or tutorial last set.
		manager.TreeGem = Make<Collider2D> ("TreeGem").gameObject;
		manager.ButtonMenu = WithButton ("ButtonMenu");
		manager.ButtonSettingOpen = WithButton ("ButtonSettingOpen");
		manager.ButtonAchievement = WithButton ("ButtonAchievement");
		manager.ButtonSkill = new[] { WithButton ("ButtonSkill1"), WithButton ("ButtonSkill2"), WithButton ("ButtonSkill3") };
		manager.BattleStart = WithButton ("BattleStart");
		// These panels start hidden, and the tests expect each one to become active only at its
		// own point in the flow.
		manager.PanelSelectPet = Hidden ("PanelSelectPet");
		manager.PanelMenuOffer = Hidden ("PanelMenuOffer");
		manager.PanelMenuExit = Hidden ("PanelMenuExit");
		manager.PanelFirstTimeCompleteBonus = Hidden ("PanelFirstTimeCompleteBonus");
		manager.MerchantAlert = Hidden ("MerchantAlert");
		manager.PanelMerchant = Hidden ("PanelMerchant");
		manager.Merchant = Hidden ("Merchant");
		manager.Merchant.AddComponent<Animator> ();
		MerchantController merchant = manager.Merchant.AddComponent<MerchantController> ();
		// A walk speed of 1 is what J31_MerchantAndMermaid relies on: one second of walking moves
		// the merchant more than 0.8 units in either direction.
		merchant.speedWalk = 1f;
		merchant.timerWalk = 2f;
		manager.MermaidAlert = Hidden ("MermaidAlert");
		manager.PanelMermaid = Hidden ("PanelMermaid");
		manager.Mermaid = Hidden ("Mermaid");
		manager.Mermaid.AddComponent<Animator> ();
		manager.Mermaid.AddComponent<MermaidController> ();
		// There is one pet of each kind, class 1 for the common pet and class 2 for the rare one.
		// These are the values J18_PlacePets finds under "Pet Class Floor N".
		manager.PetCommon = new[] { Pet ("PetCommon1", 1) };
		manager.PetRare = new[] { Pet ("PetRare1", 2) };
		manager.FloorPosition = new Transform[9];
		// Floor n (counting from 1) sits at x = 2·(n−1), so floor 3 is at 4, floor 5 at 8 and
		// floor 7 at 12, the positions J18_PlacePets expects placed pets to take. Each floor's
		// child "Canvas" is what Marker reads.
		for (int i = 0; i < 9; i++) {
			GameObject floor = Make ("Floor" + (i + 1), "Floor");
			floor.transform.position = new Vector3 (2 * i, 0, 0);
			floor.AddComponent<FloorManager> ();
			Make ("Canvas", parent: floor);
			manager.FloorPosition[i] = floor.transform;
		}
		manager.EnemyPosition = Make ("EnemyPosition").transform;
		manager.EnemyPosition.position = new Vector3 (20, 5, 0);
		Make ("StartPos1").transform.position = new Vector3 (0, 5, 0);
		Make ("StartPos2").transform.position = new Vector3 (0, -5, 0);
		// Prefab names count from 1, so EnemyStage[i] is named "EnemyStage(i+1)".
		// J29_WinAndProgress expects wave 11 to produce "EnemyStage11(Clone)", and J20_BattleStart
		// expects the same match for the thief wave.
		manager.EnemyStage = new GameObject[60];
		for (int i = 0; i < 60; i++) manager.EnemyStage[i] = Enemy ("EnemyStage" + (i + 1));
		manager.EnemyStageTutor = new GameObject[10];
		for (int i = 0; i < 10; i++) manager.EnemyStageTutor[i] = Enemy ("EnemyStageTutor" + (i + 1));
		manager.EnemyThieve = Enemy ("EnemyThieve");
		return manager;
	}

	/// <summary>
	/// Writes the save for a battle on world 1 at the given wave and stage, with a class 1 pet on
	/// floor 1. Tutor End follows the wave: Battle (1, 1) and Battle (10, 10) write 0, while Battle
	/// (12, 12) writes 1.
	/// </summary>
	static void Battle (int wave, int stage)
	{
		PlayerPrefs.SetInt ("Battle Start", 1);
		PlayerPrefs.SetInt ("World", 1);
		PlayerPrefs.SetInt ("Wave", wave);
		PlayerPrefs.SetInt ("Stage", stage);
		PlayerPrefs.SetInt ("Tutor End", wave > 10 ? 1 : 0);
		PlayerPrefs.SetInt ("Pet Class Floor 1", 1);
	}

	/// <summary>
	/// Reports whether floor N's Canvas child is active. The tests expect it shown on a free floor
	/// and hidden under a placed pet.
	/// </summary>
	static bool Marker (int floor) { return Find ("Floor" + floor).transform.Find ("Canvas").gameObject.activeSelf; }

	/// <summary>
	/// Reads the Button's enabled flag, which is separate from interactable; each test checks
	/// whichever of the two the code under test switches.
	/// </summary>
	static bool Enabled (GameObject button) { return button.GetComponent<Button> ().enabled; }

	[Fact]
	public void J18_PlacePets ()
	{
		TDManager manager = Gameplay ();
		// The first frame lets Start run. With no pet on any floor, the battle start button stays
		// hidden.
		EngineHost.RunFrame (0.1f);
		Assert.False (manager.BattleStart.activeSelf);
		// Opening the selection for floor 3 shows the panel and turns off the tree collider until
		// a pet is chosen.
		manager.OpenPanelSelectPet (3);
		Assert.True (manager.PanelSelectPet.activeSelf);
		Assert.False (manager.TreeGem.GetComponent<Collider2D> ().enabled);
		manager.SelectCommonPetToFloor (1);
		// The spawn lands between 0.3 and 0.6 seconds after the choice: there is no clone at 0.3
		// and a clone at 0.6.
		Run (0.3f);
		Assert.Null (Find ("PetCommon1(Clone)"));
		Run (0.3f);
		GameObject pet = Find ("PetCommon1(Clone)");
		Assert.Equal (new Vector3 (4, 0, 0), pet.transform.position);
		Assert.True (pet.transform.Find ("RangeOfAttack").gameObject.activeSelf);
		Assert.False (manager.PetCommon[0].transform.Find ("RangeOfAttack").gameObject.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("Pet Class Floor 3"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Pet Number Floor 3"));
		Assert.Equal (3, PlayerPrefs.GetInt ("PetCommon1 Floor"));
		Assert.Equal (1, PlayerPrefs.GetInt ("PetCommon1 On Floor"));
		Assert.False (manager.PanelSelectPet.activeSelf);
		Assert.True (manager.TreeGem.GetComponent<Collider2D> ().enabled);
		Assert.False (Marker (3));
		Assert.True (manager.BattleStart.activeSelf);

		// Placing the same common pet on floor 7 destroys its clone on floor 3, clears floor 3's
		// class and shows its marker again, while the rare pet keeps floor 5.
		manager.OpenPanelSelectPet (5);
		manager.SelectRarePetToFloor (1);
		Run (0.3f);
		manager.OpenPanelSelectPet (7);
		manager.SelectCommonPetToFloor (1);
		Run (0.6f);
		// The comparison uses the engine's overloaded equality, which is true once the object has
		// been destroyed.
		Assert.True (pet == null);
		Assert.Equal (new Vector3 (12, 0, 0), Find ("PetCommon1(Clone)").transform.position);
		Assert.Equal (new Vector3 (8, 0, 0), Find ("PetRare1(Clone)").transform.position);
		Assert.Equal (0, PlayerPrefs.GetInt ("Pet Class Floor 3"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Pet Class Floor 7"));
		Assert.Equal (2, PlayerPrefs.GetInt ("Pet Class Floor 5"));
		Assert.True (Marker (3));

		// The reload spawns the rare pet on floor 5 before the common one on floor 7: floor 5's
		// marker stays hidden only if its search stops at its own pet.
		SceneManager.LoadScene ("Gameplay1");
		// Running 0.3 seconds covers both the end-of-frame load and the respawn of the pets saved
		// on floors 5 and 7.
		Run (0.3f);
		Assert.Equal (new Vector3 (8, 0, 0), Find ("PetRare1(Clone)").transform.position);
		Assert.Equal (new Vector3 (12, 0, 0), Find ("PetCommon1(Clone)").transform.position);
		Assert.False (Marker (5));
		Assert.False (Marker (7));
		Assert.True (Marker (3));

		// Removing the pet clears floor 7's class and the pet's On Floor flag and brings floor 7's
		// marker back, while floor 5 is left untouched.
		Find ("PetCommon1(Clone)").GetComponent<PetParameter> ().ButtonRemove ();
		Run (0.4f);
		Assert.Null (Find ("PetCommon1(Clone)"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Pet Class Floor 7"));
		Assert.Equal (0, PlayerPrefs.GetInt ("PetCommon1 On Floor"));
		Assert.True (Marker (7));
		Assert.False (Marker (5));
	}

	[Fact]
	public void J18_TutorialPetAndClosingWithoutChoice ()
	{
		// At tutorial step 4, closing the panel without a choice hides it but keeps the tree
		// collider off, unlike a completed placement. The step stays 4 after the rare pet and
		// moves to 5 after the common one.
		PlayerPrefs.SetInt ("Tutorial", 4);
		TDManager manager = Gameplay ();
		EngineHost.RunFrame (0.1f);
		manager.OpenPanelSelectPet (1);
		manager.ClosePanelSelectPet ();
		Assert.False (manager.PanelSelectPet.activeSelf);
		Assert.False (manager.TreeGem.GetComponent<Collider2D> ().enabled);
		manager.OpenPanelSelectPet (1);
		manager.SelectRarePetToFloor (1);
		Run (0.3f);
		Assert.Equal (4, PlayerPrefs.GetInt ("Tutorial"));
		manager.OpenPanelSelectPet (2);
		manager.SelectCommonPetToFloor (1);
		Run (0.6f);
		Assert.Equal (5, PlayerPrefs.GetInt ("Tutorial"));
	}

	[Fact]
	public void J20_BattleStart ()
	{
		// The thief comes when the battle's roll of 21..59 meets the wave: the save is on that wave.
		Random.InitState (7);
		// Seeding with 7 both before and after the draw makes the next Range (21, 60) draw repeat
		// thiefWave. The thief's wave therefore always equals the saved wave.
		int thiefWave = Random.Range (21, 60);
		Random.InitState (7);
		PlayerPrefs.SetInt ("World", 1);
		PlayerPrefs.SetInt ("Wave", thiefWave);
		PlayerPrefs.SetInt ("Stage", thiefWave);
		PlayerPrefs.SetInt ("Tutor End", 1);
		PlayerPrefs.SetInt ("Tutorial", 16);
		PlayerPrefs.SetInt ("WaveDropItem", 5);
		PlayerPrefs.SetInt ("Pet Class Floor 2", 1);
		TDManager manager = Gameplay ();
		EngineHost.RunFrame (0.1f);
		// Before the battle nothing is tagged Enemy, and floor 2's marker is hidden because the
		// save already has a class 1 pet there.
		Assert.Null (GameObject.FindGameObjectWithTag ("Enemy"));
		Assert.False (Marker (2));
		// The call writes the flag and requests the load. The next frame ends by loading Gameplay1
		// and destroying the old manager, and the frame after that lets the new manager start.
		manager.ButtonBattleStart ("");
		Assert.Equal (1, PlayerPrefs.GetInt ("Battle Start"));
		EngineHost.RunFrame (0.1f);
		Assert.Equal ("Gameplay1", SceneManager.GetActiveScene ().name);
		Assert.True (manager == null);
		EngineHost.RunFrame (0.1f);
		manager = Manager;
		Assert.Equal (1, manager.battleStart);
		Assert.Equal (1, PlayerPrefs.GetInt ("Battle"));
		// The battle spawns the stage enemy and the thief for that wave and records SpawnThieve.
		// Tutorial enemies stay absent because Tutor End is 1.
		Assert.NotNull (Find ("EnemyStage" + thiefWave + "(Clone)"));
		Assert.NotNull (Find ("EnemyThieve(Clone)"));
		Assert.Equal (1, PlayerPrefs.GetInt ("SpawnThieve"));
		Assert.Null (Find ("EnemyStageTutor1(Clone)"));
		Assert.True (manager.PanelMenuOffer.activeSelf);
		Assert.False (manager.BattleStart.activeSelf);
		Assert.False (Marker (2));
		// During the battle, the placed pet's range ring and edit controls are all switched off.
		GameObject pet = Find ("PetCommon1(Clone)");
		Assert.False (pet.transform.Find ("RangeOfAttack").gameObject.activeSelf);
		Transform canvas = pet.transform.Find ("Canvas Pet");
		Assert.False (canvas.Find ("ButtonRemove").GetComponent<Image> ().enabled);
		Assert.False (canvas.Find ("ButtonRemove").GetComponent<Button> ().interactable);
		Assert.False (canvas.Find ("ButtonLevelUp").GetComponent<Button> ().interactable);
		Assert.False (canvas.Find ("LevelText").GetComponent<Text> ().enabled);
	}

	[Fact]
	public void J20_TutorialSetBeforeWave10AndThiefFreedOnWave1 ()
	{
		// On wave 1 with Tutor End 0, tutorial enemies replace stage ones. Leftover SpawnThieve
		// and Battle Win flags are cleared, and WaveDropItem is set to 1.
		Battle (1, 1);
		PlayerPrefs.SetInt ("SpawnThieve", 1);
		PlayerPrefs.SetInt ("Battle Win", 1);
		Gameplay ();
		EngineHost.RunFrame (0.1f);
		Assert.NotNull (Find ("EnemyStageTutor1(Clone)"));
		Assert.Null (Find ("EnemyStage1(Clone)"));
		Assert.Null (Find ("EnemyThieve(Clone)"));
		Assert.Equal (0, PlayerPrefs.GetInt ("SpawnThieve"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Battle Win"));
		Assert.Equal (1, PlayerPrefs.GetInt ("WaveDropItem"));
	}

	[Fact]
	public void J29_WinAndProgress ()
	{
		// FirstTimeComplete equals the wave, so winning wave 10 earns the first-time bonus:
		// Crystal goes from 4 to 5 and FirstTimeComplete from 10 to 11.
		Battle (10, 10);
		PlayerPrefs.SetInt ("FirstTimeComplete", 10);
		PlayerPrefs.SetInt ("WaveDropItem", 10);
		PlayerPrefs.SetFloat ("Crystal", 4f);
		TDManager manager = Gameplay ();
		Run (0.5f);
		Assert.False (manager.win);
		// Destroying the only tagged enemy ends the wave, and the win shows within 0.2 seconds,
		// with the menu, skills and tree input disabled.
		Object.Destroy (GameObject.FindGameObjectWithTag ("Enemy"));
		Run (0.2f);
		Assert.True (manager.win);
		Assert.Equal (1, PlayerPrefs.GetInt ("Battle Win"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Battle"));
		Assert.False (Enabled (manager.ButtonMenu));
		Assert.False (Enabled (manager.ButtonSkill[2]));
		Assert.False (manager.TreeGem.GetComponent<Collider2D> ().enabled);
		Run (1f);
		Assert.True (manager.PanelFirstTimeCompleteBonus.activeSelf);
		Assert.Equal (5f, PlayerPrefs.GetFloat ("Crystal"));
		Assert.Equal (11, PlayerPrefs.GetInt ("FirstTimeComplete"));
		// Two seconds later the progress is saved: Wave, Stage and WaveDropItem each move from 10
		// to 11, Tutor End becomes 1 and the win flag clears.
		Run (2f);
		Assert.Equal (11, PlayerPrefs.GetInt ("Wave"));
		Assert.Equal (11, PlayerPrefs.GetInt ("Stage"));
		Assert.Equal (11, PlayerPrefs.GetInt ("WaveDropItem"));
		Assert.Equal (1f, PlayerPrefs.GetFloat ("Complete50Wave"));
		Assert.Equal (1f, PlayerPrefs.GetFloat ("Complete100Wave"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Tutor End"));
		Assert.False (manager.win);
		// Within two more seconds the next battle's scene has loaded. One more frame lets the
		// rebuilt manager start on wave 11.
		Run (2f);
		Assert.True (manager == null);
		EngineHost.RunFrame (0.1f);
		Assert.Equal ("Gameplay1", SceneManager.GetActiveScene ().name);
		Assert.Equal (11, Manager.wave);
		Assert.NotNull (Find ("EnemyStage11(Clone)"));
	}

	[Fact]
	public void J29_Stage60OpensNextWorldWithoutRepeatBonus ()
	{
		// FirstTimeComplete 61 is already past stage 60, so no bonus panel appears and Crystal
		// stays 0. The stage 60 win moves Stage to 61, opens world 2 and loads WinWorld1, which
		// the handler does not rebuild.
		Battle (60, 60);
		PlayerPrefs.SetInt ("FirstTimeComplete", 61);
		TDManager manager = Gameplay ();
		EngineHost.RunFrame (0.1f);
		Object.Destroy (GameObject.FindGameObjectWithTag ("Enemy"));
		Run (5.5f);
		Assert.False (manager.PanelFirstTimeCompleteBonus.activeSelf);
		Assert.Equal (0f, PlayerPrefs.GetFloat ("Crystal"));
		Assert.Equal (61, PlayerPrefs.GetInt ("Stage"));
		Assert.Equal (1, PlayerPrefs.GetInt ("OpenWorld2"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Scene"));
		Assert.Equal ("WinWorld1", SceneManager.GetActiveScene ().name);
		Assert.Null (GameObject.Find ("TDManager"));
	}

	[Fact]
	public void J31_MerchantAndMermaid ()
	{
		// WaveDropItem 3 at tutorial step 16 brings the merchant. The alert shows at once with
		// battle input off, and the merchant himself appears after a second.
		Battle (3, 3);
		PlayerPrefs.SetInt ("WaveDropItem", 3);
		PlayerPrefs.SetInt ("Tutorial", 16);
		TDManager manager = Gameplay ();
		EngineHost.RunFrame (0.1f);
		Assert.True (manager.MerchantAlert.activeSelf);
		Assert.False (manager.PanelMenuOffer.activeSelf);
		Assert.False (manager.TreeGem.GetComponent<Collider2D> ().enabled);
		Assert.False (Enabled (manager.ButtonSettingOpen));
		Assert.False (manager.Merchant.activeSelf);
		Run (1f);
		Assert.True (manager.Merchant.activeSelf);
		MerchantController merchant = manager.Merchant.GetComponent<MerchantController> ();
		Animator animator = manager.Merchant.GetComponent<Animator> ();
		// Forcing the MerchantJump state means that within a second the enemy controller is off
		// and the isJump trigger is set.
		EngineHost.SetAnimatorState (animator, "MerchantJump");
		Run (1f);
		Assert.False (GameObject.FindGameObjectWithTag ("Enemy").GetComponent<EnemyController> ().enabled);
		Assert.Contains ("isJump", animator.triggers);
		float x = manager.Merchant.transform.position.x;
		Assert.True (x > 0.8f);
		Run (1.5f);
		Assert.True (animator.bools["isOffer"]);
		Run (1.5f);
		Assert.True (manager.PanelMerchant.activeSelf);
		// Once rejected, the merchant drops the offer, turns to face left (localScale.x −1) and
		// walks back at speed 1.
		merchant.rejected = true;
		EngineHost.RunFrame (0.1f);
		Assert.False (animator.bools["isOffer"]);
		Assert.Equal (-1f, manager.Merchant.transform.localScale.x);
		x = manager.Merchant.transform.position.x;
		Run (1f);
		Assert.True (manager.Merchant.transform.position.x < x - 0.8f);

		// With WaveDropItem 8 on the reload, the mermaid comes instead. The alert shows at once,
		// the mermaid appears after about 1.1 seconds with only isCome set, and the enemy collider
		// is turned off.
		PlayerPrefs.SetInt ("WaveDropItem", 8);
		SceneManager.LoadScene ("Gameplay1");
		Run (0.2f);
		manager = Manager;
		Assert.True (manager.MermaidAlert.activeSelf);
		Assert.False (manager.Mermaid.activeSelf);
		Run (1.1f);
		Assert.True (manager.Mermaid.activeSelf);
		Animator mermaid = manager.Mermaid.GetComponent<Animator> ();
		Assert.Equal (new[] { "isCome" }, mermaid.triggers.ToArray ());
		Assert.False (GameObject.FindGameObjectWithTag ("Enemy").GetComponent<Collider2D> ().enabled);
		Assert.False (manager.PanelMermaid.activeSelf);
		Run (1.5f);
		Assert.True (manager.PanelMermaid.activeSelf);
		manager.Mermaid.GetComponent<MermaidController> ().leave = true;
		Run (0.2f);
		Assert.Equal (new[] { "isCome", "isLeave" }, mermaid.triggers.ToArray ());
	}

	[Fact]
	public void J32_ExitPopUp ()
	{
		// Mouse down on the start menu loads Gameplay1 within 0.7 seconds. Escape then opens the
		// exit panel, but the pause only takes hold between 0.5 and 0.7 seconds later.
		StartMenu menu = Make<StartMenu> ("StartMenu");
		menu.buttonStart = Make<Button> ("ButtonStart");
		menu.buttonStart.gameObject.AddComponent<AudioSource> ();
		menu.buttonStart.gameObject.AddComponent<Animator> ();
		EngineHost.RunFrame (0.1f);
		EngineHost.SetInput (mouseDown: true);
		Run (0.7f);
		Assert.Equal ("Gameplay1", SceneManager.GetActiveScene ().name);
		EngineHost.RunFrame (0.1f);
		TDManager manager = Manager;
		EngineHost.SetInput (key: KeyCode.Escape);
		EngineHost.RunFrame (0.1f);
		Assert.True (manager.PanelMenuExit.activeSelf);
		Run (0.5f);
		Assert.Equal (1f, Time.timeScale);
		Run (0.2f);
		Assert.Equal (0f, Time.timeScale);
		// Cancel restores the time scale and hides the panel without quitting, and only Exit sets
		// the quit request.
		manager.ButtonCencel ();
		Assert.Equal (1f, Time.timeScale);
		Assert.False (manager.PanelMenuExit.activeSelf);
		Assert.False (Application.quitRequested);
		manager.ButtonExit ();
		Assert.True (Application.quitRequested);
	}

	/// <summary>
	/// The tutorial shares the manager's own objects, so both sides see the same active and enabled
	/// states. It adds ten hidden hands and nine select-pet buttons.
	/// </summary>
	static TutorialManager Tutorial (TDManager manager)
	{
		TutorialManager tutorial = Make<TutorialManager> ("TutorialManager");
		tutorial.ButtonAchievement = manager.ButtonAchievement;
		tutorial.PanelSummon = Hidden ("PanelSummon");
		tutorial.ExitButtonPanelSummon = WithButton ("ExitButtonPanelSummon");
		tutorial.ButtonSummonCommonToEpic = WithButton ("ButtonSummonCommonToEpic");
		tutorial.ButtonUseSelectPetCommon1 = WithButton ("ButtonUseSelectPetCommon1");
		tutorial.PanelSelectPet = manager.PanelSelectPet;
		tutorial.PanelScrollSelectPet = Make<ScrollRect> ("PanelScrollSelectPet").gameObject;
		tutorial.ButtonCloseSelectPet = WithButton ("ButtonCloseSelectPet");
		tutorial.ChatBalloon = Make<Animator> ("ChatBalloon").gameObject;
		tutorial.BattleStart = manager.BattleStart;
		tutorial.TreeGem = manager.TreeGem;
		tutorial.ButtonMenu = manager.ButtonMenu;
		tutorial.ButtonSettingOpen = manager.ButtonSettingOpen;
		tutorial.ButtonSettingClose = WithButton ("ButtonSettingClose");
		tutorial.HandTutorial = new GameObject[10];
		for (int i = 0; i < 10; i++) tutorial.HandTutorial[i] = Hidden ("HandTutorial" + i);
		tutorial.ButtonSelectPet = new Button[9];
		for (int i = 0; i < 9; i++) tutorial.ButtonSelectPet[i] = Make<Button> ("ButtonSelectPet" + i);
		tutorial.SkillPlayer = Make ("SkillPlayer");
		tutorial.ButtonSkill = manager.ButtonSkill;
		return tutorial;
	}

	[Fact]
	public void J33_Tutorial ()
	{
		// On wave 2 with step 7, two frames leave the step at 6, spawn a tutorial enemy and make
		// the menu and settings buttons non-interactable.
		Battle (2, 2);
		PlayerPrefs.SetInt ("Tutorial", 7);
		PlayerPrefs.SetFloat ("Coin", 150f);
		TDManager manager = Gameplay ();
		// The tutorial component goes on the prefab before the first frame, so any clone spawned
		// from it carries it.
		manager.PetCommon[0].AddComponent<PetInTutorial> ().CanvasPet = manager.PetCommon[0].transform.Find ("Canvas Pet").gameObject;
		TutorialManager tutorial = Tutorial (manager);
		EngineHost.RunFrame (0.1f);
		EngineHost.RunFrame (0.1f);
		Assert.Equal (6, PlayerPrefs.GetInt ("Tutorial"));
		Assert.NotNull (Find ("EnemyStageTutor2(Clone)"));
		Assert.False (manager.ButtonMenu.GetComponent<Button> ().interactable);
		Assert.False (manager.ButtonSettingOpen.GetComponent<Button> ().interactable);
		Assert.False (tutorial.SkillPlayer.activeSelf);
		Assert.False (manager.TreeGem.GetComponent<Collider2D> ().enabled);
		Assert.False (tutorial.ButtonCloseSelectPet.GetComponent<Button> ().enabled);
		PathFinderEnemyCommon enemy = GameObject.FindGameObjectWithTag ("Enemy").GetComponent<PathFinderEnemyCommon> ();
		// The enemy still walks at 8.7 seconds and is frozen by 9.7. The balloon trigger follows a
		// second later, and by 13.7 seconds hand 6 is shown with settings made interactable.
		Run (8.5f);
		Assert.True (enemy.enabled);
		Run (1f);
		Assert.False (enemy.enabled);
		Run (1f);
		Assert.Equal ("isChatBalloonEnemy3", tutorial.ChatBalloon.GetComponent<Animator> ().triggers[0]);
		Run (3f);
		Assert.True (tutorial.HandTutorial[6].activeSelf);
		Assert.False (tutorial.ChatBalloon.activeSelf);
		Assert.True (manager.ButtonSettingOpen.GetComponent<Button> ().interactable);

		// Opening the settings at step 6 writes step 7 (ButtonSetting.MenuSettingOpen).
		PlayerPrefs.SetInt ("Tutorial", 7);
		EngineHost.RunFrame (0.1f);
		Assert.False (tutorial.HandTutorial[6].activeSelf);
		Assert.True (tutorial.HandTutorial[7].activeSelf);
		Assert.False (tutorial.ButtonSettingClose.GetComponent<Button> ().enabled);
		Assert.False (tutorial.ButtonSelectPet[4].interactable);
		// A level-up at step 7 costs 100 coins and moves the step to 8. On the next frame hand 7
		// hides, hand 6 returns and the settings close button is enabled.
		Find ("PetCommon1(Clone)").GetComponent<PetControllerIncreaseDemageAttack> ().ButtonLevelUp ();
		EngineHost.RunFrame (0.1f);
		Assert.Equal (8, PlayerPrefs.GetInt ("Tutorial"));
		Assert.Equal (50f, PlayerPrefs.GetFloat ("Coin"));
		EngineHost.RunFrame (0.1f);
		Assert.False (tutorial.HandTutorial[7].activeSelf);
		Assert.True (tutorial.HandTutorial[6].activeSelf);
		Assert.True (tutorial.ButtonSettingClose.GetComponent<Button> ().enabled);
	}

	[Fact]
	public void J33_FirstSummonAndResumeAtWave3 ()
	{
		// With no Tutorial key set, the first frame leaves step 1 with the tree collider off and
		// the battle start hidden. Hand 0 and both balloon triggers appear between 9.9 and 10.1
		// seconds.
		TutorialManager tutorial = Tutorial (Gameplay ());
		EngineHost.RunFrame (0.1f);
		Assert.Equal (1, PlayerPrefs.GetInt ("Tutorial"));
		Assert.False (tutorial.TreeGem.GetComponent<Collider2D> ().enabled);
		Assert.False (tutorial.BattleStart.activeSelf);
		Assert.False (tutorial.ButtonSelectPet[4].interactable);
		Run (9.8f);
		Assert.False (tutorial.HandTutorial[0].activeSelf);
		Run (0.2f);
		Assert.Equal (new[] { "isChatBalloonEnemy1", "isChatBalloonCrystal" }, tutorial.ChatBalloon.GetComponent<Animator> ().triggers.ToArray ());
		Assert.True (tutorial.TreeGem.GetComponent<Collider2D> ().enabled);
		Assert.True (tutorial.HandTutorial[0].activeSelf);

		// A save left halfway through the second summon (step 12 on wave 3) resumes at step 13,
		// which freezes the wave's enemies and points at the settings.
		Battle (3, 3);
		PlayerPrefs.SetInt ("Tutorial", 12);
		// This handler is added after the constructor's, so it runs once Gameplay has rebuilt the
		// scene and Manager can find the new TDManager.
		SceneManager.sceneLoaded += (scene, mode) => tutorial = Tutorial (Manager);
		SceneManager.LoadScene ("Gameplay1");
		Run (0.3f);
		Assert.Equal (13, PlayerPrefs.GetInt ("Tutorial"));
		Assert.False (GameObject.FindGameObjectWithTag ("Enemy").GetComponent<PathFinderEnemyCommon> ().enabled);
		Assert.True (tutorial.HandTutorial[6].activeSelf);
		Assert.False (tutorial.TreeGem.GetComponent<Collider2D> ().enabled);
		Assert.False (tutorial.ButtonAchievement.activeSelf);
	}

	[Fact]
	public void J34_BattleBuffIcons ()
	{
		// With Battle Start set, one frame spends one unit of each buff (3 to 2 and 2 to 1) and
		// shows both icons. Setting the coin buff to 0 hides its icon and light but leaves the
		// attack light on.
		PlayerPrefs.SetInt ("Battle Start", 1);
		PlayerPrefs.SetFloat ("AttackBoostBuff", 3f);
		PlayerPrefs.SetFloat ("DoubleDropCoinBuff", 2f);
		IconBuffAttackBoost attack = Make<IconBuffAttackBoost> ("IconBuffAttackBoost");
		attack.Icon = Make<Image> ("AttackIcon").gameObject;
		attack.LightSpining = Make ("AttackLight");
		IconBuffDoubleDropCoin coin = Make<IconBuffDoubleDropCoin> ("IconBuffDoubleDropCoin");
		coin.Icon = Make<Image> ("CoinIcon").gameObject;
		coin.LightSpining = Make ("CoinLight");
		EngineHost.RunFrame (0.1f);
		Assert.Equal (2f, PlayerPrefs.GetFloat ("AttackBoostBuff"));
		Assert.Equal (1f, PlayerPrefs.GetFloat ("DoubleDropCoinBuff"));
		Assert.True (attack.Icon.GetComponent<Image> ().enabled);
		Assert.True (coin.Icon.GetComponent<Image> ().enabled);
		Assert.True (coin.LightSpining.activeSelf);
		PlayerPrefs.SetFloat ("DoubleDropCoinBuff", 0f);
		EngineHost.RunFrame (0.1f);
		Assert.False (coin.Icon.GetComponent<Image> ().enabled);
		Assert.False (coin.LightSpining.activeSelf);
		Assert.True (attack.LightSpining.activeSelf);
	}

	[Fact]
	public void J34_NoSpendInPlacementAndTryAgainKeepsAttackIcon ()
	{
		// Without Battle Start the coin buff is not spent. With BonusTryAgain and no attack key,
		// the key is created as 0 and the attack icon still shows.
		PlayerPrefs.SetFloat ("DoubleDropCoinBuff", 2f);
		IconBuffDoubleDropCoin coin = Make<IconBuffDoubleDropCoin> ("IconBuffDoubleDropCoin");
		coin.Icon = Make<Image> ("CoinIcon").gameObject;
		coin.LightSpining = Make ("CoinLight");
		EngineHost.RunFrame (0.1f);
		Assert.Equal (2f, PlayerPrefs.GetFloat ("DoubleDropCoinBuff"));

		PlayerPrefs.SetInt ("Battle Start", 1);
		PlayerPrefs.SetInt ("BonusTryAgain", 1);
		IconBuffAttackBoost attack = Make<IconBuffAttackBoost> ("IconBuffAttackBoost");
		attack.Icon = Make<Image> ("AttackIcon").gameObject;
		attack.LightSpining = Make ("AttackLight");
		EngineHost.RunFrame (0.1f);
		Assert.True (PlayerPrefs.HasKey ("AttackBoostBuff"));
		Assert.Equal (0f, PlayerPrefs.GetFloat ("AttackBoostBuff"));
		Assert.True (attack.Icon.GetComponent<Image> ().enabled);
		Assert.True (attack.LightSpining.activeSelf);
	}

	[Fact]
	public void J35_Heroes ()
	{
		// The spine renderer copies its parent body's sorting order, 4 at first and 9 after the
		// change. The heroes stay untriggered until the enemy is destroyed, then each gets isWin.
		Battle (12, 12);
		Gameplay ();
		Animator[] heroes = {
			Make<Animator> ("HeroMagic"), Make<Animator> ("HeroMele"), Make<Animator> ("HeroRange"),
		};
		heroes[0].gameObject.AddComponent<HeroMagicManager> ();
		heroes[1].gameObject.AddComponent<HeroMeleManager> ();
		heroes[2].gameObject.AddComponent<HeroRangeManager> ();
		SpriteRenderer body = Make<SpriteRenderer> ("HeroBody");
		body.sortingOrder = 4;
		MeshRenderer spine = Make<MeshRenderer> ("HeroSpine", parent: body.gameObject);
		spine.gameObject.AddComponent<SpineHeroInDungeon> ();
		Run (0.3f);
		Assert.Equal (4, spine.sortingOrder);
		foreach (Animator hero in heroes) Assert.Empty (hero.triggers);
		body.sortingOrder = 9;
		Object.Destroy (GameObject.FindGameObjectWithTag ("Enemy"));
		Run (0.2f);
		Assert.Equal (9, spine.sortingOrder);
		foreach (Animator hero in heroes) Assert.Contains ("isWin", hero.triggers);
	}
}
