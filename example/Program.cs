// The engine's part for a player's first minutes: the start menu, a tap, the placement scene
// with one common pet put on the first floor, and the battle start.
using System;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
	static void Main ()
	{
		SceneManager.sceneLoaded += (scene, mode) => BuildGameplay ();

		StartMenu menu = new GameObject ("StartMenu").AddComponent<StartMenu> ();
		menu.buttonStart = new GameObject ("ButtonStart").AddComponent<Button> ();
		menu.buttonStart.gameObject.AddComponent<AudioSource> ();
		menu.buttonStart.gameObject.AddComponent<Animator> ();
		EngineHost.RunFrame (0.1f);
		EngineHost.SetInput (mouseDown: true);
		Run (1f);
		Console.WriteLine ("Scene: " + SceneManager.GetActiveScene ().name);

		TDManager manager = GameObject.Find ("TDManager").GetComponent<TDManager> ();
		manager.OpenPanelSelectPet (1);
		manager.SelectCommonPetToFloor (1);
		Run (1f);
		Console.WriteLine ("Pet Class Floor 1: " + PlayerPrefs.GetInt ("Pet Class Floor 1"));
		Console.WriteLine ("Pet Number Floor 1: " + PlayerPrefs.GetInt ("Pet Number Floor 1"));

		manager.ButtonBattleStart ("Gameplay1");
		Run (0.5f);
		Console.WriteLine ("Scene: " + SceneManager.GetActiveScene ().name);
		Console.WriteLine ("Battle Start: " + PlayerPrefs.GetInt ("Battle Start"));
		Console.WriteLine ("Wave: " + PlayerPrefs.GetInt ("Wave"));
	}

	static void Run (float seconds)
	{
		for (int i = 0; i < seconds * 10; i++) EngineHost.RunFrame (0.1f);
	}

	/// <summary>What the gameplay scene file holds, as far as placing a pet and starting a battle need.</summary>
	static void BuildGameplay ()
	{
		GameObject board = new GameObject ("BoardStatus");
		board.tag = "BoardStatus";

		GameObject floor = new GameObject ("Floor1");
		floor.tag = "Floor";
		Child ("Canvas", floor);

		GameObject pet = new GameObject ("PetCommon1");
		EngineHost.MarkPrefab (pet);
		pet.tag = "Pet";
		Child ("RangeOfAttack", pet).AddComponent<Animator> ();
		Child ("Spine", pet).AddComponent<SkeletonAnimation> ();
		pet.AddComponent<AudioSource> ();
		pet.AddComponent<CircleCollider2D> ();
		PetParameter parameter = pet.AddComponent<PetParameter> ();
		parameter.keyPetGrade = "CommonPet1Grade";
		parameter.keyPetOnFloor = "CommonPet1OnFloor";
		parameter.keyFloorNumbPet = "CommonPet1Floor";
		PetControllerBuffSpeed controller = pet.AddComponent<PetControllerBuffSpeed> ();
		controller.keyPetPowerUp = "CommonPet1Power";
		controller.keyPetLevel = "CommonPet1Level";
		controller.keyPriceLevelUp = "CommonPet1Price";
		controller.startAtkPower = 10;
		controller.startPriceLevelUp = 20;
		controller.attackSpeed = 1;
		controller.levelText = Child ("LevelText", pet).AddComponent<Text> ();
		controller.priceLevelUpText = Child ("PriceText", pet).AddComponent<Text> ();
		controller.TurretAim = pet;
		controller.ShootingPos = pet.transform;

		GameObject enemies = new GameObject ("EnemyStageTutor1");
		EngineHost.MarkPrefab (enemies);
		enemies.tag = "Enemy";

		TDManager manager = new GameObject ("TDManager").AddComponent<TDManager> ();
		manager.gameObject.AddComponent<AudioSource> ();
		manager.TreeGem = new GameObject ("TreeGem");
		manager.TreeGem.AddComponent<CircleCollider2D> ();
		manager.ButtonSettingOpen = Button ("ButtonSettingOpen");
		manager.ButtonMenu = Button ("ButtonMenu");
		manager.ButtonAchievement = Button ("ButtonAchievement");
		manager.BattleStart = new GameObject ("BattleStart");
		manager.PanelSelectPet = new GameObject ("PanelSelectPet");
		manager.PanelMenuOffer = new GameObject ("PanelMenuOffer");
		manager.PanelFirstTimeCompleteBonus = new GameObject ("PanelFirstTimeCompleteBonus");
		manager.ButtonSkill = new[] { Button ("ButtonSkill1"), Button ("ButtonSkill2"), Button ("ButtonSkill3") };
		manager.FloorPosition = new[] { floor.transform };
		manager.PetCommon = new[] { pet };
		manager.EnemyPosition = new GameObject ("EnemyPosition").transform;
		manager.EnemyStageTutor = new[] { enemies };
	}

	static GameObject Button (string name)
	{
		GameObject button = new GameObject (name);
		button.AddComponent<Button> ();
		return button;
	}

	static GameObject Child (string name, GameObject parent)
	{
		GameObject child = new GameObject (name);
		child.transform.SetParent (parent.transform);
		return child;
	}
}
