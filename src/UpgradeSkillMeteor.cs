/*
 * Upgrade panel for the meteor skill. Start loads the level and price, or seeds them at 1 and 20.
 * Each coin purchase adds the Inspector-set attackUpgrade and priceUpgrade and raises the level,
 * with no lock and no level cap.
 */
using UnityEngine;
using UnityEngine.UI;
public class UpgradeSkillMeteor : MonoBehaviour
{
    AudioSource buttonSound;
    public Text lvText;
    public float lvMeteor;

    public Text attackText;
    public float attack;
    public float attackUpgrade;

    public Text priceText;
    public float price;
    public float priceUpgrade;

    float coin;

    // Start is called before the first frame update
    void Start()
    {
        buttonSound = GetComponent<AudioSource>();

        attack = PlayerPrefs.GetFloat("MeteorSkillAttack");

        if (PlayerPrefs.HasKey("LevelSkillMeteor"))
        {
            lvMeteor = PlayerPrefs.GetFloat("LevelSkillMeteor");
        }
        else
        {
            lvMeteor = 1;
            PlayerPrefs.SetFloat("LevelSkillMeteor", lvMeteor);
        }

        if (PlayerPrefs.HasKey("PriceSkillMeteor"))
        {
            price = PlayerPrefs.GetFloat("PriceSkillMeteor");
        }
        else
        {
            price = 20;
            PlayerPrefs.SetFloat("PriceSkillMeteor", price);
        }
    }

    // Update is called once per frame
    void Update()
    {
        coin = PlayerPrefs.GetFloat("Coin");
        lvText.text = "Lv." + lvMeteor;
        // The label adds 25 per level to the stored attack.
        attackText.text = "Power Attack: " + (attack + lvMeteor * 25);
        priceText.text = "" + price;
    }

    public void ButtonUpgradeSkillMeteor()
    {
        buttonSound.Play();
        attack = PlayerPrefs.GetFloat("MeteorSkillAttack");
        price = PlayerPrefs.GetFloat("PriceSkillMeteor");
        lvMeteor = PlayerPrefs.GetFloat("LevelSkillMeteor");

        // Uses the coin value cached in Update. If the purchase fails, the unchanged values are
        // still written back.
        if (coin >= price)
        {
            coin = (coin - price);
            PlayerPrefs.SetFloat("Coin", coin);
            attack = attack + attackUpgrade;
            price = price + priceUpgrade;
            lvMeteor++;
        }
        PlayerPrefs.SetFloat("MeteorSkillAttack", attack);
        PlayerPrefs.SetFloat("PriceSkillMeteor", price);
        PlayerPrefs.SetFloat("LevelSkillMeteor", lvMeteor);
    }
}
