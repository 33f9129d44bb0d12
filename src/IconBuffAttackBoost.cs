/*
 * Shows an attack-boost buff icon in battle and spends one stored charge when the scene starts.
 * Start reads the battle flag and the charge count from PlayerPrefs, saving a zero count if the
 * key is missing. While the flag is 1, Update re-reads the count every frame, so a change made
 * elsewhere shows up on the icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class IconBuffAttackBoost : MonoBehaviour
{
    public GameObject LightSpining;
    public GameObject Icon;
    public int battleStart;

    public float attacBoost;

    public int bonusTryAgain;


    // Start is called before the first frame update
    void Start()
    {
        battleStart = PlayerPrefs.GetInt("Battle Start");

        if(PlayerPrefs.HasKey("AttackBoostBuff"))
        {
            attacBoost = PlayerPrefs.GetFloat("AttackBoostBuff");
        }
        else
        {
            attacBoost = 0;
            PlayerPrefs.SetFloat("AttackBoostBuff", attacBoost);
        }

        bonusTryAgain = PlayerPrefs.GetInt("BonusTryAgain");

        if (battleStart == 1)
        {
            if (attacBoost > 0)
            {
                Icon.GetComponent<Image>().enabled = true;
                LightSpining.SetActive(true);

                // Each battle start spends one charge and saves it. A stored 3 becomes 2 and
                // Update keeps the icon on, but a stored 1 becomes 0 and Update hides the icon on
                // the next frame unless bonusTryAgain is positive.
                attacBoost--;
                PlayerPrefs.SetFloat("AttackBoostBuff", attacBoost);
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
        if(battleStart == 1)
        {
            attacBoost = PlayerPrefs.GetFloat("AttackBoostBuff");

            // bonusTryAgain is read only once, in Start, yet it keeps the icon lit by itself.
            if (attacBoost > 0  || bonusTryAgain > 0)
            {
                Icon.GetComponent<Image>().enabled = true;
                LightSpining.SetActive(true);
            }
            else if(attacBoost == 0 && bonusTryAgain == 0)
            {
                Icon.GetComponent<Image>().enabled = false;
                LightSpining.SetActive(false);
            }

        }
     
    }
}
