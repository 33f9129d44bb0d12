/*
 * Persistent music player that picks a clip from bgmSound by polling scene objects and PlayerPrefs
 * every frame. Background objects found by name tell which screen is showing, and "Battle Start",
 * "Tutorial", "Wave" and "Stage" refine the gameplay track. Each track has a bool flag that gates
 * it, so Play runs once on entry rather than every frame. Entering one state clears other flags so
 * those tracks can trigger again later. bgmSound needs at least eight clips, indices 0 to 7.
 */
using UnityEngine;
using UnityEngine.UI;
public class SoundBGMManager : MonoBehaviour
{ 
    public AudioClip[] bgmSound;
    AudioSource myAudio;
    public GameObject bgStartMenu;
    public GameObject bgGamePlay;
    public GameObject bgGameOver;
    public GameObject bgWin;
    int stage;
    int wave;

    int tutorialCount;
    int battleStartCount;

    public bool startMenu;
    public bool gamePlay;
    public bool gameOver;
    public bool win;
    public bool tutorial;
    public bool bossWave;
    public bool battleStart;
    public bool towerSetting;

    // Start is called before the first frame update
    void Start()
    {
        // Because this object survives scene loads, the cached background references become null
        // when their scene unloads, and the Find calls in Update refill them.
        DontDestroyOnLoad(this.gameObject);
        myAudio = GetComponent<AudioSource>();
        // Nothing plays until Update detects a background object.
        myAudio.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        wave = PlayerPrefs.GetInt("Wave");
        battleStartCount = PlayerPrefs.GetInt("Battle Start");

        // Find runs only while a reference is null, and it finds only active objects.
        if (bgStartMenu == null)
        {
            bgStartMenu = GameObject.Find("BackgroundStart");
        }
        if (bgGamePlay == null)
        {
            bgGamePlay = GameObject.Find("BackgroundGameplay");
        }

        if (bgGameOver == null)
        {
            bgGameOver = GameObject.Find("BackgroundGameOver");
        }

        if (bgWin == null)
        {
            bgWin = GameObject.Find("BackgroundWin");
        }

        if (bgStartMenu != null && !startMenu)
        {
            startMenu = true;
            myAudio.clip = bgmSound[6];
            myAudio.Play();
            myAudio.loop = true;

            gamePlay = false;
            gameOver = false;
        }

        // Before the battle begins (count 0) the tower-setting track plays, and once it has begun
        // (count 1) the battle track plays. In both cases the tutorial clip takes precedence.
        if (battleStartCount == 0 && bgGamePlay!=null)
        {
            tutorialCount = PlayerPrefs.GetInt("Tutorial");

            // A tutorial count of 16 or more counts as finished. If the count is under 16 but the
            // wave is above 3, neither branch fires and the current clip keeps playing.
            if (tutorialCount < 16 && wave <= 3 && !tutorial)
            {
                tutorial = true;
                myAudio.clip = bgmSound[0];
                myAudio.Play();
                myAudio.loop = true;

                startMenu = false;
                gameOver = false;
            }
            else if(tutorialCount > 15 && !towerSetting)
            {
                towerSetting = true;
                myAudio.clip = bgmSound[5];
                myAudio.Play();
                myAudio.loop = true;

                startMenu = false;
                gameOver = false;
                tutorial = false;
            }
        }
        else if(battleStartCount == 1 && bgGamePlay != null)
        {
            tutorialCount = PlayerPrefs.GetInt("Tutorial");

            if (tutorialCount < 16 && wave <= 3 && !tutorial)
            {
                tutorial = true;
                myAudio.clip = bgmSound[0];
                myAudio.Play();
                myAudio.loop = true;

                startMenu = false;
                gameOver = false;
            }
            else if(tutorialCount > 15 && !gamePlay)
            {
                gamePlay = true;
                myAudio.clip = bgmSound[1];
                myAudio.Play();
                myAudio.loop = true;

                startMenu = false;
                gameOver = false;
                towerSetting = false;
                tutorial = false;
            }
        }

        stage = PlayerPrefs.GetInt("Stage");

        // Stages 10, 20, 30, 40 and 50 share one boss clip, and stage 60 has its own. Clearing win
        // there lets the win clip play again later.
        if (gamePlay && !bossWave)
        {
            if(stage == 10 || stage == 20 || stage == 30 || stage == 40 || stage == 50)
            {
                bossWave = true;
                myAudio.clip = bgmSound[3];
                myAudio.Play();
                myAudio.loop = true;
            }
            else if(stage == 60)
            {
                bossWave = true;
                myAudio.clip = bgmSound[4];
                myAudio.Play();
                myAudio.loop = true;
                win = false;
            }
        }

        // On the stage after a boss stage, clearing gamePlay lets the battleStartCount == 1 branch
        // replay the battle track on a later frame.
        if (gamePlay && bossWave)
        {
            if (stage == 11 || stage == 21 || stage == 31 || stage == 41 || stage == 51)
            {
                bossWave = false;
                gamePlay = false;
            }
        }

        // The game-over and win clips play once with loop off. Their flags stay set while their
        // background exists, so the clip does not restart each frame.
        if(bgGameOver != null && !gameOver) 
        {
            gameOver = true;
            myAudio.clip = bgmSound[2];
            myAudio.Play();
            myAudio.loop = false;

            gamePlay = false;
            bossWave = false;
            towerSetting = false;
            tutorial = false;
        }

        if (bgWin != null && !win)
        {
            win = true;
            myAudio.clip = bgmSound[7];
            myAudio.Play();
            myAudio.loop = false;

            startMenu = false;
            gameOver = false;
            gamePlay = false;
            bossWave = false;
            towerSetting = false;
        }
    }
}
