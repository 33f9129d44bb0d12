/*
 * Upgrade panel for the freeze skill. Start loads the level and price, or seeds them at 1 and 100,
 * and Update refreshes the labels. Update shows the price button only while "FreezeSkillOpen" is 1
 * and the level is below 9. The button handler spends coins to lengthen the freeze time. Level,
 * price and duration are all stored as floats.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeSkillFreeze : MonoBehaviour
{
    AudioSource buttonSound;
    public Text lvText;
    public float lvFreeze;
    public Text SkillText;

    public Text timerText;
    public float timeFreeze;
    public float timeFreezeUpgrade;

    public Text priceText;
    float price;
    float priceUpgrade;

    public GameObject ButtonPrice;
    int freezeOpen;
    int wave;

    float coin;
    // Start is called before the first frame update
    void Start()
    {
        buttonSound = GetComponent<AudioSource>();

        // GetFloat returns 0 for a missing key, so the duration reads 0 unless it has been saved.
        timeFreeze = PlayerPrefs.GetFloat("FreezeSkillTimer");

        if (PlayerPrefs.HasKey("LevelSkillFreeze"))
        {
            lvFreeze = PlayerPrefs.GetFloat("LevelSkillFreeze");
        }
        else
        {
            lvFreeze = 1;
            PlayerPrefs.SetFloat("LevelSkillFreeze", lvFreeze);
        }

        if (PlayerPrefs.HasKey("PriceSkillFreeze"))
        {
           price = PlayerPrefs.GetFloat("PriceSkillFreeze");
        }
        else
        {
            price = 100;
            PlayerPrefs.SetFloat("PriceSkillFreeze", price);
        }
        wave = PlayerPrefs.GetInt("Wave");
    }

    // Update is called once per frame
    void Update()
    {
        freezeOpen = PlayerPrefs.GetInt("FreezeSkillOpen");
        if (freezeOpen == 1)
        {
            if (lvFreeze < 9)
            {
                ButtonPrice.SetActive(true);
                SkillText.text = " ";
            }
            else
            {
                ButtonPrice.SetActive(false);
                SkillText.text = "Max";
            }
        }
        else if (freezeOpen == 0)
        {
            ButtonPrice.SetActive(false);
            SkillText.text = "Unlock Wave 11";
        }

        // The upgrade handler compares the price against this coin value from the last frame.
        coin = PlayerPrefs.GetFloat("Coin");
        lvText.text = "Lv." + lvFreeze;
        timerText.text = "Time Freeze: " + timeFreeze + "s";
        priceText.text = "" + price;

        
    }

    /// <summary>
    /// Reloads the three stored values first, then writes all three back whether or not the
    /// purchase happened.
    /// </summary>
    public void ButtonUpgradeSkillFreeze()
    {
        buttonSound.Play();
        timeFreeze = PlayerPrefs.GetFloat("FreezeSkillTimer");
        price = PlayerPrefs.GetFloat("PriceSkillFreeze");
        lvFreeze = PlayerPrefs.GetFloat("LevelSkillFreeze");
        if (coin >= price)
        {
            coin = (coin - price);
            PlayerPrefs.SetFloat("Coin", coin);
            timeFreeze = timeFreeze + timeFreezeUpgrade;
            // The price step depends on the level before the increment: levels 1 to 3 add 100, 4
            // to 6 add 200, and 7 and up add 500. Starting from 100, eight purchases reach level 9
            // at a price of 100 + 300 + 600 + 1000 = 2000.
            if (lvFreeze <= 3)
            {
                priceUpgrade = 100;
            }
            else if (lvFreeze > 3 && lvFreeze <= 6)
            {
                priceUpgrade = 200;
            }
            else if (lvFreeze > 6)
            {
                priceUpgrade = 500;
            }
            price = price + priceUpgrade;
            lvFreeze++;
        }
        
        PlayerPrefs.SetFloat("FreezeSkillTimer", timeFreeze);
        PlayerPrefs.SetFloat("PriceSkillFreeze", price);
        PlayerPrefs.SetFloat("LevelSkillFreeze", lvFreeze);
        // Level 9 is the cap that Update also checks.
        if (lvFreeze >= 9)
        {
            ButtonPrice.SetActive(false);
        }
    }


}
