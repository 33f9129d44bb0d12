/*
 * Upgrade panel for the lightning skill. Start loads the level and price, or seeds them at 1 and
 * 40. Update shows the price button only while "LightningSkillOpen" is 1 and the level is below
 * 50. The button handler spends coins to raise the stored attack by a step that grows with level.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeSkillLighting : MonoBehaviour
{
    AudioSource buttonSound;
    public Text lvText;
    public float lvLightning;

    public Text SkillLightningText;

    public Text attackText;
    public float attack;
    float attackUpgrade;

    public Text priceText;
    public float price;
    public float priceUpgrade;

    float coin;
    public GameObject ButtonPrice;
    int wave;
    int lightningOpen;

    // Start is called before the first frame update
    void Start()
    {
        buttonSound = GetComponent<AudioSource>();

        // GetFloat returns 0 for a missing key, so the stored attack starts at 0 unless it has
        // been saved.
        attack = PlayerPrefs.GetFloat("LightningSkillAttack");

        if (PlayerPrefs.HasKey("LevelSkillLightning"))
        {
            lvLightning = PlayerPrefs.GetFloat("LevelSkillLightning");
        }
        else
        {
            lvLightning = 1;
            PlayerPrefs.SetFloat("LevelSkillLightning", lvLightning);
        }

        if (PlayerPrefs.HasKey("PriceSkillLightning"))
        {
            price = PlayerPrefs.GetFloat("PriceSkillLightning");
        }
        else
        {
            price = 40;
            PlayerPrefs.SetFloat("PriceSkillLightning", price);
        }
        wave = PlayerPrefs.GetInt("Wave");
    }

    // Update is called once per frame
    void Update()
    {
        lightningOpen = PlayerPrefs.GetInt("LightningSkillOpen");
        if (lightningOpen == 1)
        {
            if (lvLightning < 50)
            {
                ButtonPrice.SetActive(true);
                SkillLightningText.text = " ";
            }
            else
            {
                ButtonPrice.SetActive(false);
                SkillLightningText.text = "Max";
            }
        }
        else if (lightningOpen == 0)
        {
            ButtonPrice.SetActive(false);
            SkillLightningText.text = "Unlock Wave 41";
        }

        coin = PlayerPrefs.GetFloat("Coin");
        lvText.text = "Lv." + lvLightning;
        // The label adds 70 per level on top of the stored attack, so a fresh save at level 1
        // shows 70.
        attackText.text = "Power Attack: " + (attack + lvLightning*70);
        priceText.text = "" + price;
    }

    /// <summary>
    /// Reloads stored values, buys only if the coin value cached by Update covers the price, and
    /// always writes the three values back.
    /// </summary>
    public void ButtonUpgradeSkillLightning()
    {
        buttonSound.Play();
        attack = PlayerPrefs.GetFloat("LightningSkillAttack");
        price = PlayerPrefs.GetFloat("PriceSkillLightning");
        lvLightning = PlayerPrefs.GetFloat("LevelSkillLightning");
        if (coin >= price)
        {
            coin = (coin - price);
            PlayerPrefs.SetFloat("Coin", coin);
            // The attack step depends on the level before the increment: levels 1 to 19 add 70, 20
            // to 29 add 100, 30 to 39 add 150, and 40 and up add 200.
            if (lvLightning < 20)
            {
                attackUpgrade = 70;
            }
            else if (lvLightning >= 20 && lvLightning < 30)
            {
                attackUpgrade = 100;
            }
            else if (lvLightning >= 30 && lvLightning < 40)
            {
                attackUpgrade = 150;
            }
            else if (lvLightning >= 40)
            {
                attackUpgrade = 200;
            }
            attack = attack + attackUpgrade;
            // The price grows by a fixed priceUpgrade set in the Inspector.
            price = price + priceUpgrade;
            lvLightning++;
        }
        PlayerPrefs.SetFloat("LightningSkillAttack", attack);
        PlayerPrefs.SetFloat("PriceSkillLightning", price);
        PlayerPrefs.SetFloat("LevelSkillLightning", lvLightning);
        // Level 50 is the cap that Update also checks.
        if (lvLightning >= 50)
        {
            ButtonPrice.SetActive(false);
        }
    }
}
