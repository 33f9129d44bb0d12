/*
 * Keeps its object across scene loads and, each frame, enables its AudioSource only while no
 * object named "Player" exists.
 */
using UnityEngine;

public class SoundBGM : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
    private void Update()
    {
        GameObject check = GameObject.Find("Player");
        if(check != null)
        {
            GetComponent<AudioSource>().enabled = false;
        }
        else
        {
            GetComponent<AudioSource>().enabled = true;
        }
    }
}
