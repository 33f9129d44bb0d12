using UnityEngine;

/// <summary>
/// Moves the tutorial from step 7 to step 8 once this pet's damage level reaches 2; hides the pet
/// canvas when entering at step 5.
/// </summary>
public class PetInTutorial : MonoBehaviour
{
	public GameObject CanvasPet;
	int tutorial;
    // Start is called before the first frame update
    void Start()
    {
    	tutorial = PlayerPrefs.GetInt("Tutorial");
    	if(tutorial == 5){
    		CanvasPet.SetActive(false);
    	}
    }

    // Update is called once per frame
    void Update()
    {
    	tutorial = PlayerPrefs.GetInt("Tutorial");
        // Re-read every frame because other objects change the tutorial step while this one runs.
        if(GetComponent<PetControllerIncreaseDemageAttack>().level == 2 && tutorial == 7){
        	PlayerPrefs.SetInt("Tutorial", 8);
        }
    }
}
