/*
 * Shows a one-time purchase popup at game start, first a starter pack and then exclusive pet
 * offers, and freezes the battle scene while it is open. Start reads saved progress from
 * PlayerPrefs and decides which panel to show, or deactivates the whole object. Update redraws the
 * panels every frame from the current offer indices and saved ownership keys. The buy, browse and
 * exit button handlers move the popup through its stages: popUpOfferCount is 1 for the starter
 * pack stage and 2 for the exclusive offer stage. DisableAllEnemy and EnableAllEnemy switch
 * enemies, buffs and menu buttons off and back on around the popup's lifetime.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuOfferManager : MonoBehaviour 
{
    private float gem;

    /// <summary>
    /// Cached ownership flags for the two exclusive pets, refreshed from PlayerPrefs each frame in
    /// Update.
    /// </summary>
    private int exclusiveOffer1;
    private int exclusiveOffer2;

    public GameObject MenuStarterPack;
	public GameObject MenuExclusiveOffer;

	public int popUpOfferCount;
	public int firstOpen;

	public int starterPackNumb;
	public int maxStarterPackNumb;
	public bool openStarterPack;
	public Sprite[] spriteStarterPackNumb;
	public Image ImageStarterPackNumb;
	public Button ButtonBuyStarterPack;
	public GameObject ButtonBuyStarterPackLock;
	public GameObject[] PopUpStarterPackGetPet;
	public string[] keyPetNumberStarterPack;
	public string[] keyGradePoinPetStarterPack;

	public int exclusivePetNumb;
	public int maxExclusivePetNumb;
	public bool openExclusivePetOffer;
	public Sprite[] spriteExclusivePetNumb;
	public Image ImageExclusivePetNumb;
	public Button ButtonBuyExclusiveOffer;
	public GameObject ButtonBuyExclusiveOfferLock;
	public GameObject[] PopUpExclusiveOfferGetPet;
	public string[] keyPetNumberExclusiveOffer;
	public string[] keyGradePoinPetExclusiveOffer;
    
    /// <summary>
    /// Refilled by a fresh tag search in both EnableAllEnemy and DisableAllEnemy, so it only holds
    /// the enemies that existed at the last call.
    /// </summary>
    GameObject[] Enemies;

    GameObject TreeGem;
    GameObject ButtonMenu;
    GameObject ButtonSettingOpen;
	GameObject ButtonAchievement;

    void Start()
	{
		// These lookups must find their objects, because DisableAllEnemy and EnableAllEnemy read
		// components from them without null checks.
		TreeGem = GameObject.Find("TreeGem");
        ButtonMenu = GameObject.Find("ButtonMenu");
        ButtonSettingOpen = GameObject.Find("ButtonSettingOpen");
		ButtonAchievement = GameObject.Find("ButtonAchievements");
		// A missing StarterPack key is saved as 1, meaning the starter pack has not been bought
		// yet.
		if (PlayerPrefs.HasKey("StarterPack")) 
		{
			starterPackNumb = PlayerPrefs.GetInt("StarterPack");
        }
        else 
		{
			starterPackNumb = 1;
			PlayerPrefs.SetInt("StarterPack", starterPackNumb);
        }

		// The exclusive offer index is not persisted; every start begins browsing at pet 1.
		exclusivePetNumb = 1;
			
		// GetInt returns 0 for a missing key, so the offer flow runs only while FirstOpen has not
		// yet been stored as 1.
		firstOpen = PlayerPrefs.GetInt("FirstOpen");
		if (firstOpen == 0) 
		{
			firstOpen = 1;
			PlayerPrefs.SetInt("FirstOpen", firstOpen);
			
			// popUpOfferCount comes from the inspector here; any value other than 1 hides the
			// popup. Example: maxStarterPackNumb 1 and a saved StarterPack of 2 skips the starter
			// pack and opens exclusive offer 1 if maxExclusivePetNumb is at least 1.
			if (popUpOfferCount == 1) 
			{
				if (maxStarterPackNumb >= starterPackNumb) 
				{
					openStarterPack = true;
					MenuStarterPack.SetActive(true);
					DisableAllEnemy();
                }
				else if (maxStarterPackNumb < starterPackNumb && maxExclusivePetNumb >= exclusivePetNumb)
				{
					openExclusivePetOffer = true;
					MenuExclusiveOffer.SetActive(true);
					popUpOfferCount = 2;
					DisableAllEnemy();
				}
				else
				{
					gameObject.SetActive(false);
				}
            }
			else
			{
				gameObject.SetActive(false);
			}
		}
		else if (firstOpen == 1)
		{
			gameObject.SetActive(false);
		}
	}
    /// <summary>
    /// Runs every frame, so purchases made through the buy methods show up on the next frame
    /// without any explicit refresh.
    /// </summary>
    void Update()
	{
		// Only stage 1 of the starter pack has a sprite; any higher value hides the image and
		// shows the lock over a disabled buy button.
		if (starterPackNumb == 1) 
		{
			ImageStarterPackNumb.sprite = spriteStarterPackNumb[0];
        }
		else 
		{
			ImageStarterPackNumb.gameObject.SetActive(false);
			ButtonBuyStarterPack.interactable = false;
			ButtonBuyStarterPackLock.SetActive(true);
        }

		// Index 1 or 2 picks the sprite and ownership key at array slot 0 or 1; a stored value
		// above 0 means the pet is owned, so its buy button is disabled. Any other index locks the
		// offer.
		if (exclusivePetNumb == 1) 
		{
			ImageExclusivePetNumb.sprite = spriteExclusivePetNumb[0];
			exclusiveOffer1 = PlayerPrefs.GetInt(keyPetNumberExclusiveOffer[0]);
			if (exclusiveOffer1 > 0) 
			{
				ButtonBuyExclusiveOffer.interactable = false;
            }
			else 
			{
				ButtonBuyExclusiveOffer.interactable = true;
			}
		}
		else if (exclusivePetNumb == 2) 
		{
			ImageExclusivePetNumb.sprite = spriteExclusivePetNumb[1];
			exclusiveOffer2 = PlayerPrefs.GetInt(keyPetNumberExclusiveOffer[1]);
			if (exclusiveOffer2 > 0) 
			{
				ButtonBuyExclusiveOffer.interactable = false;
            }
			else 
			{
				ButtonBuyExclusiveOffer.interactable = true;
			}
        }
		else
		{
			ImageExclusivePetNumb.gameObject.SetActive(false);
			ButtonBuyExclusiveOffer.interactable = false;
			ButtonBuyExclusiveOfferLock.SetActive(true);
		}
	}

	/// <summary>
	/// Grants rewards only when starterPackNumb is 1, but always advances and saves it, so later
	/// calls grant nothing and Update locks the panel.
	/// </summary>
	public void BuyStarterpack()
	{
		if (starterPackNumb == 1) 
		{
			Instantiate(PopUpStarterPackGetPet[0]);
			PlayerPrefs.SetInt(keyPetNumberStarterPack[0], 1);
			PlayerPrefs.SetFloat(keyGradePoinPetStarterPack[0], 0);
			// Adds to the saved balance, e.g. 150 stored gems become 950.
			gem = PlayerPrefs.GetFloat("Gem");
			gem = gem + 800;
			PlayerPrefs.SetFloat("Gem", gem);
			PlayerPrefs.SetInt("AdmobBanner", 1);
		}

		starterPackNumb++;
        PlayerPrefs.SetInt("StarterPack", starterPackNumb);

		// Both branches set the stage to 2, so the next ButtonExitMenu closes the popup; the
		// exclusive panel is shown only while the current pet index is within maxExclusivePetNumb.
		if (exclusivePetNumb > maxExclusivePetNumb) 
		{
			popUpOfferCount = 2;
        }
		else 
		{
			popUpOfferCount = 2;
			MenuStarterPack.SetActive(false);
			MenuExclusiveOffer.SetActive(true);
		}
	}

	/// <summary>
	/// Writes the pet's ownership key as 1, which makes Update disable this offer's buy button on
	/// the next frame; the index is left unchanged, so the other pet must be chosen with the browse
	/// buttons.
	/// </summary>
	public void BuyExclusiveOffer()
	{
		if (exclusivePetNumb == 1) 
		{
			Instantiate(PopUpExclusiveOfferGetPet[0]);
			PlayerPrefs.SetInt(keyPetNumberExclusiveOffer[0], 1);
			PlayerPrefs.SetFloat(keyGradePoinPetExclusiveOffer[0], 0);
        }
		else if (exclusivePetNumb == 2)
		{
			Instantiate(PopUpExclusiveOfferGetPet[1]);
			PlayerPrefs.SetInt(keyPetNumberExclusiveOffer[1], 1);
			PlayerPrefs.SetFloat(keyGradePoinPetExclusiveOffer[1], 0);
		}

		PlayerPrefs.SetInt("AdmobBanner", 1);
	}

	/// <summary>
	/// Moves from any index of 1 or lower to 2 without checking maxExclusivePetNumb; the previous
	/// button below only returns from 2 to 1.
	/// </summary>
	public void ButtonNextPetOffer() 
	{
		if (exclusivePetNumb <= 1) 
		{
			exclusivePetNumb = 2;
        }
	}

	public void ButtonPreviousPetOffer() 
	{
		if (exclusivePetNumb == 2) 
		{
			exclusivePetNumb = 1;
        }
	}

	/// <summary>
	/// In stage 1 the popup either closes or moves on to the exclusive panel; in stage 2 it closes
	/// and the scene resumes. Other stage values leave everything as it is.
	/// </summary>
	public void ButtonExitMenu() 
	{
		if (popUpOfferCount == 1) 
		{
			if (exclusivePetNumb > maxExclusivePetNumb) 
			{
				gameObject.SetActive(false);
				EnableAllEnemy();
            }
			else 
			{
				popUpOfferCount = 2;
				MenuStarterPack.SetActive(false);
				MenuExclusiveOffer.SetActive(true);
			}
        }
		else if (popUpOfferCount == 2) 
		{
			gameObject.SetActive(false);
			EnableAllEnemy();
        }
	}

	/// <summary>
	/// Undoes DisableAllEnemy and also marks the battle as running and re-enables the achievements
	/// button.
	/// </summary>
	void EnableAllEnemy() 
	{
        //time button and spine
        PlayerPrefs.SetInt("Battle", 1);

        // The stored value is used directly as the time scale; a missing DoubleSpeed key reads as
        // 0 and sets Time.timeScale to 0.
        int getDoubleSpeed = PlayerPrefs.GetInt("DoubleSpeed");
        Time.timeScale = getDoubleSpeed;
        TreeGem.GetComponent<Collider2D>().enabled = true;
        ButtonMenu.GetComponent<Button>().enabled = true;
        ButtonSettingOpen.GetComponent<Button>().enabled = true;
		ButtonAchievement.GetComponent<Button>().enabled = true;
        Enemies = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < Enemies.Length; i++)
        {
            // EnemyController and Collider2D are required on every Enemy-tagged object, while the
            // pathfinding and rock breaker components are optional and null-checked.
            Enemies[i].GetComponent<EnemyController>().enabled = true;
            Enemies[i].GetComponent<Collider2D>().enabled = true;
			if (Enemies[i].GetComponent<PathFollow>() != null) 
			{
                Enemies[i].GetComponent<PathFollow>().enabled = true;
            }
			if (Enemies[i].GetComponent<PathFinderEnemyCommon>() != null) 
			{
				Enemies[i].GetComponent<PathFinderEnemyCommon>().enabled = true;
            }
			if (Enemies[i].GetComponent<PathFinderEnemyRockBreaker>() != null) 
			{
				Enemies[i].GetComponent<PathFinderEnemyRockBreaker>().enabled = true;
            }
            if (Enemies[i].GetComponent<EnemyRockBreaker>() != null)
            {
				Enemies[i].GetComponent<EnemyRockBreaker>().enabled = true;
			}
			if (Enemies[i].GetComponent<PathFinderEnemyThieve>() != null) 
			{
                Enemies[i].GetComponent<PathFinderEnemyThieve>().enabled = true;
            }
			if (Enemies[i].GetComponent<PathFinderEnemyBossBuffDefense>() != null) 
			{
                Enemies[i].GetComponent<PathFinderEnemyBossBuffDefense>().enabled = true;
            }
			// Only direct children are checked; those tagged SpineEnemy or named Canvas are
			// toggled, deeper descendants are not visited.
			for (int j = 0; j < Enemies[i].transform.childCount; j++) 
			{
				if (Enemies[i].transform.GetChild(j).tag == "SpineEnemy") 
				{
					Enemies[i].transform.GetChild(j).gameObject.SetActive(true);
				}
				if (Enemies[i].transform.GetChild(j).name == "Canvas") 
				{
					Enemies[i].transform.GetChild(j).gameObject.SetActive(true);
				}
			}
        }
        GameObject[] buffDemage = GameObject.FindGameObjectsWithTag("BuffDemage");
        for (int i = 0; i < buffDemage.Length; i++)
        {
            // BuffDemage objects need a SpriteRenderer and BuffDemage component, but their
            // Animator is optional.
            buffDemage[i].GetComponent<SpriteRenderer>().enabled = true;
            buffDemage[i].GetComponent<BuffDemage>().enabled = true;
			if (buffDemage[i].GetComponent<Animator>() != null) 
			{
				buffDemage[i].GetComponent<Animator>().enabled = true;
			}
        }

		GameObject[] FreezeSlow = GameObject.FindGameObjectsWithTag("FreezeSkill");
        for (int i = 0; i < FreezeSlow.Length; i++)
        {
            // FreezeSkill objects need a SpriteRenderer and Animator; only BuffFreeze is optional.
            FreezeSlow[i].GetComponent<SpriteRenderer>().enabled = true;
            FreezeSlow[i].GetComponent<Animator>().enabled = true;
            if (FreezeSlow[i].GetComponent<BuffFreeze>() != null)
            {
                FreezeSlow[i].GetComponent<BuffFreeze>().enabled = true;
            }
        }

        GameObject[] BuffDefense = GameObject.FindGameObjectsWithTag("BuffReduceDefense");
        for (int i = 0; i < BuffDefense.Length; i++)
        {
            // Defense and speed debuff objects must carry all three components, since none are
            // null-checked.
            BuffDefense[i].GetComponent<SpriteRenderer>().enabled = true;
            BuffDefense[i].GetComponent<Animator>().enabled = true;
            BuffDefense[i].GetComponent<BuffReduceDefense>().enabled = true;
        }
		GameObject[] buffReduceSpeed = GameObject.FindGameObjectsWithTag("BuffReduceSpeed");
		for (int i = 0; i < buffReduceSpeed.Length; i++)
		{
            buffReduceSpeed[i].GetComponent<SpriteRenderer>().enabled = true;
			buffReduceSpeed[i].GetComponent<Animator>().enabled = true;
			buffReduceSpeed[i].GetComponent<BuffReduceSpeed>().enabled = true;
        }
	}

	/// <summary>
	/// Freezes the scene by disabling components and hiding enemy children rather than changing
	/// Time.timeScale, so objects keep their state and EnableAllEnemy can restore them.
	/// </summary>
	void DisableAllEnemy () 
	{
        
        TreeGem.GetComponent<Collider2D>().enabled = false;
        ButtonMenu.GetComponent<Button>().enabled = false;
        ButtonSettingOpen.GetComponent<Button>().enabled = false;
        // Only objects tagged at this moment are affected; enemies spawned while the popup is open
        // are not disabled here.
        Enemies = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < Enemies.Length; i++)
        {
            Enemies[i].GetComponent<EnemyController>().enabled = false;
            Enemies[i].GetComponent<Collider2D>().enabled = false;
            if (Enemies[i].GetComponent<PathFollow>() != null)
            {
                Enemies[i].GetComponent<PathFollow>().enabled = false;
            }
			if (Enemies[i].GetComponent<PathFinderEnemyCommon>() != null) 
			{
				Enemies[i].GetComponent<PathFinderEnemyCommon>().enabled = false;
            }
			if (Enemies[i].GetComponent<PathFinderEnemyRockBreaker>() != null) 
			{
				Enemies[i].GetComponent<PathFinderEnemyRockBreaker>().enabled = false;
            }
            if (Enemies[i].GetComponent<EnemyRockBreaker>() != null)
            {
				Enemies[i].GetComponent<EnemyRockBreaker>().enabled = false;
			}
			if (Enemies[i].GetComponent<PathFinderEnemyThieve>() != null) 
			{
                Enemies[i].GetComponent<PathFinderEnemyThieve>().enabled = false;
            }
			if (Enemies[i].GetComponent<PathFinderEnemyBossBuffDefense>() != null) 
			{
                Enemies[i].GetComponent<PathFinderEnemyBossBuffDefense>().enabled = false;
            }
			for (int j = 0; j < Enemies[i].transform.childCount; j++)
			{
				if (Enemies[i].transform.GetChild(j).tag == "SpineEnemy") 
				{
					Enemies[i].transform.GetChild(j).gameObject.SetActive(false);
				}
				if (Enemies[i].transform.GetChild(j).name == "Canvas") 
				{
					Enemies[i].transform.GetChild(j).gameObject.SetActive(false);
				}
			}
        }

		GameObject[] buffDemage = GameObject.FindGameObjectsWithTag("BuffDemage");
		for (int i = 0; i < buffDemage.Length; i++)
		{
			buffDemage[i].GetComponent<SpriteRenderer>().enabled = false;
			buffDemage[i].GetComponent<BuffDemage>().enabled = false;
			if (buffDemage[i].GetComponent<Animator>() != null) 
			{
				buffDemage[i].GetComponent<Animator>().enabled = false;
			}
        }

        GameObject[] FreezeSlow = GameObject.FindGameObjectsWithTag("FreezeSkill");
        for (int i = 0; i < FreezeSlow.Length; i++)
        {
            FreezeSlow[i].GetComponent<SpriteRenderer>().enabled = false;
            FreezeSlow[i].GetComponent<Animator>().enabled = false;
			if (FreezeSlow[i].GetComponent<BuffFreeze>() != null) 
			{
				FreezeSlow[i].GetComponent<BuffFreeze>().enabled = false;
            }
        }

        GameObject[] BuffDefense = GameObject.FindGameObjectsWithTag("BuffReduceDefense");
        for (int i = 0; i < BuffDefense.Length; i++)
        {
            BuffDefense[i].GetComponent<SpriteRenderer>().enabled = false;
            BuffDefense[i].GetComponent<Animator>().enabled = false;
            BuffDefense[i].GetComponent<BuffReduceDefense>().enabled = false;
        }
		GameObject[] buffReduceSpeed = GameObject.FindGameObjectsWithTag("BuffReduceSpeed");
		for (int i = 0; i < buffReduceSpeed.Length; i++)
		{
			buffReduceSpeed[i].GetComponent<SpriteRenderer>().enabled = false;
			buffReduceSpeed[i].GetComponent<Animator>().enabled = false;
			buffReduceSpeed[i].GetComponent<BuffReduceSpeed>().enabled = false;
        }
	}
}
