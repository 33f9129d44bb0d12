/*
 * Keeps a placed pet's state in PlayerPrefs and removes it on a button press. Start marks the pet
 * as on a floor and reads its floor number, Update re-reads its grade every frame, and
 * ButtonRemove plays a sound, destroys the object after a short delay and clears the saved floor
 * keys.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PetParameter : MonoBehaviour
{
    private AudioSource buttonSound;
    public string namePet;
    public int classPet;
    public bool buffAttackSpeedUp;
    public float percentageBuffAttackSpeed;
    public bool buffBoostAttack;
    public float percentageBuffBoostAttack;
    public float gradePet;
    public string keyPetGrade;
    public string skillInfo;
    public int floorNumb;
    public string keyPetOnFloor;
    public string keyFloorNumbPet;
    public bool attackFreeze;
    // Start is called before the first frame update
    void Start()
    {
        buttonSound = GetComponent<AudioSource>();
        // Setting keyPetOnFloor to 1 marks this pet as placed; RemoveDelay sets it back to 0.
        PlayerPrefs.SetInt(keyPetOnFloor, 1);
        // Read only once, so later changes to keyFloorNumbPet don't affect which floor key gets
        // cleared.
        floorNumb = PlayerPrefs.GetInt(keyFloorNumbPet);
    }

    // Update is called once per frame
    void Update()
    {
        // Polling every frame means a grade written to PlayerPrefs elsewhere shows here within one
        // frame.
        gradePet = PlayerPrefs.GetFloat(keyPetGrade);
    }

    public void ButtonRemove()
    {
        StartCoroutine(RemoveDelay());
    }

    IEnumerator RemoveDelay()
    {
        buttonSound.Play();

        // Destroying the object also removes its AudioSource, so waiting 0.3 seconds lets the
        // click sound play first.
        yield return new WaitForSeconds(0.3f);

        // Destroy takes effect at the end of the frame, so the PlayerPrefs writes below still run.
        Destroy(this.gameObject);
        PlayerPrefs.SetInt(keyPetOnFloor, 0);
        // For example, floorNumb 3 zeroes "Pet Class Floor 3", while 0 (GetInt's default for a
        // missing key) or any value above 9 clears no floor key.
        if (floorNumb == 1)
        {
            PlayerPrefs.SetInt("Pet Class Floor 1", 0);
        }
        else if (floorNumb == 2)
        {
            PlayerPrefs.SetInt("Pet Class Floor 2", 0);
        }
        else if (floorNumb == 3)
        {
            PlayerPrefs.SetInt("Pet Class Floor 3", 0);
        }
        else if (floorNumb == 4)
        {
            PlayerPrefs.SetInt("Pet Class Floor 4", 0);
        }
        else if (floorNumb == 5)
        {
            PlayerPrefs.SetInt("Pet Class Floor 5", 0);
        }
        else if (floorNumb == 6)
        {
            PlayerPrefs.SetInt("Pet Class Floor 6", 0);
        }
        else if (floorNumb == 7)
        {
            PlayerPrefs.SetInt("Pet Class Floor 7", 0);
        }
        else if (floorNumb == 8)
        {
            PlayerPrefs.SetInt("Pet Class Floor 8", 0);
        }
        else if (floorNumb == 9)
        {
            PlayerPrefs.SetInt("Pet Class Floor 9", 0);
        }
    } 
}
