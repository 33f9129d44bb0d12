/*
 * Runs a pet-defense scene in one of two modes, chosen by the saved Battle Start flag. In setup
 * mode the player assigns pets to nine floors through a selection panel. In battle mode the saved
 * pets and the stage's enemies are spawned, and progress advances once no enemy remains. Nearly
 * all state lives in PlayerPrefs, so each scene load rebuilds the board from keys such as Pet
 * Class Floor N and Pet Number Floor N, which the Select*PetToFloor methods write and
 * SpawnPetBattleInFloor reads. A floor button must call OpenPanelSelectPet before any Select
 * method, since those read the floor index and spawn point it stores. ButtonBattleStart sets the
 * flag and reloads the gameplay scene; Update polls WinCondition every frame, and its WinDelay
 * coroutine writes the next wave and stage and reloads again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Needs an AudioSource on the same GameObject, because Start fetches it with GetComponent and
/// every public button handler in this class plays it before doing its own work.
/// </summary>
public class TDManager : MonoBehaviour
{
    /// <summary>
    /// Click sound shared by the button handlers; it is only assigned in Start, so the handlers
    /// rely on Start having run first.
    /// </summary>
    private AudioSource buttonSound;

    /// <summary>
    /// World index from the World key; values 1, 2 and 3 map to the scenes Gameplay1 to Gameplay3
    /// in ButtonBattleStart and WinDelay. Any other value leaves the scene name as it was.
    /// </summary>
    public int worldNumb;
    /// <summary>
    /// Scene loaded by ButtonBattleStart and, once stage 60 or more is won, set to WinWorld1 by
    /// WinDelay. When the world is not 1 to 3, whatever value the field already holds is used,
    /// starting with the Inspector value.
    /// </summary>
    public string sceneGameplay;

    public GameObject ButtonSettingOpen;
    public GameObject ButtonMenu;
    /// <summary>
    /// Only its Collider2D is used here. It is disabled while the pet panel is open, during the
    /// merchant or mermaid sequence and after a win, and enabled again when a pet is chosen or,
    /// during a battle, when the panel is closed.
    /// </summary>
    public GameObject TreeGem;
    public GameObject PanelMenuExit;
    public GameObject ButtonAchievement;
    public GameObject PanelRateUs;
    /// <summary>
    /// WinCondition disables elements 0, 1 and 2 by index, so the array must hold at least three
    /// entries.
    /// </summary>
    public GameObject[] ButtonSkill;
    /// <summary>
    /// Shown by WinDelay when the wave just won equals firstTimeComplete, together with one added
    /// Crystal.
    /// </summary>
    public GameObject PanelFirstTimeCompleteBonus;
    public float crystalBonus;

    //Merchant
    public GameObject MerchantAlert;
    /// <summary>
    /// Last step of MerchantDropItemDelay, activated 4.5 seconds after MerchantAlert.
    /// </summary>
    public GameObject PanelMerchant;
    /// <summary>
    /// Activated one second after MerchantAlert appears.
    /// </summary>
    public GameObject Merchant;
    /// <summary>
    /// Position within the current block of ten waves. Start resets it to 1 whenever the wave
    /// number ends in 1, and each win adds one, so value 3 brings the merchant and value 8 the
    /// mermaid. Example: wave 11 resets it to 1, and after two wins wave 13 starts with 3 and the
    /// merchant appears.
    /// </summary>
    public int waveDropItem;

    //Mermaid
    public GameObject MermaidAlert;
    /// <summary>
    /// Opened by MermaidDropItemDelay 2.5 seconds after MermaidAlert, one and a half seconds after
    /// Mermaid appears.
    /// </summary>
    public GameObject PanelMermaid;
    public GameObject Mermaid;

    /// <summary>
    /// Shown at the start of a battle after the tutorial when neither the merchant, the mermaid nor
    /// the rate-us panel takes its place.
    /// </summary>
    public GameObject PanelMenuOffer;

    //Pet Asset
    public GameObject[] PetCommon;
    /// <summary>
    /// Each tier array is indexed by the zero-based number saved in Pet Number Floor N. Tier 1
    /// selects PetCommon, 2 PetRare, 3 PetEpic, 4 PetLegend and 5 PetExclusive, matching the
    /// petClass codes the Select methods write. The prefab names also matter, because the placement
    /// coroutines search for live copies by prefab name plus (Clone).
    /// </summary>
    public GameObject[] PetRare;
    public GameObject[] PetEpic;
    public GameObject[] PetLegend;
    public GameObject[] PetExclusive;

    //Floor and Pet position in Gameplay
    public Transform[] FloorPosition;
    /// <summary>
    /// Spawn point for the next pet chosen in the panel. OpenPanelSelectPet takes it from
    /// FloorPosition, whose nine entries are indexed by floor minus one, and the
    /// Select*ToFloorDelay coroutines read it after their wait, so it must be set before any Select
    /// method runs.
    /// </summary>
    Transform FloorPositionPet;

    //Panel in Gameplay
    public GameObject PanelSelectPet;


    //Get GameObject
    GameObject[] Pet;
    /// <summary>
    /// Results of tag searches are refreshed where they are used rather than cached, so they
    /// include pets spawned or destroyed since the last search.
    /// </summary>
    GameObject[] PetFloor;
    GameObject[] Floor;
    /// <summary>
    /// Every object tagged Battle UI; Start hides them in setup mode and shows them in battle mode.
    /// </summary>
    GameObject[] UiBattle;
    GameObject[] CanvasPet;

    //Spawn Prefab Asset
    public Transform EnemyPosition;
    /// <summary>
    /// Indexed by stage minus one, so stage 1 uses element 0 and stage 12 uses element 11. The
    /// array needs at least as many entries as the highest stage that reaches a battle.
    /// </summary>
    public GameObject[] EnemyStage;

    //SpawnEnemy Tutorial
    public GameObject[] EnemyStageTutor;
    /// <summary>
    /// Stays 0 until stage 10 of world 1 is won. While it is 0, waves 1 to 10 take their enemies
    /// from EnemyStageTutor instead of EnemyStage, with the same stage-minus-one index.
    /// </summary>
    public int tutorEnd;

    public int floorNumbPos;
    /// <summary>
    /// One-based floor number stored by OpenPanelSelectPet. The Select*ToFloorDelay coroutines copy
    /// this field into the new pet's PetParameter, while the Select methods themselves use a
    /// zero-based local of the same name read from PlayerPrefs.
    /// </summary>
    public int floorNumber;
    /// <summary>
    /// Tier code written by the Select methods: 1 Common, 2 Rare, 3 Epic, 4 Legend, 5 Exclusive. A
    /// saved class of 0 marks a floor as empty, since SpawnPetBattleInFloor only spawns for 1 to 5.
    /// </summary>
    int petClass;

    /// <summary>
    /// Start-battle button. In setup mode it is visible only while at least one Pet-tagged object
    /// exists; in battle mode Start hides it and ActiveButtonStart leaves it alone.
    /// </summary>
    public GameObject BattleStart;
    /// <summary>
    /// Copy of the Battle Start key: 0 for setup mode, 1 for battle mode. Awake reads it first, and
    /// ActiveButtonStart reads it again every frame, so Update and WinCondition act on the saved
    /// value.
    /// </summary>
    public int battleStart;
    /// <summary>
    /// Set to 1 when the enemy count first reaches zero and saved as Battle Win. The next
    /// battle-mode Start resets it to 0, so WinCondition can fire once per battle.
    /// </summary>
    public int battleWin;
    /// <summary>
    /// Guards WinCondition within one scene load and tells WinDelay, after its waits, that the win
    /// still stands. WinDelay clears it before loading the next scene.
    /// </summary>
    public bool win;
    /// <summary>
    /// Scene reloaded by WinDelay after a win below stage 60; like sceneGameplay, it keeps its
    /// previous value when World is not 1 to 3.
    /// </summary>
    public string reLoadScene;

    //Enemy Thieve
    public GameObject EnemyThieve;
    /// <summary>
    /// Saved as SpawnThieve. It is 1 once the thief has spawned, which blocks further spawns until
    /// a battle at wave 1 sets it back to 0.
    /// </summary>
    int spawnThieve;
    /// <summary>
    /// Drawn again at each battle-mode Start. Random.Range with int bounds excludes the maximum, so
    /// the value lies between 21 and 59.
    /// </summary>
    int waveSpawnThieve;

    //Progression
    public int wave;
    /// <summary>
    /// Wave and stage both start at 1 and rise together on every win. Stage picks the enemy prefab
    /// and is checked against 60 for the end of a world; wave drives the drop counter, the tutorial
    /// enemy sets, the thief and the first-time bonus.
    /// </summary>
    public int stage;

    //SkillStar
    public int firstTimeComplete; 

    //Mp Battle
    private float barMp; 
    /// <summary>
    /// When the BarMpMax key exists, setup-mode Start copies it into barMp and saves it as BarMp,
    /// so the next battle begins with a full bar.
    /// </summary>
    private float barMpMax;

    /// <summary>
    /// Awake runs before Start, so battleStart already holds the saved mode when Start chooses its
    /// branch.
    /// </summary>
    private void Awake()
    {
        battleStart = PlayerPrefs.GetInt("Battle Start");
    }

    /// <summary>
    /// Restores progress from PlayerPrefs, writing 1 for Wave, Stage and FirstTimeComplete on first
    /// run, and then builds the board for the saved mode. Setup mode shows the floor canvases and
    /// places the saved pets. Battle mode shows the battle UI, may open a popup, spawns the stage's
    /// enemies, possibly the thief and the saved pets, and then hides range markers and pet-editing
    /// controls.
    /// </summary>
    void Start()
    {
        // GetInt returns 0 for a missing key, so a new save starts with tutorEnd 0 and worldNumb
        // 0.
        tutorEnd = PlayerPrefs.GetInt("Tutor End");
        worldNumb = PlayerPrefs.GetInt("World");


        // Cached once; every button handler plays this source.
        buttonSound = GetComponent<AudioSource>();

        //Stage Progresion
        if (PlayerPrefs.HasKey("Wave"))
        {
            wave = PlayerPrefs.GetInt("Wave");
        }
        else
        {
            // Writing the default back means later reads of Wave by other code also see 1 instead
            // of the GetInt default of 0.
            wave = 1;
            PlayerPrefs.SetInt("Wave", wave);
        }

        if (PlayerPrefs.HasKey("Stage"))
        {
            stage = PlayerPrefs.GetInt("Stage");
        }
        else
        {
            // Stage 1 points at element 0 of EnemyStage or EnemyStageTutor in the battle branch
            // below.
            stage = 1;
            PlayerPrefs.SetInt("Stage", stage);
        }

        //Skill Star
        if (PlayerPrefs.HasKey("FirstTimeComplete"))
        {
            firstTimeComplete = PlayerPrefs.GetInt("FirstTimeComplete");
        }
        else
        {
            // Starting at 1 means winning wave 1 pays the first-time bonus in WinDelay, after
            // which the value moves up with each new wave won.
            firstTimeComplete = 1;
            PlayerPrefs.SetInt("FirstTimeComplete", firstTimeComplete);
        }

        //Stage Drop Item
        waveDropItem = PlayerPrefs.GetInt("WaveDropItem");

        // Integer division keeps only the tens. Wave 21 gives 21 / 10 * 10 + 1 = 21, a match,
        // while wave 23 gives 2 * 10 + 1 = 21, no match. So waves 1, 11, 21 and so on restart the
        // drop counter at 1, in both modes.
        if (wave == ((wave / 10) * 10) + 1)
        {
            waveDropItem = 1;
            PlayerPrefs.SetInt("WaveDropItem", waveDropItem);
        }


        //Get Tag GameObject to Array variable
        UiBattle = GameObject.FindGameObjectsWithTag("Battle UI");
        Floor = GameObject.FindGameObjectsWithTag("Floor");
        // These searches run before any pet or enemy is spawned in this Start; the battle branch
        // searches for pets again after spawning them.
        Pet = GameObject.FindGameObjectsWithTag("Pet");


        // Setup mode: the floors are open for editing and the battle UI is hidden.
        if (battleStart == 0)
        {
            // Battle 0 also keeps ClosePanelSelectPet from enabling the TreeGem collider while in
            // setup.
            PlayerPrefs.SetInt("Battle", 0);

            for (int i = 0; i < UiBattle.Length; i++)
            {
                UiBattle[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < Floor.Length; i++)
            {
                // Each Floor object needs a direct child named Canvas; it is shown here in setup
                // mode and hidden in battle mode.
                Floor[i].transform.Find("Canvas").gameObject.SetActive(true);
            }

            // Refills the bar only when a maximum has been saved; without the key barMp stays 0
            // and nothing is written.
            if (PlayerPrefs.HasKey("BarMpMax"))
            {
                barMpMax = PlayerPrefs.GetFloat("BarMpMax");
                barMp = barMpMax;
                PlayerPrefs.SetFloat("BarMp", barMp);
            }

            // Places the saved pets so the setup board shows the current layout.
            SpawnPetBattleInFloor();

        }
        else if (battleStart == 1)
        {
            // Battle mode: Battle 1 lets ClosePanelSelectPet turn the TreeGem collider back on.
            PlayerPrefs.SetInt("Battle", 1);

            battleWin = PlayerPrefs.GetInt("Battle Win");
            // A leftover win flag from the previous battle is cleared so that WinCondition can
            // fire again in this battle.
            if (battleWin == 1)
            {
                battleWin = 0;
                PlayerPrefs.SetInt("Battle Win", battleWin);
            }

            // All three keys read 0 when missing. The popups below need Tutorial above 15; the pet
            // placement and battle start handlers in this class advance it through steps 4 to 6
            // and 14 to 15.
            int tutorial = PlayerPrefs.GetInt("Tutorial");
            int bonusTryAgain = PlayerPrefs.GetInt("BonusTryAgain");
            int rateUs = PlayerPrefs.GetInt("RateUs");

            // Merchant at drop position 3 and mermaid at 8, each only when BonusTryAgain is 0. If
            // BonusTryAgain is nonzero at those positions, no popup appears at all, because the
            // last branch also excludes 3 and 8.
            if (waveDropItem == 3 && tutorial > 15 && bonusTryAgain == 0)
            {
                StartCoroutine(MerchantDropItemDelay());
            }
            else if (waveDropItem == 8 && tutorial > 15 && bonusTryAgain == 0)
            {
                StartCoroutine(MermaidDropItemDelay());
            }
            else
            {
                // Any other drop position after the tutorial opens either the rate-us panel or the
                // offer panel, never both.
                if (waveDropItem != 3 && waveDropItem != 8 && tutorial > 15)
                {
                    // At stage 11, while RateUs is 0 or less, the rate-us panel takes the offer
                    // panel's place. If the scene has no rate-us panel, neither panel appears at
                    // stage 11.
                    if (stage == 11 && rateUs <= 0)
                    {
                        if (PanelRateUs != null)
                        {
                            PanelRateUs.SetActive(true);
                        }
                    }
                    else
                    {
                        PanelMenuOffer.SetActive(true);
                    }
                }

            }

            // Hidden for the whole battle, because ActiveButtonStart only shows it when
            // battleStart is 0.
            BattleStart.SetActive(false);

            for (int i = 0; i < UiBattle.Length; i++)
            {
                UiBattle[i].gameObject.SetActive(true);
            }

            for (int i = 0; i < Floor.Length; i++)
            {
                Floor[i].transform.Find("Canvas").gameObject.SetActive(false);
            }


            // Tutorial enemy sets cover waves 1 to 10 until tutorEnd is set. Example: wave 3 at
            // stage 3 with tutorEnd 0 spawns EnemyStageTutor[2]; the same wave with tutorEnd 1
            // spawns EnemyStage[2].
            if (wave <= 10 && tutorEnd == 0)
            {
                Instantiate(EnemyStageTutor[stage - 1], EnemyPosition.position, Quaternion.identity);
            }
            else
            {
                Instantiate(EnemyStage[stage - 1], EnemyPosition.position, Quaternion.identity);
            }

            // Writes the key with 0 on first use so that later reads find it.
            if (PlayerPrefs.HasKey("SpawnThieve"))
            {
                spawnThieve = PlayerPrefs.GetInt("SpawnThieve");
            }
            else
            {
                spawnThieve = 0;
                PlayerPrefs.SetInt("SpawnThieve", spawnThieve);
            }

            // Drawn again every battle, so at any wave from 21 to 59 the thief has one chance in
            // 39 of spawning, until it has spawned once; outside that range it never spawns.
            waveSpawnThieve = UnityEngine.Random.Range(21, 60);

            if (wave == waveSpawnThieve && spawnThieve == 0)
            {
                // Uses the same spawn point as the stage enemies and sets the flag at once so that
                // no later battle spawns a second thief.
                Instantiate(EnemyThieve, EnemyPosition.position, Quaternion.identity);
                spawnThieve = 1;
                PlayerPrefs.SetInt("SpawnThieve", spawnThieve);
            }

            // Wave 1 clears the flag, so the thief can appear again once waves 21 to 59 come
            // round.
            if (wave == 1)
            {
                spawnThieve = 0;
                PlayerPrefs.SetInt("SpawnThieve", spawnThieve);
            }


            // Pets are placed after the enemies. Instantiate adds them to the scene at once, so
            // the Pet search just below finds these new copies.
            SpawnPetBattleInFloor();

            Pet = GameObject.FindGameObjectsWithTag("Pet");
            for (int i = 0; i < Pet.Length; i++)
            {
                // Each pet prefab needs a child named RangeOfAttack with an Animator; hiding it
                // and stopping its animation means no range marker shows when the battle starts.
                Pet[i].transform.Find("RangeOfAttack").gameObject.SetActive(false);
                Pet[i].transform.Find("RangeOfAttack").GetComponent<Animator>().enabled = false;
            }

            // Pet-editing controls are hidden by the names of direct children: ButtonRemove and
            // ButtonLevelUp lose their image and their clickability, and LevelText loses its text,
            // so pets cannot be edited during a battle.
            CanvasPet = GameObject.FindGameObjectsWithTag("Canvas Pet");
            for (int i = 0; i < CanvasPet.Length; i++)
            {
                if (CanvasPet[i].gameObject != null)
                {
                    for (int j = 0; j < CanvasPet[i].transform.childCount; j++)
                    {
                        if (CanvasPet[i].transform.GetChild(j).name == "ButtonRemove")
                        {
                            CanvasPet[i].transform.GetChild(j).GetComponent<Image>().enabled = false;
                            CanvasPet[i].transform.GetChild(j).GetComponent<Button>().interactable = false;
                        }

                        if (CanvasPet[i].transform.GetChild(j).name == "ButtonLevelUp")
                        {
                            CanvasPet[i].transform.GetChild(j).GetComponent<Image>().enabled = false;
                            CanvasPet[i].transform.GetChild(j).GetComponent<Button>().interactable = false;
                            // GetComponentInChildren also checks the button object itself before
                            // its children, so the first Text found there is the one hidden.
                            CanvasPet[i].transform.GetChild(j).GetComponentInChildren<Text>().enabled = false;
                        }

                        if (CanvasPet[i].transform.GetChild(j).name == "LevelText")
                        {
                            CanvasPet[i].transform.GetChild(j).GetComponent<Text>().enabled = false;
                        }
                    }
                }


            }
        }
    }

    /// <summary>
    /// Handles input and UI upkeep every frame and then calls ActiveButtonStart and WinCondition.
    /// Both read state that other code changes in PlayerPrefs or in the scene, so they are checked
    /// again each frame instead of cached.
    /// </summary>
    void Update()
    {
        //Popup Exit
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Each Escape press starts its own coroutine, which opens the exit panel at once and
            // freezes time 0.7 seconds later.
            StartCoroutine(PopUpMenuExitDelay());
        }

        //Hide RangeOfAttack of every Pet on click
        if (Input.GetMouseButtonDown(0))
        {
            // A left click anywhere hides every range marker. FindGameObjectsWithTag returns an
            // empty array, not null, when nothing has the tag, so with no pets the loop runs zero
            // times.
            Pet = GameObject.FindGameObjectsWithTag("Pet");

            if (Pet != null)
            {
                for (int i = 0; i < Pet.Length; i++)
                {
                    Pet[i].transform.Find("RangeOfAttack").gameObject.SetActive(false);
                    Pet[i].transform.Find("RangeOfAttack").GetComponent<Animator>().enabled = false;
                }
            }
        }


        //Hide board status if no RangeOfAttack is active
        GameObject RangeOfAttack = GameObject.Find("RangeOfAttack");
        // GameObject.Find only returns active objects, so RangeOfAttack is null exactly when no
        // range marker is showing; then every Image and Text directly under BoardStatus is
        // disabled. The BoardStatus search runs every frame and expects one object with that tag.
        GameObject BoardStatus = GameObject.FindGameObjectWithTag("BoardStatus");

        if (RangeOfAttack == null)
        {
            // Only direct children are checked, and a child with neither component is skipped.
            for (int i = 0; i < BoardStatus.transform.childCount; i++)
            {
                if (BoardStatus.transform.GetChild(i).GetComponent<Image>() != null)
                {
                    BoardStatus.transform.GetChild(i).GetComponent<Image>().enabled = false;
                }

                if (BoardStatus.transform.GetChild(i).GetComponent<Text>() != null)
                {
                    BoardStatus.transform.GetChild(i).GetComponent<Text>().enabled = false;
                }
            }
        }


        //Hide Button Remove
        if (battleStart == 1 && !ButtonSettingOpen.activeSelf)
        {
            // In battle mode, while the settings button is inactive, the Remove buttons are hidden
            // again every frame, so one turned on by other code does not stay usable.
            CanvasPet = GameObject.FindGameObjectsWithTag("Canvas Pet");
            for (int i = 0; i < CanvasPet.Length; i++)
            {
                if (CanvasPet[i].gameObject != null)
                {
                    for (int j = 0; j < CanvasPet[i].transform.childCount; j++)
                    {
                        if (CanvasPet[i].transform.GetChild(j).name == "ButtonRemove")
                        {
                            CanvasPet[i].transform.GetChild(j).GetComponent<Image>().enabled = false;
                            CanvasPet[i].transform.GetChild(j).GetComponent<Button>().interactable = false;
                        }
                    }
                }
            }
        }


        // Runs before WinCondition so that WinCondition sees a battleStart freshly read from
        // PlayerPrefs this frame.
        ActiveButtonStart();

        WinCondition();
    }

    /// <summary>
    /// Keeps the start-battle button in line with the board during setup. With Battle Start 0 the
    /// button is shown while at least one Pet-tagged object exists and hidden when there is none;
    /// in battle mode nothing changes.
    /// </summary>
    void ActiveButtonStart()
    {
        // This read every frame also refreshes the battleStart field that Update and WinCondition
        // use.
        battleStart = PlayerPrefs.GetInt("Battle Start");

        if (battleStart == 0)
        {
            PetFloor = GameObject.FindGameObjectsWithTag("Pet");

            if (PetFloor.Length < 1)
            {
                BattleStart.SetActive(false);
            }
            else if (PetFloor.Length >= 1)
            {
                BattleStart.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Called by a floor's button with a one-based floor number. It records that floor for the
    /// later Select call in two forms, opens the selection panel, and hides all range markers.
    /// </summary>
    public void OpenPanelSelectPet(int floorNumb)
    {
        buttonSound.Play();
        // The TreeGem collider stays off while the panel is open. A Select method turns it back
        // on, and ClosePanelSelectPet does so only during a battle.
        TreeGem.GetComponent<Collider2D>().enabled = false;

        // The field keeps the one-based number, which the placement coroutine later copies into
        // the pet, while the saved Floor Number and the FloorPosition index are zero-based. For
        // floor 3: floorNumber 3, Floor Number 2, FloorPosition[2].
        floorNumber = floorNumb;
        floorNumb--;
        // The Select methods read this key rather than a field, so it must be written before any
        // of them is called.
        PlayerPrefs.SetInt("Floor Number", floorNumb);

        // Valid arguments run from 1 to FloorPosition.Length.
        FloorPositionPet = FloorPosition[floorNumb];

        PanelSelectPet.SetActive(true);

        // Searching again here picks up any pets placed since Start, and all their markers are
        // hidden while a choice is made.
        Pet = GameObject.FindGameObjectsWithTag("Pet");
        for (int i = 0; i < Pet.Length; i++)
        {
            Pet[i].transform.Find("RangeOfAttack").gameObject.SetActive(false);
            Pet[i].transform.Find("RangeOfAttack").GetComponent<Animator>().enabled = false;
        }
    }

    /// <summary>
    /// Closes the panel without placing a pet. In setup mode the Battle key is 0, so the TreeGem
    /// collider stays off after closing; in battle mode it is turned back on.
    /// </summary>
    public void ClosePanelSelectPet()
    {
        buttonSound.Play();

        PanelSelectPet.SetActive(false);

        int isPlaying = PlayerPrefs.GetInt("Battle");
        if (isPlaying > 0)
        {
            TreeGem.GetComponent<Collider2D>().enabled = true;
        }
    }

    /// <summary>
    /// Places a Common pet, given by its one-based number, on the floor stored by
    /// OpenPanelSelectPet. It saves class 1 and the zero-based number for that floor, then clears
    /// any other floor holding the same class and number, so a pet saved elsewhere is moved rather
    /// than copied. Finally it starts the coroutine that swaps the pet in the scene.
    /// </summary>
    public void SelectCommonPetToFloor(int petNumb)
    {
        buttonSound.Play();
        // The collider comes back on here whatever the mode, unlike ClosePanelSelectPet.
        TreeGem.GetComponent<Collider2D>().enabled = true;

        // Buttons pass one-based numbers, so pet 1 becomes index 0 of PetCommon. This zero-based
        // value is the one saved and compared.
        petNumb--;
        // This local hides the one-based field of the same name: here floor 1 is 0 and floor 9 is
        // 8. A value outside 0 to 8 matches no block below, so nothing is saved, but the coroutine
        // still runs.
        int floorNumber = PlayerPrefs.GetInt("Floor Number");

        // Holds each other floor's saved class during the duplicate checks.
        int condition;

        //Floor 1
        //Pet on Floor check
        if (floorNumber == 0)
        {
            //Set Pet Class Number on Floor
            petClass = 1;
            // Floor Number 0 writes the keys for floor 1. Overwriting class and number replaces
            // any pet saved there before; this method does not touch that pet's object in the
            // scene.
            PlayerPrefs.SetInt("Pet Class Floor 1", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 1", petNumb);

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            // A floor is cleared only when both class and number match. Common pet 2 (index 1)
            // saved on floor 2 is cleared; a Rare pet with index 1 there is kept because its class
            // is 2. Only the class key is reset, and the old number is ignored once the class is
            // 0.
            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }
        }


        //Floor 2
        //Pet on Floor check
        if (floorNumber == 1)
        {
            //Set Pet Class Number on Floor
            petClass = 1;
            // Floor Number 1 is floor 2. The checks that follow skip floor 2 itself, since its
            // keys were just written and would always match.
            PlayerPrefs.SetInt("Pet Class Floor 2", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 2", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            // A floor that was never written reads class 0 and number 0, so it never matches class
            // 1 and is left alone.
            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }
        }


        //Floor 3
        //Pet on Floor check
        if (floorNumber == 2)
        {
            //Set Pet Class Number on Floor
            petClass = 1;
            // Floor 3 block, same pattern: floors 1, 2 and 4 to 9 are checked for the Common pet
            // just placed.
            PlayerPrefs.SetInt("Pet Class Floor 3", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 3", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 4
        //Pet on Floor check
        if (floorNumber == 3)
        {
            //Set Pet Class Number on Floor
            petClass = 1;
            // Floor 4 block. Example: placing Common pet 3 here while floor 7 holds class 1,
            // number 2 saves class 1, number 2 for floor 4 and sets floor 7's class to 0.
            PlayerPrefs.SetInt("Pet Class Floor 4", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 4", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 5
        //Pet on Floor check
        if (floorNumber == 4)
        {
            //Set Pet Class Number on Floor
            petClass = 1;
            // Floor 5 block. Each check compares with the values just written for floor 5, not
            // with the other floors, so the order of the checks does not change the result.
            PlayerPrefs.SetInt("Pet Class Floor 5", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 5", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 6
        //Pet on Floor check
        if (floorNumber == 5)
        {
            //Set Pet Class Number on Floor
            petClass = 1;
            // Floor 6 block. The floor blocks are separate ifs, not else-ifs, but at most one runs
            // because the floor number matches a single value.
            PlayerPrefs.SetInt("Pet Class Floor 6", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 6", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 7
        //Pet on Floor check
        if (floorNumber == 6)
        {
            //Set Pet Class Number on Floor
            petClass = 1;
            // Floor 7 block. The scan clears rather than swaps, so the floor the pet came from
            // becomes empty instead of receiving the pet that floor 7 held before.
            PlayerPrefs.SetInt("Pet Class Floor 7", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 7", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 8
        //Pet on Floor check
        if (floorNumber == 7)
        {
            //Set Pet Class Number on Floor
            petClass = 1;
            // Floor 8 block. Every comparison also needs class 1, so pets of other tiers saved
            // under the same number stay where they are.
            PlayerPrefs.SetInt("Pet Class Floor 8", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 8", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 9
        //Pet on Floor check
        if (floorNumber == 8)
        {
            //Set Pet Class Number on Floor
            petClass = 1;
            // Floor 9 block, the highest index, 8; it checks floors 1 to 8.
            PlayerPrefs.SetInt("Pet Class Floor 9", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 9", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

        }


        // petNumb is already zero-based here, and the coroutine uses it directly as the PetCommon
        // index.
        StartCoroutine(SelectPetCommonToFloorDelay(petNumb));
    }

    /// <summary>
    /// Swaps the chosen Common pet in the scene. It destroys a live copy found by name, waits,
    /// spawns a new copy at FloorPositionPet, shows its range marker, stores its floor, closes the
    /// panel, and moves the tutorial on at two steps.
    /// </summary>
    IEnumerator SelectPetCommonToFloorDelay(int petNumb)
    {

        // Instantiate names each copy after the prefab with (Clone) added, so this finds a copy of
        // the same pet already on some floor. GameObject.Find returns at most one active match.
        GameObject petInFloor = GameObject.Find(PetCommon[petNumb].name + "(Clone)");
        if (petInFloor != null)
        {
            Destroy(petInFloor.gameObject);
        }

        // Destroy takes effect at the end of the current frame, so the old copy is gone before the
        // new one appears half a second later.
        yield return new WaitForSeconds(0.5f);

        // FloorPositionPet is read after the wait, so the position used is whichever one the
        // latest OpenPanelSelectPet call set.
        GameObject tempPet = Instantiate(PetCommon[petNumb], FloorPositionPet.position, Quaternion.identity);
        tempPet.transform.Find("RangeOfAttack").gameObject.SetActive(true);

        // This is the one-based field set in OpenPanelSelectPet, not the zero-based Floor Number:
        // a pet placed on floor 3 stores 3. The same value is saved under the pet's own
        // keyFloorNumbPet key.
        tempPet.GetComponent<PetParameter>().floorNumb = floorNumber;
        PlayerPrefs.SetInt(tempPet.GetComponent<PetParameter>().keyFloorNumbPet , floorNumber);

        PanelSelectPet.SetActive(false);

        //Add pet to floor tutorial
        int tutorial = PlayerPrefs.GetInt("Tutorial");

        // Tutorial step 4 becomes 5 and step 14 becomes 15; among the placement coroutines, only
        // the Common one advances the tutorial. ButtonBattleStart then moves step 5 on to 6.
        if (tutorial == 4)
        {
            PlayerPrefs.SetInt("Tutorial", 5);
        }
        else if (tutorial == 14)
        {
            PlayerPrefs.SetInt("Tutorial", 15);
        }

    }

    /// <summary>
    /// Same flow as the Common version, using class 2 and the PetRare array. A Rare pet and a
    /// Common pet with the same index are different pets, because duplicates are matched on class
    /// and number together.
    /// </summary>
    public void SelectRarePetToFloor(int petNumb)
    {
        buttonSound.Play();
        TreeGem.GetComponent<Collider2D>().enabled = true;

        // The one-based button number becomes an index into PetRare: Rare pet 1 is index 0.
        petNumb--;
        // Zero-based floor from OpenPanelSelectPet; floor 1 is 0.
        int floorNumber = PlayerPrefs.GetInt("Floor Number");

        int condition;

        //Floor 1
        //Pet on Floor check
        if (floorNumber == 0)
        {
            //Set Pet Class Number on Floor
            petClass = 2;
            // Floor 1 gets class 2. Example: Rare pet 4 (index 3) placed here while floor 5 holds
            // class 2, number 3 leaves floor 5 with class 0, so the next SpawnPetBattleInFloor
            // skips floor 5.
            PlayerPrefs.SetInt("Pet Class Floor 1", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 1", petNumb);

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            // Floor 2 is cleared only for class 2 with the same number; a Common pet with the same
            // index there stays.
            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }
        }


        //Floor 2
        //Pet on Floor check
        if (floorNumber == 1)
        {
            //Set Pet Class Number on Floor
            petClass = 2;
            // Floor 2 block. A Common pet saved elsewhere with the same index as this Rare pet
            // survives the scan, since its class is 1.
            PlayerPrefs.SetInt("Pet Class Floor 2", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 2", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }
        }


        //Floor 3
        //Pet on Floor check
        if (floorNumber == 2)
        {
            //Set Pet Class Number on Floor
            petClass = 2;
            // Floor 3 block. Choosing the pet already saved here writes the same values again, and
            // the scan only ever clears the other eight floors.
            PlayerPrefs.SetInt("Pet Class Floor 3", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 3", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 4
        //Pet on Floor check
        if (floorNumber == 3)
        {
            //Set Pet Class Number on Floor
            petClass = 2;
            // Floor 4 block. Any pet saved on floor 4 before is dropped from the save by the
            // overwrite above, not by the scan.
            PlayerPrefs.SetInt("Pet Class Floor 4", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 4", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 5
        //Pet on Floor check
        if (floorNumber == 4)
        {
            //Set Pet Class Number on Floor
            petClass = 2;
            // Floor 5 block, index 4; its pet spawns at FloorPosition[4], where OpenPanelSelectPet
            // set FloorPositionPet for this floor.
            PlayerPrefs.SetInt("Pet Class Floor 5", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 5", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 6
        //Pet on Floor check
        if (floorNumber == 5)
        {
            //Set Pet Class Number on Floor
            petClass = 2;
            // Floor 6 block. Each check makes two PlayerPrefs reads, so one selection costs
            // sixteen reads, two writes, and one more write for each duplicate found.
            PlayerPrefs.SetInt("Pet Class Floor 6", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 6", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 7
        //Pet on Floor check
        if (floorNumber == 6)
        {
            //Set Pet Class Number on Floor
            petClass = 2;
            // Floor 7 block; floors 1 to 6 and 8 to 9 are checked for class 2 with the same
            // number.
            PlayerPrefs.SetInt("Pet Class Floor 7", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 7", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 8
        //Pet on Floor check
        if (floorNumber == 7)
        {
            //Set Pet Class Number on Floor
            petClass = 2;
            // Floor 8 block. A floor cleared earlier keeps its old number, but its class of 0
            // cannot match class 2, so it is skipped.
            PlayerPrefs.SetInt("Pet Class Floor 8", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 8", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 9
        //Pet on Floor check
        if (floorNumber == 8)
        {
            //Set Pet Class Number on Floor
            petClass = 2;
            // Floor 9 block, index 8, the last one; floors 1 to 8 are checked.
            PlayerPrefs.SetInt("Pet Class Floor 9", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 9", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

        }

        // The coroutine gets the zero-based index into PetRare.
        StartCoroutine(SelectPetRareToFloorDelay(petNumb));
    }

    /// <summary>
    /// Rare version of the placement coroutine, with a 0.2 second wait and no tutorial steps.
    /// </summary>
    IEnumerator SelectPetRareToFloorDelay(int petNumb)
    {

        // Finds a live copy of this Rare pet by its clone name, so a pet moved between floors is
        // not left standing on the old one.
        GameObject petInFloor = GameObject.Find(PetRare[petNumb].name + "(Clone)");
        if (petInFloor != null)
        {
            Destroy(petInFloor.gameObject);
        }

        // The wait lets the deferred Destroy finish before the new copy is created.
        yield return new WaitForSeconds(0.2f);

        GameObject tempPet = Instantiate(PetRare[petNumb], FloorPositionPet.position, Quaternion.identity);
        tempPet.transform.Find("RangeOfAttack").gameObject.SetActive(true);

        // Stores the one-based floor from OpenPanelSelectPet in the new pet and in its own saved
        // key.
        tempPet.GetComponent<PetParameter>().floorNumb = floorNumber;
        PlayerPrefs.SetInt(tempPet.GetComponent<PetParameter>().keyFloorNumbPet, floorNumber);

        PanelSelectPet.SetActive(false);
    }

    /// <summary>
    /// Places an Epic pet with class 3 and the PetEpic array, following the same save, scan and
    /// swap steps as the Common and Rare versions.
    /// </summary>
    public void SelectEpicPetToFloor(int petNumb)
    {
        buttonSound.Play();
        TreeGem.GetComponent<Collider2D>().enabled = true;

        // Epic pet 1 becomes index 0 of PetEpic.
        petNumb--;
        // Same zero-based floor key written by OpenPanelSelectPet; floor 9 reads as 8.
        int floorNumber = PlayerPrefs.GetInt("Floor Number");

        int condition;

        //Floor 1
        //Pet on Floor check
        if (floorNumber == 0)
        {
            //Set Pet Class Number on Floor
            petClass = 3;
            // Floor 1 is saved as class 3. Example: Epic pet 2 (index 1) chosen here while floor 6
            // holds class 3, number 1 sets floor 6's class to 0.
            PlayerPrefs.SetInt("Pet Class Floor 1", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 1", petNumb);

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            // A never-written floor 2 reads class 0 and fails the class test, so it is not
            // changed.
            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }
        }


        //Floor 2
        //Pet on Floor check
        if (floorNumber == 1)
        {
            //Set Pet Class Number on Floor
            petClass = 3;
            // Floor 2 block. The saved number is not checked against the size of PetEpic here;
            // SpawnPetBattleInFloor and the coroutine use it directly as an index.
            PlayerPrefs.SetInt("Pet Class Floor 2", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 2", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }
        }


        //Floor 3
        //Pet on Floor check
        if (floorNumber == 2)
        {
            //Set Pet Class Number on Floor
            petClass = 3;
            // Floor 3 block; after it runs, class 3 with this number exists on floor 3 alone among
            // the nine floors.
            PlayerPrefs.SetInt("Pet Class Floor 3", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 3", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 4
        //Pet on Floor check
        if (floorNumber == 3)
        {
            //Set Pet Class Number on Floor
            petClass = 3;
            // Floor 4 block. The whole pattern uses tier-and-number pairs, so Epic index 0 and
            // Legend index 0 can sit on two floors at once.
            PlayerPrefs.SetInt("Pet Class Floor 4", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 4", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 5
        //Pet on Floor check
        if (floorNumber == 4)
        {
            //Set Pet Class Number on Floor
            petClass = 3;
            // Floor 5 block. The write comes before the scan, and since the scan skips floor 5,
            // the new entry is never cleared by it.
            PlayerPrefs.SetInt("Pet Class Floor 5", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 5", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 6
        //Pet on Floor check
        if (floorNumber == 5)
        {
            //Set Pet Class Number on Floor
            petClass = 3;
            // Floor 6 block, index 5, with the pet spawned at FloorPosition[5].
            PlayerPrefs.SetInt("Pet Class Floor 6", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 6", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 7
        //Pet on Floor check
        if (floorNumber == 6)
        {
            //Set Pet Class Number on Floor
            petClass = 3;
            // Floor 7 block; an Epic pet moved here from floor 1 leaves floor 1 with class 0, so
            // setup and battle will show floor 1 empty after the next load.
            PlayerPrefs.SetInt("Pet Class Floor 7", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 7", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 8
        //Pet on Floor check
        if (floorNumber == 7)
        {
            //Set Pet Class Number on Floor
            petClass = 3;
            // Floor 8 block; checks every other floor, including floor 9, for class 3 with this
            // number.
            PlayerPrefs.SetInt("Pet Class Floor 8", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 8", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 9
        //Pet on Floor check
        if (floorNumber == 8)
        {
            //Set Pet Class Number on Floor
            petClass = 3;
            // Floor 9 block, index 8; floors 1 to 8 are checked.
            PlayerPrefs.SetInt("Pet Class Floor 9", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 9", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

        }

        // Starts the Epic coroutine with the zero-based index.
        StartCoroutine(SelectPetEpicToFloorDelay(petNumb));
    }

    /// <summary>
    /// Epic version of the placement coroutine: find and destroy the old copy, wait 0.2 seconds,
    /// spawn, show the range marker, store the floor, close the panel.
    /// </summary>
    IEnumerator SelectPetEpicToFloorDelay(int petNumb)
    {

        // GameObject.Find skips inactive objects, so an inactive copy of this pet is not destroyed
        // here.
        GameObject petInFloor = GameObject.Find(PetEpic[petNumb].name + "(Clone)");
        if (petInFloor != null)
        {
            Destroy(petInFloor.gameObject);
        }

        // The old copy is destroyed at the end of this frame, before the new one is created after
        // the wait.
        yield return new WaitForSeconds(0.2f);

        GameObject tempPet = Instantiate(PetEpic[petNumb], FloorPositionPet.position, Quaternion.identity);
        tempPet.transform.Find("RangeOfAttack").gameObject.SetActive(true);

        // The PetParameter component must exist on the prefab root, since GetComponent is called
        // on the new copy directly.
        tempPet.GetComponent<PetParameter>().floorNumb = floorNumber;
        PlayerPrefs.SetInt(tempPet.GetComponent<PetParameter>().keyFloorNumbPet, floorNumber);

        PanelSelectPet.SetActive(false);
    }

    /// <summary>
    /// Places a Legend pet with class 4 and the PetLegend array, using the same save, duplicate
    /// scan and coroutine as the other tiers.
    /// </summary>
    public void SelectLegendPetToFloor(int petNumb)
    {
        buttonSound.Play();
        TreeGem.GetComponent<Collider2D>().enabled = true;

        // Legend pet 1 becomes index 0 of PetLegend.
        petNumb--;
        // Zero-based floor saved by OpenPanelSelectPet.
        int floorNumber = PlayerPrefs.GetInt("Floor Number");

        int condition;

        //Floor 1
        //Pet on Floor check
        if (floorNumber == 0)
        {
            //Set Pet Class Number on Floor
            petClass = 4;
            // Floor 1 is saved as class 4 with the zero-based number; the scan then removes this
            // pet from any other floor.
            PlayerPrefs.SetInt("Pet Class Floor 1", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 1", petNumb);

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            // Example: Legend pet 3 (index 2) placed on floor 1 while floor 2 holds class 4,
            // number 2 sets floor 2's class to 0; class 4, number 1 there is kept.
            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }
        }


        //Floor 2
        //Pet on Floor check
        if (floorNumber == 1)
        {
            //Set Pet Class Number on Floor
            petClass = 4;
            // Floor 2 block. Both keys are written before any check runs, so the other floors are
            // compared against the new values.
            PlayerPrefs.SetInt("Pet Class Floor 2", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 2", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }
        }


        //Floor 3
        //Pet on Floor check
        if (floorNumber == 2)
        {
            //Set Pet Class Number on Floor
            petClass = 4;
            // Floor 3 block; the eight other floors are checked one by one with no early exit, so
            // stale duplicates on several floors are all cleared.
            PlayerPrefs.SetInt("Pet Class Floor 3", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 3", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 4
        //Pet on Floor check
        if (floorNumber == 3)
        {
            //Set Pet Class Number on Floor
            petClass = 4;
            // Floor 4 block. The saved class decides the tier array at spawn time, so class 4 here
            // makes SpawnPetBattleInFloor pick PetLegend.
            PlayerPrefs.SetInt("Pet Class Floor 4", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 4", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 5
        //Pet on Floor check
        if (floorNumber == 4)
        {
            //Set Pet Class Number on Floor
            petClass = 4;
            // Floor 5 block, index 4. Example: Legend pet 1 placed here writes class 4 and number
            // 0 for floor 5.
            PlayerPrefs.SetInt("Pet Class Floor 5", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 5", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 6
        //Pet on Floor check
        if (floorNumber == 5)
        {
            //Set Pet Class Number on Floor
            petClass = 4;
            // Floor 6 block; only class 4 entries with the same number are cleared on floors 1 to
            // 5 and 7 to 9.
            PlayerPrefs.SetInt("Pet Class Floor 6", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 6", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 7
        //Pet on Floor check
        if (floorNumber == 6)
        {
            //Set Pet Class Number on Floor
            petClass = 4;
            // Floor 7 block. Choosing a pet for an occupied floor replaces that floor's saved pet;
            // the old pet is not moved to another floor.
            PlayerPrefs.SetInt("Pet Class Floor 7", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 7", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 8
        //Pet on Floor check
        if (floorNumber == 7)
        {
            //Set Pet Class Number on Floor
            petClass = 4;
            // Floor 8 block, checking floors 1 to 7 and 9.
            PlayerPrefs.SetInt("Pet Class Floor 8", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 8", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 9
        //Pet on Floor check
        if (floorNumber == 8)
        {
            //Set Pet Class Number on Floor
            petClass = 4;
            // Floor 9 block, index 8; floors 1 to 8 are checked.
            PlayerPrefs.SetInt("Pet Class Floor 9", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 9", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

        }

        // Starts the Legend coroutine with the zero-based index.
        StartCoroutine(SelectPetLegendToFloorDelay(petNumb));
    }

    /// <summary>
    /// Legend version of the placement coroutine, with the same steps and the same 0.2 second wait
    /// as the Rare and Epic ones.
    /// </summary>
    IEnumerator SelectPetLegendToFloorDelay(int petNumb)
    {

        // Searches by prefab name plus (Clone), which matches the default names of copies made by
        // Instantiate.
        GameObject petInFloor = GameObject.Find(PetLegend[petNumb].name + "(Clone)");
        if (petInFloor != null)
        {
            Destroy(petInFloor.gameObject);
        }

        // Scaled-time wait, so it stretches or shrinks with Time.timeScale.
        yield return new WaitForSeconds(0.2f);

        GameObject tempPet = Instantiate(PetLegend[petNumb], FloorPositionPet.position, Quaternion.identity);
        tempPet.transform.Find("RangeOfAttack").gameObject.SetActive(true);

        // Stores the one-based floor number, for example 9 for the last floor, in the pet and
        // under its own key.
        tempPet.GetComponent<PetParameter>().floorNumb = floorNumber;
        PlayerPrefs.SetInt(tempPet.GetComponent<PetParameter>().keyFloorNumbPet, floorNumber);

        PanelSelectPet.SetActive(false);
    }

    /// <summary>
    /// Places an Exclusive pet with class 5 and the PetExclusive array, the last tier handled by
    /// the same save, scan and swap steps.
    /// </summary>
    public void SelectExclusivePetToFloor(int petNumb)
    {
        buttonSound.Play();
        TreeGem.GetComponent<Collider2D>().enabled = true;

        // Exclusive pet 1 becomes index 0 of PetExclusive.
        petNumb--;
        // Zero-based floor saved by OpenPanelSelectPet; floor 5 reads as 4.
        int floorNumber = PlayerPrefs.GetInt("Floor Number");

        int condition;

        //Floor 1
        //Pet on Floor check
        if (floorNumber == 0)
        {
            //Set Pet Class Number on Floor
            petClass = 5;
            // Floor 1 is saved as class 5; the checks below clear any other floor holding class 5
            // with the same number.
            PlayerPrefs.SetInt("Pet Class Floor 1", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 1", petNumb);

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            // Example: Exclusive pet 1 (index 0) placed on floor 1 while floor 2 holds class 5,
            // number 0 sets floor 2's class to 0.
            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }
        }


        //Floor 2
        //Pet on Floor check
        if (floorNumber == 1)
        {
            //Set Pet Class Number on Floor
            petClass = 5;
            // Floor 2 block. Class 5 is the highest code SpawnPetBattleInFloor knows, so a value
            // above 5 would never be spawned.
            PlayerPrefs.SetInt("Pet Class Floor 2", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 2", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }
        }


        //Floor 3
        //Pet on Floor check
        if (floorNumber == 2)
        {
            //Set Pet Class Number on Floor
            petClass = 5;
            // Floor 3 block; the scan covers floors 1, 2 and 4 to 9.
            PlayerPrefs.SetInt("Pet Class Floor 3", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 3", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 4
        //Pet on Floor check
        if (floorNumber == 3)
        {
            //Set Pet Class Number on Floor
            petClass = 5;
            // Floor 4 block. Other tiers saved under the same number on other floors are kept,
            // since the class test fails for them.
            PlayerPrefs.SetInt("Pet Class Floor 4", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 4", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 5
        //Pet on Floor check
        if (floorNumber == 4)
        {
            //Set Pet Class Number on Floor
            petClass = 5;
            // Floor 5 block, index 4; the pet's scene copy is placed by the coroutine at
            // FloorPosition[4].
            PlayerPrefs.SetInt("Pet Class Floor 5", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 5", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 6
        //Pet on Floor check
        if (floorNumber == 5)
        {
            //Set Pet Class Number on Floor
            petClass = 5;
            // Floor 6 block. After this block the saved layout holds this Exclusive pet only on
            // floor 6.
            PlayerPrefs.SetInt("Pet Class Floor 6", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 6", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 7
        //Pet on Floor check
        if (floorNumber == 6)
        {
            //Set Pet Class Number on Floor
            petClass = 5;
            // Floor 7 block, checking floors 1 to 6, 8 and 9.
            PlayerPrefs.SetInt("Pet Class Floor 7", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 7", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 8
        //Pet on Floor check
        if (floorNumber == 7)
        {
            //Set Pet Class Number on Floor
            petClass = 5;
            // Floor 8 block; the cleared floor's number key stays, but a class of 0 keeps it from
            // spawning.
            PlayerPrefs.SetInt("Pet Class Floor 8", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 8", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 9
            condition = PlayerPrefs.GetInt("Pet Class Floor 9");
            int pet9 = PlayerPrefs.GetInt("Pet Number Floor 9");

            if (condition == petClass && pet9 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 9", 0);
            }

        }


        //Floor 9
        //Pet on Floor check
        if (floorNumber == 8)
        {
            //Set Pet Class Number on Floor
            petClass = 5;
            // Floor 9 block, index 8; floors 1 to 8 are checked.
            PlayerPrefs.SetInt("Pet Class Floor 9", petClass);
            PlayerPrefs.SetInt("Pet Number Floor 9", petNumb);

            //Floor 1
            condition = PlayerPrefs.GetInt("Pet Class Floor 1");
            int pet1 = PlayerPrefs.GetInt("Pet Number Floor 1");

            if (condition == petClass && pet1 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 1", 0);
            }

            //Floor 2
            condition = PlayerPrefs.GetInt("Pet Class Floor 2");
            int pet2 = PlayerPrefs.GetInt("Pet Number Floor 2");

            if (condition == petClass && pet2 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 2", 0);
            }

            //Floor 3
            condition = PlayerPrefs.GetInt("Pet Class Floor 3");
            int pet3 = PlayerPrefs.GetInt("Pet Number Floor 3");

            if (condition == petClass && pet3 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 3", 0);
            }

            //Floor 4
            condition = PlayerPrefs.GetInt("Pet Class Floor 4");
            int pet4 = PlayerPrefs.GetInt("Pet Number Floor 4");

            if (condition == petClass && pet4 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 4", 0);
            }

            //Floor 5
            condition = PlayerPrefs.GetInt("Pet Class Floor 5");
            int pet5 = PlayerPrefs.GetInt("Pet Number Floor 5");

            if (condition == petClass && pet5 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 5", 0);
            }

            //Floor 6
            condition = PlayerPrefs.GetInt("Pet Class Floor 6");
            int pet6 = PlayerPrefs.GetInt("Pet Number Floor 6");

            if (condition == petClass && pet6 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 6", 0);
            }

            //Floor 7
            condition = PlayerPrefs.GetInt("Pet Class Floor 7");
            int pet7 = PlayerPrefs.GetInt("Pet Number Floor 7");

            if (condition == petClass && pet7 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 7", 0);
            }

            //Floor 8
            condition = PlayerPrefs.GetInt("Pet Class Floor 8");
            int pet8 = PlayerPrefs.GetInt("Pet Number Floor 8");

            if (condition == petClass && pet8 == petNumb)
            {
                PlayerPrefs.SetInt("Pet Class Floor 8", 0);
            }

        }

        // Starts the Exclusive coroutine with the zero-based index.
        StartCoroutine(SelectPetExclusiveToFloorDelay(petNumb));
    }

    /// <summary>
    /// Exclusive version of the placement coroutine, with the same steps as the Rare, Epic and
    /// Legend ones.
    /// </summary>
    IEnumerator SelectPetExclusiveToFloorDelay(int petNumb)
    {

        // A live Exclusive copy with this name, wherever it stands, is destroyed so the pet
        // appears on one floor only.
        GameObject petInFloor = GameObject.Find(PetExclusive[petNumb].name + "(Clone)");
        if (petInFloor != null)
        {
            Destroy(petInFloor.gameObject);
        }

        // Short wait so the old copy is gone before the new one spawns.
        yield return new WaitForSeconds(0.2f);

        GameObject tempPet = Instantiate(PetExclusive[petNumb], FloorPositionPet.position, Quaternion.identity);
        tempPet.transform.Find("RangeOfAttack").gameObject.SetActive(true);

        // The stored floor is the one-based number set by OpenPanelSelectPet.
        tempPet.GetComponent<PetParameter>().floorNumb = floorNumber;
        PlayerPrefs.SetInt(tempPet.GetComponent<PetParameter>().keyFloorNumbPet, floorNumber);

        PanelSelectPet.SetActive(false);
    }

    /// <summary>
    /// Shows each floor's canvas when no pet stands on it and hides it when one does, by comparing
    /// every Floor object's position with every Pet's position.
    /// </summary>
    void PetOnFloor()
    {
        Pet = GameObject.FindGameObjectsWithTag("Pet");
        Floor = GameObject.FindGameObjectsWithTag("Floor");

        for (int i = 0; i < Floor.Length; i++)
        {
            for (int j = 0; j < Pet.Length; j++)
            {
                // Unity's Vector3 equality accepts tiny float differences, so a pet must sit at
                // the floor object's own position, within that margin, to count as on it.
                if (Floor[i].transform.position == Pet[j].transform.position)
                {
                    Floor[i].transform.Find("Canvas").gameObject.SetActive(false);
                    // Setting j to the length ends the inner loop after the first matching pet, so
                    // no later pet can switch the canvas back on. Before a match, each
                    // non-matching pet switches it on. With no pets, the inner loop never runs and
                    // every canvas keeps its current state.
                    j = Pet.Length;
                }
                else
                {
                    Floor[i].transform.Find("Canvas").gameObject.SetActive(true);
                }

            }
        }

    }

    /// <summary>
    /// Rebuilds the saved layout. For each floor 1 to 9 it reads the class and number and creates
    /// that tier's prefab at FloorPosition[floor minus 1]. A class of 0, or any value outside 1 to
    /// 5, spawns nothing, which is how cleared floors stay empty.
    /// </summary>
    void SpawnPetBattleInFloor()
    {
        //Floor 1
        int petClass = PlayerPrefs.GetInt("Pet Class Floor 1");
        // These locals hide the petClass field. The saved number is used directly as the array
        // index, so it must be below the length of the tier array chosen by the class.
        int petNumb = PlayerPrefs.GetInt("Pet Number Floor 1");

        // Example: class 3 with number 0 creates PetEpic[0] at FloorPosition[0]. The five tests
        // are separate ifs, but only one can match a given class.
        if (petClass == 1)
        {
            Instantiate(PetCommon[petNumb], FloorPosition[0].position, Quaternion.identity);
        }

        if (petClass == 2)
        {
            Instantiate(PetRare[petNumb], FloorPosition[0].position, Quaternion.identity);
        }

        if (petClass == 3)
        {
            Instantiate(PetEpic[petNumb], FloorPosition[0].position, Quaternion.identity);
        }

        if (petClass == 4)
        {
            Instantiate(PetLegend[petNumb], FloorPosition[0].position, Quaternion.identity);
        }

        if (petClass == 5)
        {
            Instantiate(PetExclusive[petNumb], FloorPosition[0].position, Quaternion.identity);
        }



        //Floor 2
        int petClass2 = PlayerPrefs.GetInt("Pet Class Floor 2");
        // Floor 2 uses FloorPosition[1]; FloorPosition needs nine entries for floors 1 to 9.
        int petNumb2 = PlayerPrefs.GetInt("Pet Number Floor 2");

        if (petClass2 == 1)
        {
            Instantiate(PetCommon[petNumb2], FloorPosition[1].position, Quaternion.identity);
        }

        if (petClass2 == 2)
        {
            Instantiate(PetRare[petNumb2], FloorPosition[1].position, Quaternion.identity);
        }

        if (petClass2 == 3)
        {
            Instantiate(PetEpic[petNumb2], FloorPosition[1].position, Quaternion.identity);
        }

        if (petClass2 == 4)
        {
            Instantiate(PetLegend[petNumb2], FloorPosition[1].position, Quaternion.identity);
        }

        if (petClass2 == 5)
        {
            Instantiate(PetExclusive[petNumb2], FloorPosition[1].position, Quaternion.identity);
        }


        //Floor 3
        int petClass3 = PlayerPrefs.GetInt("Pet Class Floor 3");
        // Floor 3, FloorPosition[2]; a floor never written reads class 0 and spawns nothing.
        int petNumb3 = PlayerPrefs.GetInt("Pet Number Floor 3");

        if (petClass3 == 1)
        {
            Instantiate(PetCommon[petNumb3], FloorPosition[2].position, Quaternion.identity);
        }

        if (petClass3 == 2)
        {
            Instantiate(PetRare[petNumb3], FloorPosition[2].position, Quaternion.identity);
        }

        if (petClass3 == 3)
        {
            Instantiate(PetEpic[petNumb3], FloorPosition[2].position, Quaternion.identity);
        }

        if (petClass3 == 4)
        {
            Instantiate(PetLegend[petNumb3], FloorPosition[2].position, Quaternion.identity);
        }

        if (petClass3 == 5)
        {
            Instantiate(PetExclusive[petNumb3], FloorPosition[2].position, Quaternion.identity);
        }


        //Floor 4
        int petClass4 = PlayerPrefs.GetInt("Pet Class Floor 4");
        // Floor 4, FloorPosition[3].
        int petNumb4 = PlayerPrefs.GetInt("Pet Number Floor 4");

        if (petClass4 == 1)
        {
            Instantiate(PetCommon[petNumb4], FloorPosition[3].position, Quaternion.identity);
        }

        if (petClass4 == 2)
        {
            Instantiate(PetRare[petNumb4], FloorPosition[3].position, Quaternion.identity);
        }

        if (petClass4 == 3)
        {
            Instantiate(PetEpic[petNumb4], FloorPosition[3].position, Quaternion.identity);
        }

        if (petClass4 == 4)
        {
            Instantiate(PetLegend[petNumb4], FloorPosition[3].position, Quaternion.identity);
        }

        if (petClass4 == 5)
        {
            Instantiate(PetExclusive[petNumb4], FloorPosition[3].position, Quaternion.identity);
        }


        //Floor 5
        int petClass5 = PlayerPrefs.GetInt("Pet Class Floor 5");
        // Floor 5, FloorPosition[4].
        int petNumb5 = PlayerPrefs.GetInt("Pet Number Floor 5");

        if (petClass5 == 1)
        {
            Instantiate(PetCommon[petNumb5], FloorPosition[4].position, Quaternion.identity);
        }

        if (petClass5 == 2)
        {
            Instantiate(PetRare[petNumb5], FloorPosition[4].position, Quaternion.identity);
        }

        if (petClass5 == 3)
        {
            Instantiate(PetEpic[petNumb5], FloorPosition[4].position, Quaternion.identity);
        }

        if (petClass5 == 4)
        {
            Instantiate(PetLegend[petNumb5], FloorPosition[4].position, Quaternion.identity);
        }

        if (petClass5 == 5)
        {
            Instantiate(PetExclusive[petNumb5], FloorPosition[4].position, Quaternion.identity);
        }


        //Floor 6
        int petClass6 = PlayerPrefs.GetInt("Pet Class Floor 6");
        // Floor 6, FloorPosition[5].
        int petNumb6 = PlayerPrefs.GetInt("Pet Number Floor 6");

        if (petClass6 == 1)
        {
            Instantiate(PetCommon[petNumb6], FloorPosition[5].position, Quaternion.identity);
        }

        if (petClass6 == 2)
        {
            Instantiate(PetRare[petNumb6], FloorPosition[5].position, Quaternion.identity);
        }

        if (petClass6 == 3)
        {
            Instantiate(PetEpic[petNumb6], FloorPosition[5].position, Quaternion.identity);
        }

        if (petClass6 == 4)
        {
            Instantiate(PetLegend[petNumb6], FloorPosition[5].position, Quaternion.identity);
        }

        if (petClass6 == 5)
        {
            Instantiate(PetExclusive[petNumb6], FloorPosition[5].position, Quaternion.identity);
        }


        //Floor 7
        int petClass7 = PlayerPrefs.GetInt("Pet Class Floor 7");
        // Floor 7, FloorPosition[6].
        int petNumb7 = PlayerPrefs.GetInt("Pet Number Floor 7");

        if (petClass7 == 1)
        {
            Instantiate(PetCommon[petNumb7], FloorPosition[6].position, Quaternion.identity);
        }

        if (petClass7 == 2)
        {
            Instantiate(PetRare[petNumb7], FloorPosition[6].position, Quaternion.identity);
        }

        if (petClass7 == 3)
        {
            Instantiate(PetEpic[petNumb7], FloorPosition[6].position, Quaternion.identity);
        }

        if (petClass7 == 4)
        {
            Instantiate(PetLegend[petNumb7], FloorPosition[6].position, Quaternion.identity);
        }

        if (petClass7 == 5)
        {
            Instantiate(PetExclusive[petNumb7], FloorPosition[6].position, Quaternion.identity);
        }


        //Floor 8
        int petClass8 = PlayerPrefs.GetInt("Pet Class Floor 8");
        // Floor 8, FloorPosition[7].
        int petNumb8 = PlayerPrefs.GetInt("Pet Number Floor 8");

        if (petClass8 == 1)
        {
            Instantiate(PetCommon[petNumb8], FloorPosition[7].position, Quaternion.identity);
        }

        if (petClass8 == 2)
        {
            Instantiate(PetRare[petNumb8], FloorPosition[7].position, Quaternion.identity);
        }

        if (petClass8 == 3)
        {
            Instantiate(PetEpic[petNumb8], FloorPosition[7].position, Quaternion.identity);
        }

        if (petClass8 == 4)
        {
            Instantiate(PetLegend[petNumb8], FloorPosition[7].position, Quaternion.identity);
        }

        if (petClass8 == 5)
        {
            Instantiate(PetExclusive[petNumb8], FloorPosition[7].position, Quaternion.identity);
        }


        //Floor 9
        int petClass9 = PlayerPrefs.GetInt("Pet Class Floor 9");
        // Floor 9, FloorPosition[8], the last entry this method reads.
        int petNumb9 = PlayerPrefs.GetInt("Pet Number Floor 9");

        if (petClass9 == 1)
        {
            Instantiate(PetCommon[petNumb9], FloorPosition[8].position, Quaternion.identity);
        }

        if (petClass9 == 2)
        {
            Instantiate(PetRare[petNumb9], FloorPosition[8].position, Quaternion.identity);
        }

        if (petClass9 == 3)
        {
            Instantiate(PetEpic[petNumb9], FloorPosition[8].position, Quaternion.identity);
        }

        if (petClass9 == 4)
        {
            Instantiate(PetLegend[petNumb9], FloorPosition[8].position, Quaternion.identity);
        }

        // The copies made here keep their default clone names, which lets the Select coroutines
        // find and replace them later.
        if (petClass9 == 5)
        {
            Instantiate(PetExclusive[petNumb9], FloorPosition[8].position, Quaternion.identity);
        }
    }

    /// <summary>
    /// Switches to battle mode and loads the world's gameplay scene. Because Battle Start is now 1,
    /// Awake and Start in the loaded scene take the battle branch.
    /// </summary>
    public void ButtonBattleStart(string nextScene)
    {
        buttonSound.Play();

        int tutorial = PlayerPrefs.GetInt("Tutorial");
        // Tutorial step 5, reached by placing a Common pet, moves on to 6 here.
        if (tutorial == 5)
        {
            PlayerPrefs.SetInt("Tutorial", 6);
        }

        PlayerPrefs.SetInt("Battle Start", 1);

        // Read again from PlayerPrefs instead of trusting the value Start stored in the field.
        worldNumb = PlayerPrefs.GetInt("World");

        if (worldNumb == 1)
        {
            sceneGameplay = "Gameplay1";
        }
        else if (worldNumb == 2)
        {
            sceneGameplay = "Gameplay2";
        }
        else if (worldNumb == 3)
        {
            sceneGameplay = "Gameplay3";
        }


        // If World is not 1 to 3, sceneGameplay keeps whatever value it held, the Inspector
        // setting unless WinDelay changed it.
        SceneManager.LoadScene(sceneGameplay);
    }

    /// <summary>
    /// Detects the end of a battle. In battle mode, once no active Enemy-tagged object is left and
    /// neither battleWin nor win is set, it records the win, saves Battle Win 1 and Battle 0, locks
    /// the menu, settings, achievement and skill buttons and the TreeGem collider, and hands over
    /// to WinDelay.
    /// </summary>
    void WinCondition()
    {
        if (battleStart == 1)
        {
            GameObject[] EnemyOnScene;
            // FindGameObjectsWithTag only sees active objects, so a disabled enemy counts as gone.
            EnemyOnScene = GameObject.FindGameObjectsWithTag("Enemy");

            // battleWin stops a second trigger until the next battle-mode Start clears it; win
            // stops one within this scene load while WinDelay is waiting.
            if (EnemyOnScene.Length <= 0 && battleWin == 0)
            {
                if (win == false) // just allow to call it up one time
                {
                    win = true;

                    battleWin = 1;
                    PlayerPrefs.SetInt("Battle Win", battleWin);
                    // With Battle 0, a later ClosePanelSelectPet leaves the TreeGem collider off.
                    PlayerPrefs.SetInt("Battle", 0);

                    // Disabling the Button components rather than the objects keeps the buttons
                    // visible but unclickable while the win plays out.
                    ButtonSettingOpen.GetComponent<Button>().enabled = false;
                    ButtonMenu.GetComponent<Button>().enabled = false;
                    TreeGem.GetComponent<Collider2D>().enabled = false;
                    ButtonAchievement.GetComponent<Button>().enabled = false;

                    ButtonSkill[0].GetComponent<Button>().enabled = false;
                    ButtonSkill[1].GetComponent<Button>().enabled = false;
                    ButtonSkill[2].GetComponent<Button>().enabled = false;

                    StartCoroutine(WinDelay());

                }

            }

        }
    }

    /// <summary>
    /// Plays out a win in scaled time. After 1 second it may pay the first-time bonus; after 2 more
    /// it saves the new progress; after a final 2 it reloads the world scene, or loads WinWorld1
    /// and unlocks the next world once stage 60 or more is won. Since WaitForSeconds uses scaled
    /// time, a time scale of 0 holds it at whichever wait it has reached.
    /// </summary>
    IEnumerator WinDelay()
    {
        yield return new WaitForSeconds(1f);

        //Popup Bonus Skill Star
        if (wave == firstTimeComplete)
        {
            // The bonus is paid only when the won wave equals firstTimeComplete, which then moves
            // up by one. With both in step from wave 1, winning wave 5 at firstTimeComplete 5 adds
            // 1 Crystal, stored as a float, and moves it to 6, so each wave pays once.
            PanelFirstTimeCompleteBonus.SetActive(true);

            float startCrystal = PlayerPrefs.GetFloat("Crystal");
            startCrystal++;
            PlayerPrefs.SetFloat("Crystal", startCrystal);

            firstTimeComplete++;
            PlayerPrefs.SetInt("FirstTimeComplete", firstTimeComplete);

        }
        

        yield return new WaitForSeconds(2f);

        // Checked again after the waits and cleared right away, so the progress update below runs
        // once per win.
        if (win)
        {
            win = false;

            worldNumb = PlayerPrefs.GetInt("World");
            // Winning stage 10 of world 1 ends the tutorial enemy sets, so from then on waves 1 to
            // 10 spawn from EnemyStage.
            if (stage == 10 && worldNumb == 1 && tutorEnd == 0)
            {
                tutorEnd = 1;
                PlayerPrefs.SetInt("Tutor End", tutorEnd);
            }
            

            // Below stage 60 play continues in the same world; at 60 and above the world ends.
            // Both branches make the same updates: wave, stage and WaveDropItem each rise by one,
            // and so do the Complete50Wave and Complete100Wave float counters.
            if (stage < 60)
            {

                wave++;
                PlayerPrefs.SetInt("Wave", wave);

                stage++;
                PlayerPrefs.SetInt("Stage", stage);

                // The next Start reads this back and resets it to 1 if the new wave ends in 1.
                // Example: winning wave 10 makes it 11 here, and wave 11 then resets it.
                waveDropItem++;
                PlayerPrefs.SetInt("WaveDropItem", waveDropItem);

                // Both counters are stored as floats and rise by one per win, whatever the world.
                float complete50Wave = PlayerPrefs.GetFloat("Complete50Wave");
                complete50Wave++;
                PlayerPrefs.SetFloat("Complete50Wave", complete50Wave);

                float complete100Wave = PlayerPrefs.GetFloat("Complete100Wave");
                complete100Wave++;
                PlayerPrefs.SetFloat("Complete100Wave", complete100Wave);

                // World 1 to 3 picks the scene to reload; any other value leaves reLoadScene as it
                // was.
                if (worldNumb == 1)
                {
                    reLoadScene = "Gameplay1";
                }
                else if (worldNumb == 2)
                {
                    reLoadScene = "Gameplay2";
                }
                else if (worldNumb == 3)
                {
                    reLoadScene = "Gameplay3";
                }

                // The reloaded scene's Start then reads the updated Wave and Stage and builds the
                // next battle.
                yield return new WaitForSeconds(2f);

                SceneManager.LoadScene(reLoadScene);
            }
            else if (stage >= 60)
            {

                // Same counter updates as the branch above, applied before the world-end scene
                // loads.
                wave++;
                PlayerPrefs.SetInt("Wave", wave);

                stage++;
                PlayerPrefs.SetInt("Stage", stage);

                waveDropItem++;
                PlayerPrefs.SetInt("WaveDropItem", waveDropItem);

                float complete50Wave = PlayerPrefs.GetFloat("Complete50Wave");
                complete50Wave++;
                PlayerPrefs.SetFloat("Complete50Wave", complete50Wave);

                float complete100Wave = PlayerPrefs.GetFloat("Complete100Wave");
                complete100Wave++;
                PlayerPrefs.SetFloat("Complete100Wave", complete100Wave);

                // Every world's end loads this same scene, whichever world was just finished.
                sceneGameplay = "WinWorld1";

                // World 1 unlocks world 2 and world 2 unlocks world 3; world 3 sets no unlock key.
                if (worldNumb == 1)
                {
                    PlayerPrefs.SetInt("OpenWorld2", 1);
                }
                else if (worldNumb == 2)
                {
                    PlayerPrefs.SetInt("OpenWorld3", 1);
                }

                PlayerPrefs.SetInt("Scene", 1);

                yield return new WaitForSeconds(2f);

                SceneManager.LoadScene(sceneGameplay);
            }
        }
    }

    /// <summary>
    /// Starts the click sound and quits; Application.Quit is ignored in the Unity editor.
    /// </summary>
    public void ButtonExit()
    {
        buttonSound.Play();

        Application.Quit();
    }

    /// <summary>
    /// Closes the exit panel that Escape opened and restarts time at the saved DoubleSpeed value,
    /// used directly as Time.timeScale: 1 is normal speed and 2 double speed. A missing key reads
    /// as 0, which keeps the time scale at 0.
    /// </summary>
    public void ButtonCencel()
    {
        buttonSound.Play();

        int speedMode = PlayerPrefs.GetInt("DoubleSpeed");
        Time.timeScale = speedMode;
        PanelMenuExit.SetActive(false);
    }

    /// <summary>
    /// Shows the exit panel at once and freezes time 0.7 seconds later. The wait itself runs in
    /// scaled time, so if time is already 0 the freeze step is never reached, though time is then
    /// frozen anyway.
    /// </summary>
    IEnumerator PopUpMenuExitDelay()
    {
        PanelMenuExit.SetActive(true);

        yield return new WaitForSeconds(0.7f);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Merchant sequence: locks the TreeGem collider and the menu, settings and achievement
    /// buttons, shows the alert, then the merchant after 1 second and its panel 3.5 seconds later,
    /// 4.5 seconds after the alert in all.
    /// </summary>
    IEnumerator MerchantDropItemDelay()
    {
        TreeGem.GetComponent<Collider2D>().enabled = false;
        ButtonMenu.GetComponent<Button>().enabled = false;
        ButtonSettingOpen.GetComponent<Button>().enabled = false;
        ButtonAchievement.GetComponent<Button>().enabled = false;

        MerchantAlert.SetActive(true);

        yield return new WaitForSeconds(1f);

        Merchant.SetActive(true);

        yield return new WaitForSeconds(3.5f);

        PanelMerchant.SetActive(true);


    }

    /// <summary>
    /// Same sequence as the merchant's with the mermaid objects and a shorter 1.5 second wait
    /// before the panel, 2.5 seconds after the alert in all.
    /// </summary>
    IEnumerator MermaidDropItemDelay()
    {
        TreeGem.GetComponent<Collider2D>().enabled = false;
        ButtonMenu.GetComponent<Button>().enabled = false;
        ButtonSettingOpen.GetComponent<Button>().enabled = false;
        ButtonAchievement.GetComponent<Button>().enabled = false;

        MermaidAlert.SetActive(true);

        yield return new WaitForSeconds(1f);

        Mermaid.SetActive(true);

        yield return new WaitForSeconds(1.5f);

        PanelMermaid.SetActive(true);


    }
}
