/*
 * Sells a one-time double coin drop for gems, stored as a 0/1 float under "DoubleDropCoin". A
 * missing flag is created as 0, and the buy button hides once the flag is 1. The handler pays from
 * the balance that Update rereads each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeSkillDoubleDropCoin : MonoBehaviour
{
    AudioSource buttonSound;
    public float doubleDrop;

    public GameObject Button;
    public Text priceText;
    public float price;

    private float gem;

    void Start()
    {
        buttonSound = GetComponent<AudioSource>();
        if (PlayerPrefs.HasKey("DoubleDropCoin"))
        {
            doubleDrop = PlayerPrefs.GetFloat("DoubleDropCoin");
        }
        else
        {
            doubleDrop = 0f;
            PlayerPrefs.SetFloat("DoubleDropCoin", doubleDrop);
        }
        if (doubleDrop == 1f)
        {
            Button.SetActive(false);
        }
    }

    void Update()
    {
       gem = PlayerPrefs.GetFloat("Gem");
       priceText.text = "" + price;
    }

    public void ButtonUpgradeDoubleDropCoin()
    {
        buttonSound.Play();
        // For example, 150 gems at price 100 leaves 50 saved; with too few gems only the click
        // sound plays.
        if (gem >= price)
        {
            gem -= price;
            PlayerPrefs.SetFloat("Gem", gem);
            PlayerPrefs.SetFloat("DoubleDropCoin", 1f);
            Button.SetActive(false);
        }
    }
}
