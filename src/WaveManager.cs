using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wave is read only in Start, so later changes to "Wave" are not shown until this object starts
/// again.
/// </summary>
public class WaveManager : MonoBehaviour
{
    public Text waveText;
    public int wave;
    public int stage;
    
    // Start is called before the first frame update
    void Start()
    {
        wave = PlayerPrefs.GetInt("Wave");
        stage = PlayerPrefs.GetInt("Stage");
    }

    // Update is called once per frame
    void Update()
    {
        waveText.text = wave.ToString("F0");
        
    }
}
