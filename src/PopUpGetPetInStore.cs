using UnityEngine;

public class PopUpGetPetInStore : MonoBehaviour
{
   

   public GameObject ButtonOk;
    // Start is called before the first frame update
    void Start()
    {
        // The OK button appears only after a 2 second delay, so the popup can't be dismissed at
        // once.
        Invoke("ActiveButton", 2f);
    }
	void ActiveButton(){
		ButtonOk.SetActive(true);
   }
   public void ButtonDestroyObject()
   {
   		// Removes the whole popup object, not just this component.
   		Destroy(this.gameObject);
   }
}
