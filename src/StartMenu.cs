/*
 * On start, restores the sound mute setting, seeds default save values in PlayerPrefs and picks
 * the gameplay scene from the saved Scene and World values; a click then plays the start button's
 * sound and animation and loads that scene half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartMenu : MonoBehaviour {

	public GameObject PanelScreen;


    public string sceneGameplay;
    public Button buttonStart;

    public int scene;
    public int worldNumb;

    public float barMp;
    public float barMpMax;

    public bool start;

    public int buttonSound;

    void Start () 
    {
        //sudio
        if (PlayerPrefs.HasKey("Button Sound Mute"))
        {
            // 0 pauses the AudioListener below and 1 unpauses it; any other value leaves it
            // unchanged.
            buttonSound = PlayerPrefs.GetInt("Button Sound Mute");
        }
        else
        {
            buttonSound = 1;
            PlayerPrefs.SetInt("Button Sound Mute", buttonSound);

        }
        if (buttonSound == 0)
        {
            AudioListener.pause = true;
        }
        else if (buttonSound == 1)
        {
            AudioListener.pause = false;
        }
        

        if (PlayerPrefs.HasKey("BarMpMax"))
        {
            barMpMax = PlayerPrefs.GetFloat("BarMpMax");
            // Refills the MP bar to its saved maximum and writes it back under BarMp.
            barMp = barMpMax;
            PlayerPrefs.SetFloat("BarMp", barMp);
        }

        PlayerPrefs.SetInt("FirstOpen", 0);
        Time.timeScale = 1;
        PlayerPrefs.SetInt("AdsTryAgain",0);


        // These keys are only written when missing, so saved values survive each visit to the
        // menu.
        if (!PlayerPrefs.HasKey("CheckPoinWorld1"))
        {
            PlayerPrefs.SetInt("CheckPoinWorld1", 1);
        }
        if (!PlayerPrefs.HasKey("DoubleSpeed"))
        {
            PlayerPrefs.SetInt("DoubleSpeed", 1);
        }

        if (PlayerPrefs.HasKey("Scene"))
        {
            scene = PlayerPrefs.GetInt("Scene");
        }
        else
        {
            scene = 0;
            PlayerPrefs.SetInt("Scene", scene);
        }
        if (PlayerPrefs.HasKey("World"))
        {
            worldNumb = PlayerPrefs.GetInt("World");
        }
        else
        {
            worldNumb = 1;
            PlayerPrefs.SetInt("World", worldNumb);
        }

        // Example: Scene 0 with World 2 selects Gameplay2, and any World outside 1 to 3 selects
        // WinWorld1; Scene values other than 0 and 1 leave sceneGameplay unchanged.
        if (scene == 0)
        {
            if (worldNumb == 1)
            {
                sceneGameplay = "Gameplay1";
            }
            else if (worldNumb == 2)
            {
                sceneGameplay = "Gameplay2";
            }
            else if (worldNumb == 3)
            {
                sceneGameplay = "Gameplay3";
            }
            else
            {
                sceneGameplay = "WinWorld1";
            }

        }
        else if (scene == 1)
        {
            sceneGameplay = "WinWorld1";
        }
    }

	void Update () 
    {
        if (Input.GetMouseButtonDown(0))
        {
            StartCoroutine(NextSceneDelay());
        }
	}

	IEnumerator NextSceneDelay()
    {
        // The start flag makes every click after the first do nothing, so the sound, animation and
        // scene load happen once.
        if (!start)
        {
            start = true;
            buttonStart.GetComponent<AudioSource>().Play();
            buttonStart.GetComponent<Animator>().enabled = true;
            yield return new WaitForSeconds(.5f);
            SceneManager.LoadScene(sceneGameplay);
        }
	}

}
