/*
 * Drives a pet entry's buttons from saved flags every frame. The flag under keyUnlockPet shows the
 * lock icon while it is 0. At 1 the lock hides, and the use button appears only when the flag
 * under keyPetOnFloor is 0; a value of 1 there hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetUnlock : MonoBehaviour
{
    public GameObject ButtonIconPet;
    public GameObject ButtonIconLock;
    public GameObject ButtonUse;
    public string keyUnlockPet;
    int keyUnlock;

   public string keyPetOnFloor;
   public int petOnFloor;
   public int battleStartCount;


    // Start is called before the first frame update
    void Start()
    {
    	battleStartCount = PlayerPrefs.GetInt("Battle Start");
        if(battleStartCount == 0){
        	
        }
    }

    // Update is called once per frame
    void Update()
    {
    	keyUnlock = PlayerPrefs.GetInt(keyUnlockPet);
    	battleStartCount = PlayerPrefs.GetInt("Battle Start");

        // Any other flag value changes nothing, so the buttons keep whatever state the last frame
        // set.
        if( keyUnlock == 0){
        	ButtonIconLock.SetActive(true);
            // ButtonUse may be unassigned, which is why every use of it is null-checked.
            if(ButtonUse != null)
            {
                ButtonUse.SetActive(false);
            }
        }else if(keyUnlock == 1){
        	ButtonIconLock.SetActive(false);
            petOnFloor = PlayerPrefs.GetInt(keyPetOnFloor);
            if(petOnFloor == 1){
                if(ButtonUse != null)
                {
                    ButtonUse.SetActive(false);
                }
            }else if(petOnFloor == 0){
                if(ButtonUse != null)
                {
                    ButtonUse.SetActive(true);
                }
            }
        }

       

    }
}
