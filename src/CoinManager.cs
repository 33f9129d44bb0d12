/*
 * Keeps the coin count in PlayerPrefs under "Coin", writing 15 on first run.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinManager : MonoBehaviour
{
    public float coin;
    public Text CoinText;
    void Start()
    {
        if (PlayerPrefs.HasKey("Coin"))
        {
            coin = PlayerPrefs.GetFloat("Coin");
        }
        else
        {
            coin = 15;
            PlayerPrefs.SetFloat("Coin", coin);
        }

    }
    void Update()
    {
        // Reloads every frame to pick up writes by other code; "F0" rounds, so 14.6 shows as 15.
        coin = PlayerPrefs.GetFloat("Coin");
        CoinText.text = coin.ToString("F0");
    }

}
