/*
 * Upgrade panel for a monster attack bonus stored as a percentage. Start seeds the percentage at
 * 0, the level at 1 and the price at 200. Each coin purchase adds to the percentage, raises the
 * price by the Inspector-set priceUpgrade, and increments the level.
 */
using UnityEngine;
using UnityEngine.UI;
public class UpgradeSkillMonsterAttackBoost : MonoBehaviour
{
    AudioSource buttonSound;

    public Text lvText;
    public float lvMonsterAttackBoost;

    public Text percentageText;
    public float percentage;
    public float percentageUpgrade;

    public Text priceText;
    public float price;
    public float priceUpgrade;

    float coin;
    // Start is called before the first frame update
    void Start()
    {
        buttonSound = GetComponent<AudioSource>();

        if (PlayerPrefs.HasKey("PercentageMonsterAttackBoost"))
        {
            percentage = PlayerPrefs.GetFloat("PercentageMonsterAttackBoost");
        }
        else
        {
            percentage = 0;
            PlayerPrefs.SetFloat("PercentageMonsterAttackBoost", percentage);
        }

        if (PlayerPrefs.HasKey("LevelSkillMonsterAttackBoost"))
        {
            lvMonsterAttackBoost = PlayerPrefs.GetFloat("LevelSkillMonsterAttackBoost");
        }
        else
        {
            lvMonsterAttackBoost = 1;
            PlayerPrefs.SetFloat("LevelSkillMonsterAttackBoost", lvMonsterAttackBoost);
        }

        if (PlayerPrefs.HasKey("PriceSkillMonsterAttackBoost"))
        {
            price = PlayerPrefs.GetFloat("PriceSkillMonsterAttackBoost");
        }
        else
        {
            price = 200;
            PlayerPrefs.SetFloat("PriceSkillMonsterAttackBoost", price);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The label previews the percentage after the next purchase. On a fresh save it shows 0 +
        // 10 = "+10%".
        if (lvMonsterAttackBoost <= 1)
        {
            percentageUpgrade = 10;
        }
        else if (lvMonsterAttackBoost > 1)
        {
            percentageUpgrade = 1;
        }

        coin = PlayerPrefs.GetFloat("Coin");
        lvText.text = "Lv." + lvMonsterAttackBoost;
        percentageText.text = "Increase Attack: +" + (percentage + percentageUpgrade) + "%";
        priceText.text = "" + price;
    }

    public void ButtonUpgradeMonsterAttackBoost()
    {
        buttonSound.Play();
        percentage = PlayerPrefs.GetFloat("PercentageMonsterAttackBoost");
        price = PlayerPrefs.GetFloat("PriceSkillMonsterAttackBoost");
        lvMonsterAttackBoost = PlayerPrefs.GetFloat("LevelSkillMonsterAttackBoost");
        if (coin >= price)
        {
            coin = (coin - price);
            PlayerPrefs.SetFloat("Coin", coin);
            // The first purchase, from level 1, adds 10 percent, and each later one adds 1. After
            // three purchases the bonus is 12% at level 4.
            if (lvMonsterAttackBoost <= 1)
            {
                percentageUpgrade = 10;
            }
            else if (lvMonsterAttackBoost > 1)
            {
                percentageUpgrade = 1;
            }
            percentage = percentage + percentageUpgrade;
            price = price + priceUpgrade;
            lvMonsterAttackBoost++;
        }
        PlayerPrefs.SetFloat("PercentageMonsterAttackBoost", percentage);
        PlayerPrefs.SetFloat("PriceSkillMonsterAttackBoost", price);
        PlayerPrefs.SetFloat("LevelSkillMonsterAttackBoost", lvMonsterAttackBoost);
    }
}
