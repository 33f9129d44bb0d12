/*
 * Shows a double-coin-drop buff icon in battle and spends one stored charge when the scene starts.
 * Start loads the battle flag and the charge count from PlayerPrefs, saving a zero count if the
 * key is absent. While the flag is 1, Update polls the stored count every frame and toggles the
 * icon and light to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class IconBuffDoubleDropCoin : MonoBehaviour
{
    public GameObject LightSpining;
    public GameObject Icon;
    public int battleStart;

    public float doubleDropCoin;

    // Start is called before the first frame update
    void Start()
    {
        battleStart = PlayerPrefs.GetInt("Battle Start");

        if (PlayerPrefs.HasKey("DoubleDropCoinBuff"))
        {
            doubleDropCoin = PlayerPrefs.GetFloat("DoubleDropCoinBuff");
        }
        else
        {
            doubleDropCoin = 0;
            PlayerPrefs.SetFloat("DoubleDropCoinBuff", doubleDropCoin);
        }

        if (battleStart == 1)
        {
            if (doubleDropCoin > 0)
            {
                Icon.GetComponent<Image>().enabled = true;
                LightSpining.SetActive(true);

                // A stored 2 becomes 1 and the icon stays on. A stored 1 becomes 0, so Update
                // turns the icon off on the next frame.
                doubleDropCoin--;
                PlayerPrefs.SetFloat("DoubleDropCoinBuff", doubleDropCoin);
            }
            else
            {
                Icon.GetComponent<Image>().enabled = false;
                LightSpining.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (battleStart == 1)
        {
            doubleDropCoin = PlayerPrefs.GetFloat("DoubleDropCoinBuff");

            if (doubleDropCoin > 0)
            {
                Icon.GetComponent<Image>().enabled = true;
                LightSpining.SetActive(true);
            }
            else
            {
                Icon.GetComponent<Image>().enabled = false;
                LightSpining.SetActive(false);
            }

        }

    }
}
