/*
 * One-time gem purchase that doubles rock HP. Start hides the button if "RockPowerUp" is 1 and
 * seeds the price at 500 under "PriceSkillHpObstacle". Update shows the stored max HP
 * "HpObstacle". The handler doubles the max and the twelve current-HP keys, four each for Upper,
 * Middle and Bottom, then sets "RockPowerUp" to 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class UpgradeSkillRockPowerUp : MonoBehaviour
{
    AudioSource buttonSound;
    public Text lvText;
    public float lvRock;

    public Text HpRockText;
    public float hpRock;
    public float hpRockUpgrade;

    public Text priceText;
    public float price;
    public float priceUpgrade;

    float gem;
    public GameObject ButtonPowerUp;
    public float powerUp;
    // Start is called before the first frame update
    void Start()
    {
        buttonSound = GetComponent<AudioSource>();

        powerUp = PlayerPrefs.GetFloat("RockPowerUp");

        // The flag is saved as a float and compared with 1.
        if (powerUp == 1)
        {
            ButtonPowerUp.SetActive(false);
        }
        
        if (PlayerPrefs.HasKey("PriceSkillHpObstacle"))
        {
            price = PlayerPrefs.GetFloat("PriceSkillHpObstacle");
        }
        else
        {
            price = 500;
            PlayerPrefs.SetFloat("PriceSkillHpObstacle", price);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Re-read every frame so the label follows changes saved elsewhere.
        hpRock = PlayerPrefs.GetFloat("HpObstacle");
        gem = PlayerPrefs.GetFloat("Gem");
        HpRockText.text = "Increase Hp Rock 2x. Hp: " + (hpRock);
        priceText.text = "" + price;
    }

    public void ButtonUpgradeRockPowerUp()
    {
        buttonSound.Play();
        hpRock = PlayerPrefs.GetFloat("HpObstacle");
        gem = PlayerPrefs.GetFloat("Gem");
        price = PlayerPrefs.GetFloat("PriceSkillHpObstacle");

        // All twelve current-HP values are read before the gem check but written back only if the
        // purchase succeeds.
        float hpRockUpper1 = PlayerPrefs.GetFloat("HpObstacleCurrent1 Upper");
        float hpRockUpper2 = PlayerPrefs.GetFloat("HpObstacleCurrent2 Upper");
        float hpRockUpper3 = PlayerPrefs.GetFloat("HpObstacleCurrent3 Upper");
        float hpRockUpper4 = PlayerPrefs.GetFloat("HpObstacleCurrent4 Upper");

        float hpRockMiddle1 = PlayerPrefs.GetFloat("HpObstacleCurrent1 Middle");
        float hpRockMiddle2 = PlayerPrefs.GetFloat("HpObstacleCurrent2 Middle");
        float hpRockMiddle3 = PlayerPrefs.GetFloat("HpObstacleCurrent3 Middle");
        float hpRockMiddle4 = PlayerPrefs.GetFloat("HpObstacleCurrent4 Middle");

        float hpRockBottom1 = PlayerPrefs.GetFloat("HpObstacleCurrent1 Bottom");
        float hpRockBottom2 = PlayerPrefs.GetFloat("HpObstacleCurrent2 Bottom");
        float hpRockBottom3 = PlayerPrefs.GetFloat("HpObstacleCurrent3 Bottom");
        float hpRockBottom4 = PlayerPrefs.GetFloat("HpObstacleCurrent4 Bottom");
        // Current HP is doubled along with the max, so each rock keeps its share of health; for
        // example, 30 of 100 becomes 60 of 200.
        if (gem >= price)
        {
            gem = (gem - price);
            PlayerPrefs.SetFloat("Gem", gem);
            hpRock = hpRock * 2;
            PlayerPrefs.SetFloat("HpObstacle", hpRock);

            hpRockUpper1 *= 2;
            hpRockUpper2 *= 2;
            hpRockUpper3 *= 2;
            hpRockUpper4 *= 2;
            hpRockMiddle1 *= 2;
            hpRockMiddle2 *= 2;
            hpRockMiddle3 *= 2;
            hpRockMiddle4 *= 2;
            hpRockBottom1 *= 2;
            hpRockBottom2 *= 2;
            hpRockBottom3 *= 2;
            hpRockBottom4 *= 2;

            // Logs the new max and the bottom row only.
            Debug.Log("Hp max: " + hpRock);
            Debug.Log("Hp Current 1 Bottom: " + hpRockBottom1);
            Debug.Log("Hp Current 2 Bottom: " + hpRockBottom2);
            Debug.Log("Hp Current 3 Bottom: " + hpRockBottom3);
            Debug.Log("Hp Current 4 Bottom: " + hpRockBottom4);

            PlayerPrefs.SetFloat("HpObstacleCurrent1 Upper", hpRockUpper1);
            PlayerPrefs.SetFloat("HpObstacleCurrent2 Upper", hpRockUpper2);
            PlayerPrefs.SetFloat("HpObstacleCurrent3 Upper", hpRockUpper3);
            PlayerPrefs.SetFloat("HpObstacleCurrent4 Upper", hpRockUpper4);
            PlayerPrefs.SetFloat("HpObstacleCurrent1 Middle", hpRockMiddle1);
            PlayerPrefs.SetFloat("HpObstacleCurrent2 Middle", hpRockMiddle2);
            PlayerPrefs.SetFloat("HpObstacleCurrent3 Middle", hpRockMiddle3);
            PlayerPrefs.SetFloat("HpObstacleCurrent4 Middle", hpRockMiddle4);
            PlayerPrefs.SetFloat("HpObstacleCurrent1 Bottom", hpRockBottom1);
            PlayerPrefs.SetFloat("HpObstacleCurrent2 Bottom", hpRockBottom2);
            PlayerPrefs.SetFloat("HpObstacleCurrent3 Bottom", hpRockBottom3);
            PlayerPrefs.SetFloat("HpObstacleCurrent4 Bottom", hpRockBottom4);
            
            // The saved flag lets Start hide the button next time. The price is not raised because
            // the purchase happens once.
            PlayerPrefs.SetFloat("RockPowerUp", 1);
            ButtonPowerUp.SetActive(false);
        }
    }
}
