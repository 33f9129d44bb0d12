/*
 * Sells a one-time double speed upgrade for gems. The buy button is hidden early in play or once
 * the float flag "ActiveDoubleSpeed" is 1, and a missing flag is created as 0. Update rereads gems
 * and redraws the price, and the handler pays, saves and hides the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeSkillDoubleSpeed : MonoBehaviour
{
    AudioSource buttonSound;
    public float doubleSpeedActive;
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
        // Both must hold to hide it: wave 2 at step 15 stays visible.
        if(wave < 5 && tutorial < 15)
        {
            Button.SetActive(false);
        }
        if (PlayerPrefs.HasKey("ActiveDoubleSpeed"))
        {
            doubleSpeedActive = PlayerPrefs.GetFloat("ActiveDoubleSpeed");
        }
        else
        {
            doubleSpeedActive = 0f;
            PlayerPrefs.SetFloat("ActiveDoubleSpeed", doubleSpeedActive);
        }
        if (doubleSpeedActive == 1f)
        {
            Button.SetActive(false);
        }
    }

    void Update()
    {
        gem = PlayerPrefs.GetFloat("Gem");
        priceText.text = "" + price;
    }

    public void ButtonUpgradeDoubleSpeed()
    {
        buttonSound.Play();
        if (gem >= price)
        {
            gem -= price;
            PlayerPrefs.SetFloat("Gem", gem);
            PlayerPrefs.SetFloat("ActiveDoubleSpeed", 1f);
            Button.SetActive(false);
        }
    }
}
