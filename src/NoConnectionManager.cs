using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NoConnectionManager : MonoBehaviour
{
    AudioSource buttonSound;
    // Start is called before the first frame update
    void Start()
    {
        buttonSound = GetComponent<AudioSource>();
        // Pausing at zero stops scaled time, so anything driven by deltaTime halts until
        // ButtonClose.
        Time.timeScale = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void ButtonClose()
    {
        // Played from its own object, since this one is deactivated at once.
        AudioSource.PlayClipAtPoint(buttonSound.clip, Camera.main.transform.position);
        gameObject.SetActive(false);
        Time.timeScale = 1;
    }
}
