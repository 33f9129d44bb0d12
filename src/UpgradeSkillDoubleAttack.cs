/*
 * Sells a one-time double attack upgrade for gems. Start loads or creates the float flag
 * "ActiveDoubleAttack" and hides the buy button when the flag is 1 or the player is early. Update
 * keeps the gem balance and price label current, and the handler pays and saves the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeSkillDoubleAttack : MonoBehaviour
{
    AudioSource buttonSound;
    public float doubleAttackActive;
    private int wave;
    private int tutorial;

    public GameObject Button;
    public Text priceText;
    public float price;

    private float gem;

    void Start()
    {
        buttonSound = GetComponent<AudioSource>();
        tutorial = PlayerPrefs.GetInt("Tutorial");
        wave = PlayerPrefs.GetInt("Wave");
        // Hidden only when both hold; wave 3 at step 16 keeps the button visible.
        if(wave < 5 && tutorial < 15)
        {
            Button.SetActive(false);
        }
        if (PlayerPrefs.HasKey("ActiveDoubleAttack"))
        {
            doubleAttackActive = PlayerPrefs.GetFloat("ActiveDoubleAttack");
        }
        else
        {
            doubleAttackActive = 0f;
            PlayerPrefs.SetFloat("ActiveDoubleAttack", doubleAttackActive);
        }
        if (doubleAttackActive == 1f)
        {
            Button.SetActive(false);
        }
    }

    void Update()
    {
        gem = PlayerPrefs.GetFloat("Gem");
        priceText.text = "" + price;
    }

    public void ButtonUpgradeDoubleAttack()
    {
        buttonSound.Play();
        if (gem >= price)
        {
            // With 120 gems at price 100, 20 is saved; below the price only the sound plays.
            gem -= price;
            PlayerPrefs.SetFloat("Gem", gem);
            PlayerPrefs.SetFloat("ActiveDoubleAttack", 1f);
            Button.SetActive(false);
        }
    }
}
