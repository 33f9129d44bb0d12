using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Scene
{
	[Fact]
	public void J01_SplashBar ()
	{
		SplashScreen splash = Make<SplashScreen> ("Splash");
		splash.BarFill = Make<Image> ("BarFill");
		splash.nextScene = "StartMenu";
		Run (5f);
		Assert.Equal (0.5f, splash.BarFill.fillAmount, 2);
		Assert.Equal ("", SceneManager.GetActiveScene ().name);
		Run (5.2f);
		Assert.Equal (1f, splash.BarFill.fillAmount);
		Assert.Equal ("StartMenu", SceneManager.GetActiveScene ().name);
		Assert.True (splash == null);
	}

	static StartMenu StartMenuScene ()
	{
		StartMenu menu = Make<StartMenu> ("StartMenu");
		menu.buttonStart = Make<Button> ("ButtonStart");
		menu.buttonStart.gameObject.AddComponent<AudioSource> ();
		menu.buttonStart.gameObject.AddComponent<Animator> ().enabled = false;
		return menu;
	}

	[Fact]
	public void J02_StartMenu ()
	{
		PlayerPrefs.SetInt ("World", 2);
		PlayerPrefs.SetInt ("Scene", 0);
		PlayerPrefs.SetInt ("Button Sound Mute", 0);
		PlayerPrefs.SetFloat ("BarMpMax", 40f);
		StartMenu menu = StartMenuScene ();
		EngineHost.RunFrame (0.1f);
		Assert.True (AudioListener.pause);
		Assert.Equal (40f, PlayerPrefs.GetFloat ("BarMp"));
		EngineHost.SetInput (mouseDown: true);
		EngineHost.RunFrame (0.1f);
		Assert.True (menu.buttonStart.GetComponent<AudioSource> ().isPlaying);
		Assert.True (menu.buttonStart.GetComponent<Animator> ().enabled);
		Run (0.3f);
		Assert.Equal ("", SceneManager.GetActiveScene ().name);
		Run (0.3f);
		Assert.Equal ("Gameplay2", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void J02_StartMenu_NoSavedWorldWritesDefaults ()
	{
		StartMenuScene ();
		EngineHost.RunFrame (0.1f);
		Assert.Equal (1, PlayerPrefs.GetInt ("World"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Scene"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Button Sound Mute"));
		Assert.Equal (1, PlayerPrefs.GetInt ("DoubleSpeed"));
		Assert.False (AudioListener.pause);
		EngineHost.SetInput (mouseDown: true);
		Run (0.7f);
		Assert.Equal ("Gameplay1", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void J03_Hud ()
	{
		CoinManager coins = Make<CoinManager> ("CoinManager");
		coins.CoinText = Make<Text> ("CoinText");
		PlayerPrefs.SetInt ("Wave", 7);
		WaveManager waves = Make<WaveManager> ("WaveManager");
		waves.waveText = Make<Text> ("WaveText");
		EngineHost.RunFrame (0.1f);
		Assert.Equal ("15", coins.CoinText.text);
		Assert.Equal ("7", waves.waveText.text);
		PlayerPrefs.SetFloat ("Coin", 120.4f);
		EngineHost.RunFrame (0.1f);
		Assert.Equal ("120", coins.CoinText.text);
	}
}
