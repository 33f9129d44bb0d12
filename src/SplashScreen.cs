using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashScreen : MonoBehaviour
{
	public float currentBar;
	public float barCount;

	public Image BarFill;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		if (barCount < 1) {
			// 0.1 per second fills the bar in about ten seconds, scaled by Time.timeScale.
			currentBar += .1f * Time.deltaTime;
		}
		barCount = currentBar / 1f;
		BarFill.fillAmount = barCount;
		if (barCount >= 1) {
			SceneManager.LoadScene (nextScene);
		}
	}

	public string nextScene;
}
