using UnityEngine;
using UnityEngine.UI;

public class HeroMagicManager : MonoBehaviour
{
    private GameObject TDManager;
    private Animator myAnim;

    // Start is called before the first frame update
    void Start()
    {
        //Ambil dari component Animator di Hero
        myAnim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        //Menangkap GameObject bernama TDManager
        TDManager = GameObject.Find("TDManager");
        // Looks up the object named TDManager every frame, so one must exist in the scene.
        if (TDManager.GetComponent<TDManager>().win == true)
        {
            // Set again every frame while win stays true.
            myAnim.SetTrigger("isWin");
        }
    }
}
