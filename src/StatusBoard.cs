/*
 * Fills a pet status panel from its public fields: name, level, power and skill text, a class
 * icon, a grade icon and a speed label. Values are set from outside and redrawn on every Update,
 * so the panel shows any change on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatusBoard : MonoBehaviour {
    public string namePet;
    public Text namePetText;
    public GameObject ClassPetImage;
    public Sprite[] ClassPetSprite;
    public int classPetNumb;
    public int levelPet;
    public Text levelPetText;
    public GameObject GradePetImage;
    public Sprite[] GradePetSprite;
    public float gradePetNumb;
    public float powerPet;
    public Text powerPetText;
    public float speedPet;
    public Text speedPetText;
    public string skillPet;
    public Text skillPetText;

    void Update() {
        // Classes 1 to 5 select sprite n - 1; any other value keeps whichever class sprite was
        // last set.
        if (classPetNumb == 1) { ClassPetImage.GetComponent<Image>().sprite = ClassPetSprite[0]; }
        if (classPetNumb == 2) { ClassPetImage.GetComponent<Image>().sprite = ClassPetSprite[1]; }
        if (classPetNumb == 3) { ClassPetImage.GetComponent<Image>().sprite = ClassPetSprite[2]; }
        if (classPetNumb == 4) { ClassPetImage.GetComponent<Image>().sprite = ClassPetSprite[3]; }
        if (classPetNumb == 5) { ClassPetImage.GetComponent<Image>().sprite = ClassPetSprite[4]; }

        namePetText.text = namePet;
        // levelPet is an int, so F0 just prints it, e.g. "Lv. 7".
        levelPetText.text = "Lv. " + levelPet.ToString("F0");

        // Grade 1 and anything below it, including 0, uses the first sprite, and exact whole
        // grades 2 to 18 use sprite n - 1. Because gradePetNumb is a float, a value such as 2.5,
        // or any value above 18, keeps the previous sprite.
        if (gradePetNumb <= 1) { GradePetImage.GetComponent<Image>().sprite = GradePetSprite[0]; }
        if (gradePetNumb == 2) { GradePetImage.GetComponent<Image>().sprite = GradePetSprite[1]; }
        if (gradePetNumb == 3) { GradePetImage.GetComponent<Image>().sprite = GradePetSprite[2]; }
        if (gradePetNumb == 4) { GradePetImage.GetComponent<Image>().sprite = GradePetSprite[3]; }
        if (gradePetNumb == 5) { GradePetImage.GetComponent<Image>().sprite = GradePetSprite[4]; }
        if (gradePetNumb == 6) { GradePetImage.GetComponent<Image>().sprite = GradePetSprite[5]; }
        if (gradePetNumb == 7) { GradePetImage.GetComponent<Image>().sprite = GradePetSprite[6]; }
        if (gradePetNumb == 8) { GradePetImage.GetComponent<Image>().sprite = GradePetSprite[7]; }
        if (gradePetNumb == 9) { GradePetImage.GetComponent<Image>().sprite = GradePetSprite[8]; }
        if (gradePetNumb == 10) { GradePetImage.GetComponent<Image>().sprite = GradePetSprite[9]; }
        if (gradePetNumb == 11) { GradePetImage.GetComponent<Image>().sprite = GradePetSprite[10]; }
        if (gradePetNumb == 12) { GradePetImage.GetComponent<Image>().sprite = GradePetSprite[11]; }
        if (gradePetNumb == 13) { GradePetImage.GetComponent<Image>().sprite = GradePetSprite[12]; }
        if (gradePetNumb == 14) { GradePetImage.GetComponent<Image>().sprite = GradePetSprite[13]; }
        if (gradePetNumb == 15) { GradePetImage.GetComponent<Image>().sprite = GradePetSprite[14]; }
        if (gradePetNumb == 16) { GradePetImage.GetComponent<Image>().sprite = GradePetSprite[15]; }
        if (gradePetNumb == 17) { GradePetImage.GetComponent<Image>().sprite = GradePetSprite[16]; }
        if (gradePetNumb == 18) { GradePetImage.GetComponent<Image>().sprite = GradePetSprite[17]; }

        // F0 rounds to a whole number, e.g. 12.6 shows as "13".
        powerPetText.text = powerPet.ToString("F0");

        // Lower values read as faster. A value of 0 or below falls through to "-".
        if (speedPet > 0 && speedPet <= 0.5f) { speedPetText.text = "Very Fast"; }
        else if (speedPet > 0.5f && speedPet <= 1.5f) { speedPetText.text = "Fast"; }
        else if (speedPet > 1.5f && speedPet <= 2.5f) { speedPetText.text = "Slow"; }
        else if (speedPet > 2.5f) { speedPetText.text = "Very Slow"; }
        else { speedPetText.text = "-"; }

        skillPetText.text = skillPet;
    }
}
