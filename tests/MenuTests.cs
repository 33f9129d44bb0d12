/*
 * Drives the game's menu, HUD, music, stamina, settings, achievement, offer, rate-us,
 * no-connection and upgrade scripts through xUnit tests built on the Scene base class. Each test
 * makes the objects a script reads, links its fields and seeds PlayerPrefs. It then advances the
 * engine with EngineHost.RunFrame or Run and asserts on texts, active flags, saved prefs,
 * Time.timeScale and the active scene. PlayerPrefs carries data both ways: tests feed the scripts
 * through it and read their results back from it. Shared builders such as Field, SettingsMenu,
 * OfferMenu and RateUs set up the same objects across tests, and AssertFieldRuns checks one
 * paused-or-running state for the whole field.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The Make, Hidden, Prefab and Run helpers used throughout come from the Scene base class.
/// </summary>
public class MenuTests : Scene
{
	/// <summary>
	/// The bar is expected to be half full after 5 seconds with no scene loaded yet. After 10.2
	/// seconds in total it is full and StartMenu is active. The splash then compares equal to null
	/// because Unity's overloaded == treats a destroyed object as null.
	/// </summary>
	[Fact]
	public void J01_SplashBar ()
	{
		SplashScreen splash = Make<SplashScreen> ("Splash");
		splash.BarFill = Make<Image> ("BarFill");
		// nextScene is the scene name the final assertion expects to be loaded.
		splash.nextScene = "StartMenu";
		Run (5f);
		Assert.Equal (0.5f, splash.BarFill.fillAmount, 2);
		// An empty name means no scene has been loaded yet, so the switch has not happened at the
		// halfway mark.
		Assert.Equal ("", SceneManager.GetActiveScene ().name);
		Run (5.2f);
		Assert.Equal (1f, splash.BarFill.fillAmount);
		Assert.Equal ("StartMenu", SceneManager.GetActiveScene ().name);
		Assert.True (splash == null);
	}

	/// <summary>
	/// The start button gets an AudioSource and a disabled Animator, so the tests can see the tap
	/// play the sound and switch the animation on.
	/// </summary>
	static StartMenu StartMenuScene ()
	{
		StartMenu menu = Make<StartMenu> ("StartMenu");
		menu.buttonStart = Make<Button> ("ButtonStart");
		menu.buttonStart.gameObject.AddComponent<AudioSource> ();
		menu.buttonStart.gameObject.AddComponent<Animator> ().enabled = false;
		return menu;
	}

	/// <summary>
	/// With World 2 saved, the tap is expected to load Gameplay2, so the scene name follows the
	/// saved World value. The load lands between 0.3 and 0.6 seconds after the tap, which leaves
	/// time for the click sound and animation.
	/// </summary>
	[Fact]
	public void J02_StartMenu ()
	{
		PlayerPrefs.SetInt ("World", 2);
		PlayerPrefs.SetInt ("Scene", 0);
		// A saved mute value of 0 is expected to leave AudioListener.pause true after the first
		// frame. The first-run test below writes 1 and sees audio unpaused.
		PlayerPrefs.SetInt ("Button Sound Mute", 0);
		// BarMp is expected to be filled from BarMpMax on start, so 40 here is read back as BarMp
		// 40.
		PlayerPrefs.SetFloat ("BarMpMax", 40f);
		StartMenu menu = StartMenuScene ();
		EngineHost.RunFrame (0.1f);
		Assert.True (AudioListener.pause);
		Assert.Equal (40f, PlayerPrefs.GetFloat ("BarMp"));
		// The simulated mouse press is what the next RunFrame treats as the tap on the start
		// button.
		EngineHost.SetInput (mouseDown: true);
		EngineHost.RunFrame (0.1f);
		Assert.True (menu.buttonStart.GetComponent<AudioSource> ().isPlaying);
		Assert.True (menu.buttonStart.GetComponent<Animator> ().enabled);
		Run (0.3f);
		Assert.Equal ("", SceneManager.GetActiveScene ().name);
		Run (0.3f);
		Assert.Equal ("Gameplay2", SceneManager.GetActiveScene ().name);
	}

	/// <summary>
	/// Nothing is seeded, so this shows what the menu writes on a first run. OpenTheGame relies on
	/// this same path to reach Gameplay1.
	/// </summary>
	[Fact]
	public void J02_StartMenu_NoSavedWorldWritesDefaults ()
	{
		StartMenuScene ();
		EngineHost.RunFrame (0.1f);
		Assert.Equal (1, PlayerPrefs.GetInt ("World"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Scene"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Button Sound Mute"));
		Assert.Equal (1, PlayerPrefs.GetInt ("DoubleSpeed"));
		Assert.False (AudioListener.pause);
		EngineHost.SetInput (mouseDown: true);
		Run (0.7f);
		Assert.Equal ("Gameplay1", SceneManager.GetActiveScene ().name);
	}

	/// <summary>
	/// CoinText shows 15 with no Coin key saved and is refreshed from PlayerPrefs on later frames.
	/// After Coin becomes 120.4, the next frame shows 120 with the fraction dropped.
	/// </summary>
	[Fact]
	public void J03_Hud ()
	{
		CoinManager coins = Make<CoinManager> ("CoinManager");
		coins.CoinText = Make<Text> ("CoinText");
		// Wave is seeded before the WaveManager is made, so its first frame already reads 7.
		PlayerPrefs.SetInt ("Wave", 7);
		WaveManager waves = Make<WaveManager> ("WaveManager");
		waves.waveText = Make<Text> ("WaveText");
		EngineHost.RunFrame (0.1f);
		Assert.Equal ("15", coins.CoinText.text);
		Assert.Equal ("7", waves.waveText.text);
		PlayerPrefs.SetFloat ("Coin", 120.4f);
		EngineHost.RunFrame (0.1f);
		Assert.Equal ("120", coins.CoinText.text);
	}

	/// <summary>
	/// Walks the music through the start screen, gameplay, tutorial, battle, stages, game over and
	/// a win. The start screen is recognised by BackgroundStart. Both audio objects must outlive
	/// each LoadScene, which the non-null check after the first load confirms.
	/// </summary>
	[Fact]
	public void J04_Music ()
	{
		AudioSource bgm = Make<AudioSource> ("SoundBGM");
		bgm.gameObject.AddComponent<SoundBGM> ();
		AudioSource music = Make<AudioSource> ("SoundBGMManager");
		SoundBGMManager manager = music.gameObject.AddComponent<SoundBGMManager> ();
		// Eight clips named Bgm0 to Bgm7. Each assertion identifies the expected track by its
		// index with Assert.Same.
		manager.bgmSound = new AudioClip[8];
		for (int i = 0; i < 8; i++) manager.bgmSound[i] = new AudioClip { name = "Bgm" + i };
		Make ("BackgroundStart");
		// Registered before any load, so it fires for every LoadScene below. GameOver and
		// WinWorld1 get only their backgrounds; every other scene gets the gameplay background and
		// a Player.
		SceneManager.sceneLoaded += (scene, mode) => {
			if (scene.name == "GameOver") { Make ("BackgroundGameOver"); return; }
			if (scene.name == "WinWorld1") { Make ("BackgroundWin"); return; }
			Make ("BackgroundGameplay");
			Make ("Player");
		};
		EngineHost.RunFrame (0.1f);
		Assert.Same (manager.bgmSound[6], music.clip);
		// On the start screen clip 6 loops, and the SoundBGM source stays enabled beside the
		// manager's.
		Assert.True (music.isPlaying && music.loop && bgm.enabled);
		SceneManager.LoadScene ("Gameplay1");
		Run (0.2f);
		Assert.True (bgm != null && manager != null);
		Assert.Null (GameObject.Find ("BackgroundStart"));
		// In gameplay the SoundBGM source is turned off and the manager plays clip 0.
		Assert.False (bgm.enabled);
		Assert.Same (manager.bgmSound[0], music.clip);
		// Lost in the tutorial and played again: its music starts again.
		SceneManager.LoadScene ("GameOver");
		Run (0.3f);
		Assert.Same (manager.bgmSound[2], music.clip);
		SceneManager.LoadScene ("Gameplay1");
		Run (0.2f);
		Assert.Same (manager.bgmSound[0], music.clip);
		// Tutorial 16 switches to clip 5 within one frame, so the manager picks up prefs changes
		// without a scene load.
		PlayerPrefs.SetInt ("Tutorial", 16);
		EngineHost.RunFrame (0.1f);
		Assert.Same (manager.bgmSound[5], music.clip);
		// Battle Start 1 gives clip 1, Stage 10 gives clip 3, and Stage 11 goes back to clip 1. Of
		// the stages tried here, only Stage 10 has its own track.
		PlayerPrefs.SetInt ("Battle Start", 1);
		EngineHost.RunFrame (0.1f);
		Assert.Same (manager.bgmSound[1], music.clip);
		PlayerPrefs.SetInt ("Stage", 10);
		EngineHost.RunFrame (0.1f);
		Assert.Same (manager.bgmSound[3], music.clip);
		PlayerPrefs.SetInt ("Stage", 11);
		Run (0.2f);
		Assert.Same (manager.bgmSound[1], music.clip);
		SceneManager.LoadScene ("GameOver");
		Run (0.3f);
		Assert.Same (manager.bgmSound[2], music.clip);
		// On GameOver the clip stops looping and the SoundBGM source is enabled again.
		Assert.False (music.loop);
		Assert.True (bgm.enabled);
		SceneManager.LoadScene ("WinWorld1");
		Run (0.3f);
		Assert.Same (manager.bgmSound[7], music.clip);
	}

	/// <summary>The stamina counter as the scene holds it: its texts are set before Awake.</summary>
	static RealtimeTimer StaminaTimer ()
	{
		GameObject holder = Make ("RealtimeTimer");
		// Deactivating the holder first delays Awake until SetActive(true) below, so the three
		// Text fields are already linked when it runs. Adding the component to an active object
		// would run Awake while they are still null.
		holder.SetActive (false);
		RealtimeTimer timer = holder.AddComponent<RealtimeTimer> ();
		timer.ExitTime = Make<Text> ("ExitTime");
		timer.StaminaText = Make<Text> ("StaminaText");
		timer.TimerText = Make<Text> ("TimerText");
		holder.SetActive (true);
		return timer;
	}

	/// <summary>
	/// Saves an exit time the given number of seconds in the past, in the DateTime.ToBinary string
	/// form that the asserts read back with DateTime.FromBinary.
	/// </summary>
	static void LeftSecondsAgo (double seconds)
	{
		PlayerPrefs.SetString ("Exit Time", DateTime.Now.AddSeconds (-seconds).ToBinary ().ToString ());
	}

	/// <summary>
	/// The expected values match the saved timer plus the time away being split into 300-second
	/// points. For example, 250 + 1000 = 1250 gives four points (10 to 14) with 50 seconds left
	/// over.
	/// </summary>
	[Fact]
	public void J05_Stamina ()
	{
		PlayerPrefs.SetInt ("stamina", 10);
		PlayerPrefs.SetFloat ("timer", 250f);
		LeftSecondsAgo (1000);
		RealtimeTimer timer = StaminaTimer ();
		Assert.Equal (14, PlayerPrefs.GetInt ("stamina"));
		Assert.Equal (50f, PlayerPrefs.GetFloat ("timer"), 0);
		Assert.Equal ("14", timer.StaminaText.text);
		// Focusing right after start does not count the same 1000 seconds away a second time.
		timer.gameObject.SendMessage ("OnApplicationFocus", true);
		Assert.Equal (14, PlayerPrefs.GetInt ("stamina"));
		EngineHost.RunFrame (0.1f);
		// With about 50.1 seconds counted, 249.9 remain, shown as 04 : 09 with a trailing space.
		Assert.Equal ("04 : 09 ", timer.TimerText.text);
		// Running 251 more seconds pushes the count past 300. That adds the fifth point and
		// restarts the countdown, which reads 04 : 59 just after the restart.
		Run (251f, 1f);
		Assert.Equal (15, PlayerPrefs.GetInt ("stamina"));
		Assert.Equal ("15", timer.StaminaText.text);
		Assert.Equal ("04 : 59 ", timer.TimerText.text);
		timer.gameObject.SendMessage ("OnApplicationPause", true);
		Assert.InRange ((DateTime.Now - DateTime.FromBinary (long.Parse (PlayerPrefs.GetString ("Exit Time")))).TotalSeconds, 0, 5);
		// 650 seconds away plus the second or so already counted gives two more points, 15 to 17.
		// A second focus straight after adds nothing.
		LeftSecondsAgo (650);
		timer.gameObject.SendMessage ("OnApplicationFocus", true);
		Assert.Equal (17, PlayerPrefs.GetInt ("stamina"));
		timer.gameObject.SendMessage ("OnApplicationFocus", true);
		Assert.Equal (17, PlayerPrefs.GetInt ("stamina"));
		// Quitting replaces the stale exit time written just before with the current time.
		LeftSecondsAgo (1000);
		timer.gameObject.SendMessage ("OnApplicationQuit");
		Assert.InRange ((DateTime.Now - DateTime.FromBinary (long.Parse (PlayerPrefs.GetString ("Exit Time")))).TotalSeconds, 0, 5);
	}

	/// <summary>
	/// Three setups. 100 s away from a timer of 250 gives 350, one point and 50 left. 10000 s away
	/// from 29 stops at 30. Starting at 30 leaves the exit-time text empty and the saved timer
	/// untouched.
	/// </summary>
	[Fact]
	public void J05_Stamina_TimeAwayBranches ()
	{
		PlayerPrefs.SetInt ("stamina", 5);
		PlayerPrefs.SetFloat ("timer", 250f);
		LeftSecondsAgo (100);
		StaminaTimer ();
		Assert.Equal (6, PlayerPrefs.GetInt ("stamina"));
		Assert.Equal (50f, PlayerPrefs.GetFloat ("timer"), 0);

		EngineHost.Clear ();
		PlayerPrefs.SetInt ("stamina", 29);
		LeftSecondsAgo (10000);
		RealtimeTimer capped = StaminaTimer ();
		Assert.Equal ("30", capped.StaminaText.text);
		Assert.Equal (30, PlayerPrefs.GetInt ("stamina"));

		EngineHost.Clear ();
		PlayerPrefs.SetInt ("stamina", 30);
		PlayerPrefs.SetFloat ("timer", 250f);
		LeftSecondsAgo (1000);
		RealtimeTimer full = StaminaTimer ();
		Assert.Equal ("", full.ExitTime.text);
		Assert.Equal (250f, PlayerPrefs.GetFloat ("timer"));
	}

	/// <summary>What the field's pause and resume look up: the gem tree, the HUD buttons and one walking
	/// enemy with its Spine visual and health canvas.</summary>
	static GameObject Field ()
	{
		Make<CircleCollider2D> ("TreeGem");
		foreach (string name in new[] { "ButtonMenu", "ButtonSettingOpen", "ButtonAchievements" }) Make<Button> (name);
		// Spine and Canvas are made as children of the enemy because AssertFieldRuns finds them
		// with transform.Find. The health bar fill sits under that canvas.
		GameObject enemy = Make ("EnemyCommon", "Enemy");
		EnemyController controller = enemy.AddComponent<EnemyController> ();
		controller.keyEnemy = "EnemyCommon1";
		controller.hpLow = true;
		enemy.AddComponent<CircleCollider2D> ();
		enemy.AddComponent<PathFollow> ();
		Make ("Spine", "SpineEnemy", enemy);
		controller.barFill = Make<Image> ("BarFill", null, Make ("Canvas", null, enemy));
		return enemy;
	}

	/// <summary>
	/// Checks one expected state for the whole field. Paused means the gem tree's collider and the
	/// enemy's controller, collider and path following are disabled, and its visual and health
	/// canvas are hidden. Running means all of them are on.
	/// </summary>
	static void AssertFieldRuns (GameObject enemy, bool runs)
	{
		Assert.Equal (runs, GameObject.Find ("TreeGem").GetComponent<Collider2D> ().enabled);
		Assert.Equal (runs, enemy.GetComponent<EnemyController> ().enabled);
		Assert.Equal (runs, enemy.GetComponent<Collider2D> ().enabled);
		Assert.Equal (runs, enemy.GetComponent<PathFollow> ().enabled);
		Assert.Equal (runs, enemy.transform.Find ("Spine").gameObject.activeSelf);
		Assert.Equal (runs, enemy.transform.Find ("Canvas").gameObject.activeSelf);
	}

	/// <summary>The settings menu on the field, its buttons as the Inspector links them.</summary>
	static ButtonSetting SettingsMenu ()
	{
		ButtonSetting setting = Make<ButtonSetting> ("ButtonSetting");
		setting.gameObject.AddComponent<AudioSource> ();
		setting.TreeGem = GameObject.Find ("TreeGem");
		setting.ButtonMenu = GameObject.Find ("ButtonMenu");
		setting.ButtonAchievement = GameObject.Find ("ButtonAchievements");
		setting.SettingOpen = GameObject.Find ("ButtonSettingOpen");
		setting.ButtonDoubleSpeed = Make ("ButtonDoubleSpeed");
		setting.SkillPlayer = Make ("SkillPlayer");
		// These start inactive, so the tests can see opening the menu show them.
		setting.SettingClose = Hidden ("ButtonSettingClose");
		setting.BlackScreen = Hidden ("BlackScreen");
		setting.ButtonCredit = Hidden ("ButtonCredit");
		setting.ButtonWorldMap = Hidden ("ButtonWorldMap");
		// The sound button's Image starts disabled. J06 expects the opening after the tutorial to
		// enable it.
		setting.ButtonSound = Make<Image> ("ButtonSound").gameObject;
		setting.ButtonSound.GetComponent<Image> ().enabled = false;
		return setting;
	}

	/// <summary>
	/// Tutorial 15 is the step where opening and closing the menu finishes the tutorial. Closing
	/// moves it to 16, and the second opening then shows the credit, world map and sound buttons.
	/// </summary>
	[Fact]
	public void J06_SettingsMenu ()
	{
		PlayerPrefs.SetInt ("Tutorial", 15);
		GameObject enemy = Field ();
		ButtonSetting setting = SettingsMenu ();
		// Two floors at x 0 and x 1, each with a hidden canvas. Opening the menu is expected to
		// show only the canvas of the floor at x 1.
		GameObject[] floorCanvas = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			GameObject floor = Make ("Floor" + i, "Floor");
			floor.transform.position = new Vector3 (i, 0, 0);
			floorCanvas[i] = Hidden ("Canvas", floor);
		}
		// The pet's level-up button, its text and its level text start disabled. The open menu
		// enables them; closing disables them again and also hides RangeOfAttack and the
		// upgrade-pet canvas.
		GameObject pet = Make ("PetCommon1", "Pet");
		Make<Animator> ("RangeOfAttack", null, pet);
		GameObject upgradePet = Make ("CanvasUpgradePet", "CanvasUpgradePet");
		GameObject canvasPet = Make ("CanvasPet", "Canvas Pet", pet);
		GameObject levelUp = Make ("ButtonLevelUp", null, canvasPet);
		levelUp.AddComponent<Image> ().enabled = false;
		levelUp.AddComponent<Button> ().interactable = false;
		Text levelUpText = Make<Text> ("Text", null, levelUp);
		Text levelText = Make<Text> ("LevelText", null, canvasPet);
		levelUpText.enabled = levelText.enabled = false;
		EngineHost.RunFrame (0.1f);

		// Opening plays the click, sets Battle to 0 and pauses the field.
		setting.MenuSettingOpen ();
		EngineHost.RunFrame (0.1f);
		Assert.True (setting.GetComponent<AudioSource> ().isPlaying);
		Assert.Equal (0, PlayerPrefs.GetInt ("Battle"));
		AssertFieldRuns (enemy, false);
		Assert.True (setting.BlackScreen.activeSelf && setting.SettingClose.activeSelf);
		Assert.False (setting.SettingOpen.activeSelf || setting.ButtonMenu.activeSelf || setting.ButtonAchievement.activeSelf
			|| setting.ButtonDoubleSpeed.activeSelf || setting.SkillPlayer.activeSelf || setting.ButtonCredit.activeSelf);
		Assert.True (levelUp.GetComponent<Image> ().enabled && levelUp.GetComponent<Button> ().interactable && levelUpText.enabled && levelText.enabled);
		Assert.False (floorCanvas[0].activeSelf);
		Assert.True (floorCanvas[1].activeSelf);

		// Closing is checked with no frame in between, so its effects must happen inside
		// MenuSettingClose itself.
		setting.MenuSettingClose ();
		Assert.Equal (1, PlayerPrefs.GetInt ("Battle"));
		Assert.Equal (16, PlayerPrefs.GetInt ("Tutorial"));
		AssertFieldRuns (enemy, true);
		Assert.False (setting.BlackScreen.activeSelf || setting.SettingClose.activeSelf || upgradePet.activeSelf || floorCanvas[1].activeSelf);
		Assert.False (pet.transform.Find ("RangeOfAttack").gameObject.activeSelf);
		Assert.False (levelUp.GetComponent<Image> ().enabled || levelUp.GetComponent<Button> ().interactable || levelUpText.enabled || levelText.enabled);
		Assert.True (setting.SettingOpen.activeSelf && setting.ButtonMenu.activeSelf && setting.SkillPlayer.activeSelf);

		setting.MenuSettingOpen ();
		Assert.True (setting.ButtonCredit.activeSelf && setting.ButtonWorldMap.activeSelf);
		Assert.True (setting.ButtonSound.GetComponent<Image> ().enabled);
	}

	[Fact]
	public void J06_SettingsMenu_TutorialSteps ()
	{
		// Each tuple holds the saved Tutorial step, the step expected after opening and the step
		// expected after closing. Step 6 advances on opening only, 8 on closing only and 13 on
		// opening only. In none of these cases are the credit or world map buttons shown.
		foreach ((int saved, int opened, int closed) in new[] { (6, 7, 7), (8, 8, 9), (13, 14, 14) }) {
			// Clear runs before each case, and each case then builds its own field and menu.
			EngineHost.Clear ();
			PlayerPrefs.SetInt ("Tutorial", saved);
			Field ();
			ButtonSetting setting = SettingsMenu ();
			EngineHost.RunFrame (0.1f);
			setting.MenuSettingOpen ();
			Assert.Equal (opened, PlayerPrefs.GetInt ("Tutorial"));
			Assert.False (setting.ButtonCredit.activeSelf || setting.ButtonWorldMap.activeSelf);
			setting.MenuSettingClose ();
			Assert.Equal (closed, PlayerPrefs.GetInt ("Tutorial"));
		}
	}

	/// <summary>
	/// Each name carries its target count as its first run of digits, which J07 extracts with a
	/// regex.
	/// </summary>
	static readonly string[] AchievementCounters = { "Kill100Enemies", "Kill1000Enemies", "Complete50Wave", "Complete100Wave",
		"Summon10Pet", "Summon25Pet", "Summon50Pet", "UseSkillMagic25x", "UseSkillMagic100x", "UseSkillMagic250x",
		"WatchAds10x", "WatchAds50x", "WatchAds100x" };

	[Fact]
	public void J07_AchievementBadge ()
	{
		GameObject enemy = Field ();
		GameObject buttonAchievements = GameObject.Find ("ButtonAchievements");
		buttonAchievements.AddComponent<AudioSource> ();
		ButtonAchievement achievement = buttonAchievements.AddComponent<ButtonAchievement> ();
		achievement.Notification = Make ("Notification");
		achievement.PanelAchievement = Hidden ("PanelAchievement");
		EngineHost.RunFrame (0.1f);
		Assert.False (achievement.Notification.activeSelf);
		foreach (string counter in AchievementCounters) {
			// For example, Kill1000Enemies yields 1000, so 999 keeps the badge hidden and 1000
			// shows it. Each counter is reset to 0 afterwards, so only one counter is ever at its
			// target.
			float target = float.Parse (Regex.Match (counter, "[0-9]+").Value);
			PlayerPrefs.SetFloat (counter, target - 1);
			EngineHost.RunFrame (0.1f);
			Assert.False (achievement.Notification.activeSelf, counter);
			PlayerPrefs.SetFloat (counter, target);
			EngineHost.RunFrame (0.1f);
			Assert.True (achievement.Notification.activeSelf, counter);
			PlayerPrefs.SetFloat (counter, 0);
		}
		PlayerPrefs.SetInt ("Battle", 1);
		// Opening the panel while Battle is 1 sets Battle to 0 and pauses the field.
		achievement.OpenPanelAchievement ();
		Assert.True (achievement.PanelAchievement.activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("Battle"));
		AssertFieldRuns (enemy, false);
	}

	/// <summary>The player opens the game: StartMenu writes its first-run defaults and a tap loads the field.</summary>
	static void OpenTheGame ()
	{
		StartMenuScene ();
		EngineHost.SetInput (mouseDown: true);
		// 0.7 seconds is the same wait after which J02's first-run test sees Gameplay1 active.
		Run (0.7f);
	}

	/// <summary>A get-pet pop-up prefab whose OK button shows after a while.</summary>
	static GameObject PopUpGetPet (string name)
	{
		// The offer tests look this popup up by its name with (Clone) appended, so a purchase is
		// expected to instantiate a copy rather than show this object.
		GameObject popUp = Prefab (name);
		popUp.AddComponent<PopUpGetPetInStore> ().ButtonOk = Hidden ("ButtonOk", popUp);
		return popUp;
	}

	/// <summary>
	/// Builds the battle offer with one starter pack and two exclusive pets. maxExclusivePetNumb
	/// decides whether the exclusive offer may follow the starter pack; it is 0 in the test where
	/// the offer must not appear.
	/// </summary>
	static MenuOfferManager OfferMenu (int maxExclusivePetNumb)
	{
		MenuOfferManager offer = Make<MenuOfferManager> ("MenuOffer");
		offer.popUpOfferCount = 1;
		offer.maxStarterPackNumb = 1;
		offer.maxExclusivePetNumb = maxExclusivePetNumb;
		offer.MenuStarterPack = Hidden ("MenuStarterPack", offer.gameObject);
		offer.MenuExclusiveOffer = Hidden ("MenuExclusiveOffer", offer.gameObject);
		offer.spriteStarterPackNumb = new[] { new Sprite () };
		offer.ImageStarterPackNumb = Make<Image> ("ImageStarterPackNumb", null, offer.MenuStarterPack);
		offer.ButtonBuyStarterPack = Make<Button> ("ButtonBuyStarterPack", null, offer.MenuStarterPack);
		offer.ButtonBuyStarterPackLock = Hidden ("ButtonBuyStarterPackLock", offer.MenuStarterPack);
		// The popup, pet-key and grade-key arrays line up by index with the sprites: entry 0 of
		// each belongs to the same pet.
		offer.PopUpStarterPackGetPet = new[] { PopUpGetPet ("PopUpGetPetLegend1") };
		offer.keyPetNumberStarterPack = new[] { "LegendPet1" };
		offer.keyGradePoinPetStarterPack = new[] { "GradePoinPetLegend1" };
		offer.spriteExclusivePetNumb = new[] { new Sprite (), new Sprite () };
		offer.ImageExclusivePetNumb = Make<Image> ("ImageExclusivePetNumb", null, offer.MenuExclusiveOffer);
		offer.ButtonBuyExclusiveOffer = Make<Button> ("ButtonBuyExclusiveOffer", null, offer.MenuExclusiveOffer);
		offer.ButtonBuyExclusiveOfferLock = Hidden ("ButtonBuyExclusiveOfferLock", offer.MenuExclusiveOffer);
		offer.PopUpExclusiveOfferGetPet = new[] { PopUpGetPet ("PopUpGetPetExclusive1"), PopUpGetPet ("PopUpGetPetExclusive2") };
		offer.keyPetNumberExclusiveOffer = new[] { "ExclusivePet1", "ExclusivePet2" };
		offer.keyGradePoinPetExclusiveOffer = new[] { "GradePoinPetExclusive1", "GradePoinPetExclusive2" };
		return offer;
	}

	/// <summary>
	/// Gem 50 becomes 850 after the starter pack, 800 added, and StarterPack is written as 2.
	/// Buying moves straight from the starter pack to the exclusive offer. Each exclusive pet's buy
	/// button turns off once that pet is bought, and Next and Previous step the shown pet by its
	/// sprite.
	/// </summary>
	[Fact]
	public void J08_BattleOffer ()
	{
		PlayerPrefs.SetFloat ("Gem", 50f);
		// OpenTheGame runs first, so the offer sees the prefs of a first run and a loaded field.
		OpenTheGame ();
		GameObject enemy = Field ();
		MenuOfferManager offer = OfferMenu (2);
		// One frame is enough for the offer to open, pause the field and disable the menu button.
		EngineHost.RunFrame (0.1f);
		Assert.True (offer.MenuStarterPack.activeSelf);
		AssertFieldRuns (enemy, false);
		Assert.False (GameObject.Find ("ButtonMenu").GetComponent<Button> ().enabled);
		Assert.Same (offer.spriteStarterPackNumb[0], offer.ImageStarterPackNumb.sprite);

		offer.BuyStarterpack ();
		Assert.Equal (1, PlayerPrefs.GetInt ("LegendPet1"));
		Assert.True (PlayerPrefs.HasKey ("GradePoinPetLegend1"));
		Assert.Equal (850f, PlayerPrefs.GetFloat ("Gem"));
		Assert.Equal (2, PlayerPrefs.GetInt ("StarterPack"));
		Assert.NotNull (GameObject.Find ("PopUpGetPetLegend1(Clone)"));
		Assert.False (offer.MenuStarterPack.activeSelf);
		Assert.True (offer.MenuExclusiveOffer.activeSelf);
		EngineHost.RunFrame (0.1f);
		Assert.False (offer.ButtonBuyStarterPack.interactable);
		Assert.True (offer.ButtonBuyStarterPackLock.activeSelf);
		Assert.Same (offer.spriteExclusivePetNumb[0], offer.ImageExclusivePetNumb.sprite);
		Assert.True (offer.ButtonBuyExclusiveOffer.interactable);

		offer.BuyExclusiveOffer ();
		EngineHost.RunFrame (0.1f);
		Assert.Equal (1, PlayerPrefs.GetInt ("ExclusivePet1"));
		Assert.NotNull (GameObject.Find ("PopUpGetPetExclusive1(Clone)"));
		Assert.False (offer.ButtonBuyExclusiveOffer.interactable);
		offer.ButtonNextPetOffer ();
		EngineHost.RunFrame (0.1f);
		Assert.Same (offer.spriteExclusivePetNumb[1], offer.ImageExclusivePetNumb.sprite);
		Assert.True (offer.ButtonBuyExclusiveOffer.interactable);
		offer.BuyExclusiveOffer ();
		Assert.Equal (1, PlayerPrefs.GetInt ("ExclusivePet2"));
		Assert.True (PlayerPrefs.HasKey ("GradePoinPetExclusive2"));
		offer.ButtonPreviousPetOffer ();
		EngineHost.RunFrame (0.1f);
		Assert.Same (offer.spriteExclusivePetNumb[0], offer.ImageExclusivePetNumb.sprite);

		// Leaving restores what the offer paused: the field, the menu button, Battle 1 and a time
		// scale of 1.
		offer.ButtonExitMenu ();
		Assert.False (offer.gameObject.activeSelf);
		AssertFieldRuns (enemy, true);
		Assert.True (GameObject.Find ("ButtonMenu").GetComponent<Button> ().enabled);
		Assert.Equal (1, PlayerPrefs.GetInt ("Battle"));
		Assert.Equal (1f, Time.timeScale);
	}

	/// <summary>
	/// With maxExclusivePetNumb 0, leaving does not open the exclusive offer. A second offer menu
	/// made later in the same run stays inactive and the field keeps running.
	/// </summary>
	[Fact]
	public void J08_BattleOffer_NoExclusiveOfferAndSecondVisit ()
	{
		OpenTheGame ();
		GameObject enemy = Field ();
		MenuOfferManager offer = OfferMenu (0);
		EngineHost.RunFrame (0.1f);
		AssertFieldRuns (enemy, false);
		offer.ButtonExitMenu ();
		Assert.False (offer.gameObject.activeSelf || offer.MenuExclusiveOffer.activeSelf);
		AssertFieldRuns (enemy, true);
		Assert.Equal (1f, Time.timeScale);

		MenuOfferManager again = OfferMenu (2);
		EngineHost.RunFrame (0.1f);
		Assert.False (again.gameObject.activeSelf || again.MenuStarterPack.activeSelf);
		AssertFieldRuns (enemy, true);
	}

	/// <summary>
	/// The shop versions of the same purchases, with no field paused. A second starter-pack buy
	/// leaves gems at 850 and makes no new popup. After both exclusive pets are bought, the
	/// exclusive image hides and its button turns off.
	/// </summary>
	[Fact]
	public void J09_ShopOffers ()
	{
		PlayerPrefs.SetFloat ("Gem", 50f);
		ShopOfferManager shop = Make<ShopOfferManager> ("ShopOffer");
		shop.spriteStarterPackNumb = new[] { new Sprite () };
		shop.ImageStarterPackNumb = Make<Image> ("ImageStarterPackNumb");
		shop.ButtonBuyStarterPack = Make<Button> ("ButtonBuyStarterPack");
		shop.PopUpStarterPackGetPet = new[] { PopUpGetPet ("PopUpGetPetLegend1") };
		shop.keyPetNumberStarterPack = new[] { "LegendPet1" };
		shop.keyGradePoinPetStarterPack = new[] { "GradePoinPetLegend1" };
		shop.spriteExclusivePetNumb = new[] { new Sprite (), new Sprite () };
		shop.ImageExclusivePetNumb = Make<Image> ("ImageExclusivePetNumb");
		shop.ButtonBuyExclusiveOffer = Make<Button> ("ButtonBuyExclusiveOffer");
		shop.PopUpExclusiveOfferGetPet = new[] { PopUpGetPet ("PopUpGetPetExclusive1"), PopUpGetPet ("PopUpGetPetExclusive2") };
		shop.keyPetNumberExclusiveOffer = new[] { "ExclusivePet1", "ExclusivePet2" };
		shop.keyGradePoinPetExclusiveOffer = new[] { "GradePoinPetExclusive1", "GradePoinPetExclusive2" };
		EngineHost.RunFrame (0.1f);
		Assert.Same (shop.spriteStarterPackNumb[0], shop.ImageStarterPackNumb.sprite);

		shop.BuyStarterpack ();
		Assert.Equal (1, PlayerPrefs.GetInt ("LegendPet1"));
		Assert.True (PlayerPrefs.HasKey ("GradePoinPetLegend1"));
		Assert.Equal (850f, PlayerPrefs.GetFloat ("Gem"));
		PopUpGetPetInStore popUp = GameObject.Find ("PopUpGetPetLegend1(Clone)").GetComponent<PopUpGetPetInStore> ();
		// The popup's OK button appears between 1.9 and 2.1 seconds after the popup opens.
		Run (1.9f);
		Assert.False (popUp.ButtonOk.activeSelf);
		Run (0.2f);
		Assert.True (popUp.ButtonOk.activeSelf);
		Assert.False (shop.ImageStarterPackNumb.gameObject.activeSelf || shop.ButtonBuyStarterPack.interactable);
		// Destroying the popup takes effect by the next frame, after which the component compares
		// equal to null.
		popUp.ButtonDestroyObject ();
		EngineHost.RunFrame (0.1f);
		Assert.True (popUp == null);
		shop.BuyStarterpack ();
		Assert.Equal (850f, PlayerPrefs.GetFloat ("Gem"));
		Assert.Null (GameObject.Find ("PopUpGetPetLegend1(Clone)"));

		shop.BuyExclusiveOffer ();
		Assert.Equal (1, PlayerPrefs.GetInt ("ExclusivePet1"));
		EngineHost.RunFrame (0.1f);
		Assert.Same (shop.spriteExclusivePetNumb[1], shop.ImageExclusivePetNumb.sprite);
		shop.BuyExclusiveOffer ();
		Assert.Equal (1, PlayerPrefs.GetInt ("ExclusivePet2"));
		Assert.NotNull (GameObject.Find ("PopUpGetPetExclusive2(Clone)"));
		EngineHost.RunFrame (0.1f);
		Assert.False (shop.ImageExclusivePetNumb.gameObject.activeSelf || shop.ButtonBuyExclusiveOffer.interactable);
	}

	static MenuRateUsManager RateUs ()
	{
		MenuRateUsManager rateUs = Make<MenuRateUsManager> ("MenuRateUs");
		rateUs.message = "Thank you!";
		rateUs.urlAppStore = "market://details?id=game";
		rateUs.textMessage = new[] { Make<Text> ("TextMessage1", null, rateUs.gameObject), Make<Text> ("TextMessage2", null, rateUs.gameObject) };
		// Five star objects, all hidden, so a rating can be read back from which of them are
		// active.
		rateUs.ButtonStarOn = new GameObject[5];
		for (int i = 0; i < 5; i++) rateUs.ButtonStarOn[i] = Hidden ("ButtonStarOn" + (i + 1), rateUs.gameObject);
		return rateUs;
	}

	/// <summary>
	/// Five stars lights every star, writes the message into the second text, opens the store
	/// address once and saves RateUs 1. The menu then closes itself between 1.9 and 2.1 seconds
	/// later, and the field resumes with Battle 1 and time scale 1.
	/// </summary>
	[Fact]
	public void J10_RateUs ()
	{
		OpenTheGame ();
		GameObject enemy = Field ();
		MenuRateUsManager rateUs = RateUs ();
		EngineHost.RunFrame (0.1f);
		AssertFieldRuns (enemy, false);
		Assert.False (GameObject.Find ("ButtonAchievements").GetComponent<Button> ().enabled);
		rateUs.ButtonRateStar5 ();
		Assert.All (rateUs.ButtonStarOn, star => Assert.True (star.activeSelf));
		Assert.Equal ("Thank you!", rateUs.textMessage[1].text);
		Assert.Equal (new[] { "market://details?id=game" }, Application.openedUrls);
		Assert.Equal (1, PlayerPrefs.GetInt ("RateUs"));
		Run (1.9f);
		Assert.True (rateUs.gameObject.activeSelf);
		Run (0.2f);
		Assert.False (rateUs.gameObject.activeSelf);
		AssertFieldRuns (enemy, true);
		Assert.Equal (1, PlayerPrefs.GetInt ("Battle"));
		Assert.Equal (1f, Time.timeScale);
	}

	/// <summary>
	/// Three stars lights the first three and opens nothing, but the menu still closes within 2.1
	/// seconds. RateUs is then reset to 0 before a second menu is made. Closing that menu with
	/// ExitNemu also saves RateUs 1 without opening anything.
	/// </summary>
	[Fact]
	public void J10_RateUs_LowRatingAndClose ()
	{
		OpenTheGame ();
		GameObject enemy = Field ();
		MenuRateUsManager rateUs = RateUs ();
		EngineHost.RunFrame (0.1f);
		rateUs.ButtonRateStar3 ();
		Assert.Equal (new[] { true, true, true, false, false }, Array.ConvertAll (rateUs.ButtonStarOn, star => star.activeSelf));
		Assert.Empty (Application.openedUrls);
		Run (2.1f);
		Assert.False (rateUs.gameObject.activeSelf);
		AssertFieldRuns (enemy, true);

		PlayerPrefs.SetInt ("RateUs", 0);
		MenuRateUsManager again = RateUs ();
		EngineHost.RunFrame (0.1f);
		AssertFieldRuns (enemy, false);
		again.ExitNemu ();
		Assert.Equal (1, PlayerPrefs.GetInt ("RateUs"));
		Assert.False (again.gameObject.activeSelf);
		AssertFieldRuns (enemy, true);
		Assert.Equal (1f, Time.timeScale);
		Assert.Empty (Application.openedUrls);
	}

	/// <summary>
	/// The notice sets the time scale to 0 on its first frame, and the next frame's deltaTime is 0
	/// as a result. Closing restores a scale of 1 and hides the notice.
	/// </summary>
	[Fact]
	public void J11_NoConnection ()
	{
		Make<Camera> ("Main Camera", "MainCamera");
		NoConnectionManager notice = Make<NoConnectionManager> ("PopUpNoConnection");
		// The assignment expression yields the assigned clip, so click holds the clip the closing
		// sound is expected to play.
		AudioClip click = notice.gameObject.AddComponent<AudioSource> ().clip = new AudioClip ();
		EngineHost.RunFrame (0.1f);
		Assert.Equal (0f, Time.timeScale);
		EngineHost.RunFrame (0.1f);
		Assert.Equal (0f, Time.deltaTime);
		notice.ButtonClose ();
		// The click plays on from an object of its own, which the closing does not stop.
		AudioSource sound = GameObject.Find ("One shot audio").GetComponent<AudioSource> ();
		Assert.True (sound.isPlaying && sound.clip == click);
		Assert.False (notice.gameObject.activeSelf);
		Assert.Equal (1f, Time.timeScale);
	}

	/// <summary>An upgrade button's script on an object that plays the click sound.</summary>
	static T Upgrade<T> (string name) where T : Component, new()
	{
		// Every upgrade script gets an AudioSource for its click sound.
		T upgrade = Make<T> (name);
		upgrade.gameObject.AddComponent<AudioSource> ();
		return upgrade;
	}

	static UpgradeSkillRockPowerUp RockPowerUp ()
	{
		UpgradeSkillRockPowerUp rock = Upgrade<UpgradeSkillRockPowerUp> ("UpgradeRockPowerUp");
		rock.HpRockText = Make<Text> ("HpRockText");
		rock.priceText = Make<Text> ("PriceRockPowerUp");
		rock.ButtonPowerUp = Make ("ButtonRockPowerUp");
		return rock;
	}

	/// <summary>
	/// Gems go 1200 - 100 - 200 - 150 - 150 = 600 for the four skill buttons, then 600 - 500 = 100
	/// for the rock, whose price shows as 500 without being set. The rock upgrade doubles
	/// HpObstacle and each saved current obstacle hp: 1000 to 2000 and 300 to 600. Each bought
	/// upgrade saves 1 under its key and hides its button.
	/// </summary>
	[Fact]
	public void J12_GemUpgrades ()
	{
		PlayerPrefs.SetFloat ("Gem", 1200f);
		PlayerPrefs.SetInt ("Wave", 5);
		PlayerPrefs.SetFloat ("HpObstacle", 1000f);
		PlayerPrefs.SetFloat ("HpObstacleCurrent1 Upper", 1000f);
		PlayerPrefs.SetFloat ("HpObstacleCurrent4 Bottom", 300f);
		UpgradeSkillDoubleAttack attack = Upgrade<UpgradeSkillDoubleAttack> ("UpgradeDoubleAttack");
		UpgradeSkillDoubleSpeed speed = Upgrade<UpgradeSkillDoubleSpeed> ("UpgradeDoubleSpeed");
		UpgradeSkillDoubleDropCoin dropCoin = Upgrade<UpgradeSkillDoubleDropCoin> ("UpgradeDoubleDropCoin");
		UpgradeSkillDoubleDropCrystal dropCrystal = Upgrade<UpgradeSkillDoubleDropCrystal> ("UpgradeDoubleDropCrystal");
		(attack.Button, attack.priceText, attack.price) = (Make ("ButtonDoubleAttack"), Make<Text> ("PriceDoubleAttack"), 100f);
		(speed.Button, speed.priceText, speed.price) = (Make ("ButtonDoubleSpeed"), Make<Text> ("PriceDoubleSpeed"), 200f);
		(dropCoin.Button, dropCoin.priceText, dropCoin.price) = (Make ("ButtonDoubleDropCoin"), Make<Text> ("PriceDoubleDropCoin"), 150f);
		(dropCrystal.Button, dropCrystal.priceText, dropCrystal.price) = (Make ("ButtonDoubleDropCrystal"), Make<Text> ("PriceDoubleDropCrystal"), 150f);
		UpgradeSkillRockPowerUp rock = RockPowerUp ();
		EngineHost.RunFrame (0.1f);
		Assert.Equal ("100", attack.priceText.text);
		Assert.Equal ("500", rock.priceText.text);
		Assert.Equal ("Increase Hp Rock 2x. Hp: 1000", rock.HpRockText.text);
		Assert.True (attack.Button.activeSelf && speed.Button.activeSelf);

		attack.ButtonUpgradeDoubleAttack ();
		EngineHost.RunFrame (0.1f);
		speed.ButtonUpgradeDoubleSpeed ();
		EngineHost.RunFrame (0.1f);
		dropCoin.ButtonUpgradeDoubleDropCoin ();
		EngineHost.RunFrame (0.1f);
		dropCrystal.ButtonUpgradeDoubleDropCrystal ();
		EngineHost.RunFrame (0.1f);
		Assert.Equal (600f, PlayerPrefs.GetFloat ("Gem"));
		rock.ButtonUpgradeRockPowerUp ();
		EngineHost.RunFrame (0.1f);
		Assert.Equal (100f, PlayerPrefs.GetFloat ("Gem"));
		foreach (string key in new[] { "ActiveDoubleAttack", "ActiveDoubleSpeed", "DoubleDropCoin", "DoubleDropCrystal", "RockPowerUp" })
			Assert.Equal (1f, PlayerPrefs.GetFloat (key));
		Assert.False (attack.Button.activeSelf || speed.Button.activeSelf || dropCoin.Button.activeSelf || dropCrystal.Button.activeSelf || rock.ButtonPowerUp.activeSelf);
		Assert.Equal (2000f, PlayerPrefs.GetFloat ("HpObstacle"));
		Assert.Equal (2000f, PlayerPrefs.GetFloat ("HpObstacleCurrent1 Upper"));
		Assert.Equal (600f, PlayerPrefs.GetFloat ("HpObstacleCurrent4 Bottom"));
		Assert.Equal ("Increase Hp Rock 2x. Hp: 2000", rock.HpRockText.text);
	}

	/// <summary>
	/// 450 gems is short of both 500 prices, so neither purchase changes gems, keys or hp, and both
	/// buttons stay. Double speed already saved as 1 hides its button. A fresh scene at Wave 4 with
	/// Tutorial 14 hides the double-attack button, which J12 shows at Wave 5.
	/// </summary>
	[Fact]
	public void J12_GemUpgrades_ShortOfGemsOwnedOrTooEarly ()
	{
		PlayerPrefs.SetFloat ("Gem", 450f);
		PlayerPrefs.SetFloat ("HpObstacle", 1000f);
		PlayerPrefs.SetInt ("Wave", 5);
		PlayerPrefs.SetFloat ("ActiveDoubleSpeed", 1f);
		UpgradeSkillDoubleAttack attack = Upgrade<UpgradeSkillDoubleAttack> ("UpgradeDoubleAttack");
		(attack.Button, attack.priceText, attack.price) = (Make ("ButtonDoubleAttack"), Make<Text> ("PriceDoubleAttack"), 500f);
		UpgradeSkillDoubleSpeed speed = Upgrade<UpgradeSkillDoubleSpeed> ("UpgradeDoubleSpeed");
		(speed.Button, speed.priceText) = (Make ("ButtonDoubleSpeed"), Make<Text> ("PriceDoubleSpeed"));
		UpgradeSkillRockPowerUp rock = RockPowerUp ();
		EngineHost.RunFrame (0.1f);
		Assert.False (speed.Button.activeSelf);
		attack.ButtonUpgradeDoubleAttack ();
		rock.ButtonUpgradeRockPowerUp ();
		EngineHost.RunFrame (0.1f);
		Assert.Equal (450f, PlayerPrefs.GetFloat ("Gem"));
		Assert.Equal (0f, PlayerPrefs.GetFloat ("ActiveDoubleAttack"));
		Assert.Equal (0f, PlayerPrefs.GetFloat ("RockPowerUp"));
		Assert.Equal (1000f, PlayerPrefs.GetFloat ("HpObstacle"));
		Assert.True (attack.Button.activeSelf && rock.ButtonPowerUp.activeSelf);

		EngineHost.Clear ();
		PlayerPrefs.SetInt ("Wave", 4);
		PlayerPrefs.SetInt ("Tutorial", 14);
		UpgradeSkillDoubleAttack early = Upgrade<UpgradeSkillDoubleAttack> ("UpgradeDoubleAttack");
		(early.Button, early.priceText) = (Make ("ButtonDoubleAttack"), Make<Text> ("PriceDoubleAttack"));
		EngineHost.RunFrame (0.1f);
		Assert.False (early.Button.activeSelf);
	}

	static UpgradeSkillFreeze FreezeUpgrade ()
	{
		UpgradeSkillFreeze freeze = Upgrade<UpgradeSkillFreeze> ("UpgradeFreeze");
		freeze.lvText = Make<Text> ("LvFreeze");
		freeze.SkillText = Make<Text> ("SkillFreezeText");
		freeze.timerText = Make<Text> ("TimerFreeze");
		freeze.priceText = Make<Text> ("PriceFreeze");
		freeze.ButtonPrice = Make ("ButtonPriceFreeze");
		freeze.timeFreezeUpgrade = 1f;
		return freeze;
	}

	static UpgradeSkillLighting LightningUpgrade ()
	{
		UpgradeSkillLighting lightning = Upgrade<UpgradeSkillLighting> ("UpgradeLightning");
		lightning.lvText = Make<Text> ("LvLightning");
		lightning.SkillLightningText = Make<Text> ("SkillLightningText");
		lightning.attackText = Make<Text> ("AttackLightning");
		lightning.priceText = Make<Text> ("PriceLightning");
		lightning.ButtonPrice = Make ("ButtonPriceLightning");
		lightning.priceUpgrade = 40f;
		return lightning;
	}

	/// <summary>
	/// Coins go 1000 - 100 - 40 - 20 - 200 - 300 = 340 over the five purchases. Freeze time grows
	/// by its timeFreezeUpgrade of 1 s (3 to 4), and meteor attack grows by its attackUpgrade of 25
	/// (50 to 75).
	/// </summary>
	[Fact]
	public void J13_CoinUpgrades ()
	{
		PlayerPrefs.SetFloat ("Coin", 1000f);
		PlayerPrefs.SetInt ("FreezeSkillOpen", 1);
		PlayerPrefs.SetInt ("LightningSkillOpen", 1);
		PlayerPrefs.SetFloat ("FreezeSkillTimer", 3f);
		PlayerPrefs.SetFloat ("LightningSkillAttack", 100f);
		PlayerPrefs.SetFloat ("MeteorSkillAttack", 50f);
		UpgradeSkillFreeze freeze = FreezeUpgrade ();
		UpgradeSkillLighting lightning = LightningUpgrade ();
		UpgradeSkillMeteor meteor = Upgrade<UpgradeSkillMeteor> ("UpgradeMeteor");
		(meteor.lvText, meteor.attackText, meteor.priceText) = (Make<Text> ("LvMeteor"), Make<Text> ("AttackMeteor"), Make<Text> ("PriceMeteor"));
		(meteor.attackUpgrade, meteor.priceUpgrade) = (25f, 20f);
		UpgradeSkillMonsterAttackBoost boost = Upgrade<UpgradeSkillMonsterAttackBoost> ("UpgradeMonsterAttackBoost");
		(boost.lvText, boost.percentageText, boost.priceText, boost.priceUpgrade) = (Make<Text> ("LvBoost"), Make<Text> ("PercentageBoost"), Make<Text> ("PriceBoost"), 100f);
		EngineHost.RunFrame (0.1f);
		Assert.True (freeze.ButtonPrice.activeSelf && lightning.ButtonPrice.activeSelf);
		Assert.Equal ("Increase Attack: +10%", boost.percentageText.text);

		freeze.ButtonUpgradeSkillFreeze ();
		EngineHost.RunFrame (0.1f);
		lightning.ButtonUpgradeSkillLightning ();
		EngineHost.RunFrame (0.1f);
		meteor.ButtonUpgradeSkillMeteor ();
		EngineHost.RunFrame (0.1f);
		boost.ButtonUpgradeMonsterAttackBoost ();
		EngineHost.RunFrame (0.1f);
		boost.ButtonUpgradeMonsterAttackBoost ();
		EngineHost.RunFrame (0.1f);
		Assert.Equal (1000f - 100 - 40 - 20 - 200 - 300, PlayerPrefs.GetFloat ("Coin"));
		Assert.Equal (("Lv.2", "Time Freeze: 4s", "200"), (freeze.lvText.text, freeze.timerText.text, freeze.priceText.text));
		Assert.Equal (("Lv.2", "Power Attack: 310", "80"), (lightning.lvText.text, lightning.attackText.text, lightning.priceText.text));
		Assert.Equal (("Lv.2", "Power Attack: 125", "40"), (meteor.lvText.text, meteor.attackText.text, meteor.priceText.text));
		Assert.Equal (("Lv.3", "Increase Attack: +12%", "400"), (boost.lvText.text, boost.percentageText.text, boost.priceText.text));
		Assert.Equal (11f, PlayerPrefs.GetFloat ("PercentageMonsterAttackBoost"));
		Assert.Equal (4f, PlayerPrefs.GetFloat ("FreezeSkillTimer"));
		Assert.Equal (170f, PlayerPrefs.GetFloat ("LightningSkillAttack"));
		Assert.Equal (75f, PlayerPrefs.GetFloat ("MeteorSkillAttack"));
	}

	/// <summary>
	/// Freeze at level 8 with price 1300 leaves 2000 - 1300 = 700 coins. It reaches level 9 and
	/// shows Max with its button hidden, while its saved price still rises to 1800. Lightning at
	/// level 49 then costs the remaining 700 exactly, leaving 0, adds 200 attack and reaches Max at
	/// Lv.50.
	/// </summary>
	[Fact]
	public void J13_CoinUpgrades_CapsShortOfCoinsAndLocked ()
	{
		PlayerPrefs.SetFloat ("Coin", 2000f);
		PlayerPrefs.SetInt ("FreezeSkillOpen", 1);
		PlayerPrefs.SetFloat ("LevelSkillFreeze", 8f);
		PlayerPrefs.SetFloat ("PriceSkillFreeze", 1300f);
		PlayerPrefs.SetInt ("LightningSkillOpen", 1);
		PlayerPrefs.SetFloat ("LevelSkillLightning", 49f);
		PlayerPrefs.SetFloat ("PriceSkillLightning", 700f);
		PlayerPrefs.SetFloat ("LightningSkillAttack", 5000f);
		UpgradeSkillFreeze freeze = FreezeUpgrade ();
		UpgradeSkillLighting lightning = LightningUpgrade ();
		EngineHost.RunFrame (0.1f);
		freeze.ButtonUpgradeSkillFreeze ();
		Assert.Equal (1800f, PlayerPrefs.GetFloat ("PriceSkillFreeze"));
		Assert.False (freeze.ButtonPrice.activeSelf);
		EngineHost.RunFrame (0.1f);
		Assert.Equal (("Lv.9", "Max"), (freeze.lvText.text, freeze.SkillText.text));
		Assert.False (freeze.ButtonPrice.activeSelf);
		Assert.Equal (700f, PlayerPrefs.GetFloat ("Coin"));
		lightning.ButtonUpgradeSkillLightning ();
		EngineHost.RunFrame (0.1f);
		Assert.Equal (5200f, PlayerPrefs.GetFloat ("LightningSkillAttack"));
		Assert.Equal (("Lv.50", "Max"), (lightning.lvText.text, lightning.SkillLightningText.text));
		Assert.False (lightning.ButtonPrice.activeSelf);
		Assert.Equal (0f, PlayerPrefs.GetFloat ("Coin"));

		UpgradeSkillMonsterAttackBoost boost = Upgrade<UpgradeSkillMonsterAttackBoost> ("UpgradeMonsterAttackBoost");
		(boost.lvText, boost.percentageText, boost.priceText) = (Make<Text> ("LvBoost"), Make<Text> ("PercentageBoost"), Make<Text> ("PriceBoost"));
		// With Freeze closed and no coins left, the boost upgrade keeps its defaults of 0 percent,
		// level 1 and price 200. The freeze panel shows its unlock text instead of Max.
		PlayerPrefs.SetInt ("FreezeSkillOpen", 0);
		EngineHost.RunFrame (0.1f);
		boost.ButtonUpgradeMonsterAttackBoost ();
		EngineHost.RunFrame (0.1f);
		Assert.Equal ((0f, 1f, 200f), (PlayerPrefs.GetFloat ("PercentageMonsterAttackBoost"), PlayerPrefs.GetFloat ("LevelSkillMonsterAttackBoost"), PlayerPrefs.GetFloat ("PriceSkillMonsterAttackBoost")));
		Assert.Equal ("Unlock Wave 11", freeze.SkillText.text);
		Assert.False (freeze.ButtonPrice.activeSelf);
	}
}
