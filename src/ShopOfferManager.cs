/*
 * Sells two one-time offers, a starter pack and an exclusive pet offer, and keeps all of their
 * progress in PlayerPrefs. Start seeds the "StarterPack" counter at 1 on a fresh save. Update
 * re-reads the saved state every frame to choose each offer's sprite, or to hide its image and
 * disable its buy button. The public Buy methods write the granted pet keys, and Update sees those
 * keys on the next frame and moves on to the next offer.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopOfferManager : MonoBehaviour
{
    /// <summary>
    /// Scratch copy of the "Gem" balance, read and written only inside BuyStarterpack.
    /// </summary>
    float gem;

    /// <summary>
    /// A value of 1 means the starter pack is still available; any other value hides it. It is
    /// loaded from and saved to "StarterPack".
    /// </summary>
    public int starterPackNumb;
    public int maxStarterPackNumb;
    public Sprite[] spriteStarterPackNumb;
    public Image ImageStarterPackNumb;
    public Button ButtonBuyStarterPack;
    public GameObject[] PopUpStarterPackGetPet;
    public string[] keyPetNumberStarterPack;
    public string[]  keyGradePoinPetStarterPack;

    /// <summary>
    /// Which exclusive pet is on offer: 1 for the first, 2 for the second, 0 when neither is
    /// offered. Update recomputes it every frame.
    /// </summary>
    public int exclusivePetNumb;
    public int maxExclusivePetNumb;
    public Sprite[] spriteExclusivePetNumb;
    public Image ImageExclusivePetNumb;
    public Button ButtonBuyExclusiveOffer;
    public GameObject[] PopUpExclusiveOfferGetPet;
    public string[] keyPetNumberExclusiveOffer;
    public string[] keyGradePoinPetExclusiveOffer;

    int exclusiveOffer1;
    int exclusiveOffer2;
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.HasKey("StarterPack"))
        {
            starterPackNumb = PlayerPrefs.GetInt("StarterPack");
        }
        else
        {
            starterPackNumb = 1;
            PlayerPrefs.SetInt("StarterPack", starterPackNumb);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (starterPackNumb == 1)
        {
            ImageStarterPackNumb.sprite = spriteStarterPackNumb[0];
        }
        else
        {
            ImageStarterPackNumb.gameObject.SetActive(false);
            ButtonBuyStarterPack.interactable = false;
        }

        // GetInt returns 0 for a missing key, so on a fresh save both values are 0 and pet 1 is
        // offered.
        exclusiveOffer1 = PlayerPrefs.GetInt(keyPetNumberExclusiveOffer[0]);
        exclusiveOffer2 = PlayerPrefs.GetInt(keyPetNumberExclusiveOffer[1]);
        // If the first value is 0 and the second is 0 or more, pet 1 is offered. If only the first
        // is above 0, pet 2 is offered. Every other case gives 0 and hides the offer. For example,
        // 1 and 0 gives 2, and 1 and 1 gives 0.
        if (exclusiveOffer1 == 0 && exclusiveOffer2 > 0 || exclusiveOffer1 == 0 && exclusiveOffer2 == 0)
        {
            exclusivePetNumb = 1;
        }
        else if (exclusiveOffer1 > 0 && exclusiveOffer2 == 0)
        {
            exclusivePetNumb = 2;
        }
        else
        {
            exclusivePetNumb = 0;
        }
        if (exclusivePetNumb == 1)
        {
            ImageExclusivePetNumb.sprite = spriteExclusivePetNumb[0];
        }
        else if (exclusivePetNumb == 2)
        {
            ImageExclusivePetNumb.sprite = spriteExclusivePetNumb[1];
        }
        else
        {
            ImageExclusivePetNumb.gameObject.SetActive(false);
            ButtonBuyExclusiveOffer.interactable = false; 
        }
    }

    public void BuyStarterpack()
    {
        // The counter is incremented and saved whether or not the reward ran, so once it leaves 1
        // Update keeps the pack hidden.
        if(starterPackNumb == 1)
        {
            Instantiate(PopUpStarterPackGetPet[0]);
            PlayerPrefs.SetInt(keyPetNumberStarterPack[0], 1);
            PlayerPrefs.SetFloat(keyGradePoinPetStarterPack[0], 0);

            // Re-reads "Gem" so the 800 bonus is added to the currently saved balance.
            gem = PlayerPrefs.GetFloat("Gem");
            gem = gem + 800;

            PlayerPrefs.SetFloat("Gem", gem);
        }
        starterPackNumb++;
        PlayerPrefs.SetInt("StarterPack", starterPackNumb);

        PlayerPrefs.SetInt("AdmobBanner", 1);
    }

    public void BuyExclusiveOffer()
    {
        // Uses exclusivePetNumb as Update last computed it. With 0 nothing is granted, but
        // "AdmobBanner" is still set to 1.
        if (exclusivePetNumb == 1)
        {
            Instantiate(PopUpExclusiveOfferGetPet[0]);
            PlayerPrefs.SetInt(keyPetNumberExclusiveOffer[0],1);
            PlayerPrefs.SetFloat(keyGradePoinPetExclusiveOffer[0], 0);
        }
        else if (exclusivePetNumb == 2)
        {
            Instantiate(PopUpExclusiveOfferGetPet[1]);
            PlayerPrefs.SetInt(keyPetNumberExclusiveOffer[1], 1);
            PlayerPrefs.SetFloat(keyGradePoinPetExclusiveOffer[1], 0);
        }

        PlayerPrefs.SetInt("AdmobBanner", 1);
    }

}
