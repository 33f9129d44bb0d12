using UnityEngine;
using UnityEngine.UI;

public class GradeCountStarPet : MonoBehaviour
{

    public string keyGradePoinPet;
    public float gradePoin;

    public string keyGradePoinMaxPet;
    public float gradeMaxPoin;
    
    public Text CountGradePoinText;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Read again every frame so the text follows any saved change; a missing key reads as 0.
        gradePoin = PlayerPrefs.GetFloat(keyGradePoinPet);
        gradeMaxPoin = PlayerPrefs.GetFloat(keyGradePoinMaxPet);
        CountGradePoinText.text = gradePoin + "/" + gradeMaxPoin;
    }
}
