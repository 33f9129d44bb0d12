/*
 * Runs the freeze, lightning and meteor tap-to-cast skills and the mana bar that pays for them.
 * Start unlocks skills from the saved wave, loads or seeds skill stats and mana in PlayerPrefs,
 * and sets the skill buttons to their idle sprites. Each frame, Update regenerates mana and
 * redraws the bar, matches button sprites to the armed flags, and casts the armed skill on a
 * first-finger tap inside a box around the camera. It then sets each button's interactability from
 * mana and saves mana. The public skill methods arm one skill at a time, and while a skill is
 * armed the pet canvases and the menu and settings buttons are switched off.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillPlayerManager : MonoBehaviour {
    private AudioSource buttonSound;

    public GameObject LightningLock;
    public GameObject FreezeLock;
    public GameObject MeteorLock;
    /// <summary>
    /// Loaded from the FreezeSkillTimer key, or seeded from startTimeFreeze and saved when that key
    /// is absent; the lightning and meteor attack pairs below follow the same rule with their own
    /// keys.
    /// </summary>
    public float timeFreeze; 
    public float startTimeFreeze; 
    public float lightningAttack;
    public float startLightningAttack;
    public float meteorAttack;
    public float startMeteorAttack;

    public Image BarMpFill; //bar mp
    /// <summary>
    /// Current mana: restored from the BarMp key in Start, raised by MagicbarManager, lowered by
    /// each cast and saved back every frame by Update.
    /// </summary>
    public float barMp; //default 0
    public float barMpMax = 10f; //default 10
    /// <summary>
    /// Mana as a fraction of barMpMax for the fill image, e.g. 4 / 10 = 0.4.
    /// </summary>
    public float currentBarMp; //default 0

    public float lightningSkillCost;
    public float freezeSkillCost;
    public float meteorSkillCost;
    public GameObject ButtonSkillLightning;
    public GameObject ButtonSkillFreeze;
    public GameObject ButtonSkillMeteor;
    /// <summary>
    /// Each sprite array uses index 0 for the armed look and index 1 for the idle look, so each
    /// needs at least two entries.
    /// </summary>
    public Sprite[] ButtonSpriteLightning;
    public Sprite[] ButtonSpriteFreeze;
    public Sprite[] ButtonSpriteMeteor;

    /// <summary>
    /// The public skill methods keep at most one of these armed flags set; a true flag makes the
    /// next in-box tap cast that skill.
    /// </summary>
    public bool lightningSkill; // default disable
    public Rigidbody2D LightningAttackSkill;
    public bool freezeSkill; // default disable
    public Rigidbody2D FreezingAttackSkill;
    public bool meteorSkill; //default disable
    public GameObject MeteorAttackSkill;
    public GameObject AlertNotAttackArea;

    /// <summary>
    /// Unlock flags read back from PlayerPrefs; a value of 1 hides the matching lock overlay, and
    /// any other value leaves it shown.
    /// </summary>
    public int meteorOpen;
    public int freezeOpen;
    public int lightningOpen;

    private GameObject ButtonMenu;
    private GameObject ButtonSettingOpen;
    private int wave;
    private int battle;

    /// <summary>
    /// Working copies of three saved use counters, reloaded from PlayerPrefs before each increment.
    /// </summary>
    private float useSkillMagic25x;
    private float useSkillMagic100x;
    private float useSkillMagic250x;

    void Start() {
        buttonSound = GetComponent<AudioSource>();

        // Unlocks are written before being read back, so a flag stays 1 once its wave threshold
        // has been reached. Example: Wave 12 sets meteor and freeze, while lightning opens only
        // from wave 41 or from a flag saved earlier.
        wave = PlayerPrefs.GetInt("Wave");

        if (wave >= 4)
        {
            PlayerPrefs.SetInt("MeteorSkillOpen", 1);
        }
        if (wave >= 11)
        {
            PlayerPrefs.SetInt("FreezeSkillOpen", 1);
        }
        if (wave >= 41)
        {
            PlayerPrefs.SetInt("LightningSkillOpen", 1);
        }

        meteorOpen = PlayerPrefs.GetInt("MeteorSkillOpen");
        freezeOpen = PlayerPrefs.GetInt("FreezeSkillOpen");
        lightningOpen = PlayerPrefs.GetInt("LightningSkillOpen");

        if (meteorOpen == 1)
        {
            MeteorLock.SetActive(false);
        }
        if (freezeOpen == 1)
        {
            FreezeLock.SetActive(false);
        }
        if (lightningOpen == 1)
        {
            LightningLock.SetActive(false);
        }
        
        // Looked up by name once here; DisableCanvasPet and EnableCanvasPet need both objects to
        // exist and to carry a Button component.
        ButtonMenu = GameObject.Find("ButtonMenu");
        ButtonSettingOpen = GameObject.Find("ButtonSettingOpen");

        // A saved value wins over the inspector start value; the start value is used, and saved,
        // only when the key is absent.
        if (PlayerPrefs.HasKey("FreezeSkillTimer"))
        {
            timeFreeze = PlayerPrefs.GetFloat("FreezeSkillTimer");
        }
        else
        {
            timeFreeze = startTimeFreeze;
            PlayerPrefs.SetFloat("FreezeSkillTimer", timeFreeze);
        }

        if (PlayerPrefs.HasKey("LightningSkillAttack"))
        {
            lightningAttack = PlayerPrefs.GetFloat("LightningSkillAttack");
        }
        else
        {
            lightningAttack = startLightningAttack;
            PlayerPrefs.SetFloat("LightningSkillAttack", lightningAttack);
        }

        if (PlayerPrefs.HasKey("MeteorSkillAttack"))
        {
            meteorAttack = PlayerPrefs.GetFloat("MeteorSkillAttack");
        }
        else
        {
            meteorAttack = startMeteorAttack;
            PlayerPrefs.SetFloat("MeteorSkillAttack", meteorAttack);
        }
        
        if (PlayerPrefs.HasKey("BarMp")) //if mp value exist
        {
            barMp = PlayerPrefs.GetFloat("BarMp");
        }
        else //if mp never save
        {
            // With no saved mana, the bar starts full.
            barMp = barMpMax;
            PlayerPrefs.SetFloat("BarMp", barMp);
        }
        
        // The maximum is written on every Start, so the saved value always follows barMpMax as set
        // on this component.
        PlayerPrefs.SetFloat("BarMpMax", barMpMax);

        // Index 1 is the idle sprite; after this, SpriteButtonManager rewrites these sprites every
        // frame.
        ButtonSkillFreeze.GetComponent<Image>().sprite = ButtonSpriteFreeze[1];
        ButtonSkillLightning.GetComponent<Image>().sprite = ButtonSpriteLightning[1];
        ButtonSkillMeteor.GetComponent<Image>().sprite = ButtonSpriteMeteor[1];
    }

    void Update()
    {
        // Mana and sprites update before the tap is handled, so a flag cleared by a cast this
        // frame shows as idle on the next frame.
        MagicbarManager();
        SpriteButtonManager();

        // Only the first finger is read, and only on the frame it touches down, so dragging or a
        // second finger does not cast.
        if (Input.touchCount > 0) {
            Vector3 cameraPos = Camera.main.transform.position;
            Touch myTouch = Input.GetTouch(0);
            Vector2 touchPos = Camera.main.ScreenToWorldPoint(myTouch.position);

            // The arming methods clear the other two flags, so normally only one of the three
            // blocks below runs per tap.
            if (myTouch.phase == TouchPhase.Began) {
                if (freezeSkill)
                {
                    // The tap must fall inside a box around the camera: x within 2.2 of its
                    // centre, y from 3.5 below (3 for the other two skills) to 3.2 above. Example:
                    // with the camera at (0,0), a tap at (1, -3.2) casts freeze but falls outside
                    // the lightning and meteor box.
                    if (touchPos.y > cameraPos.y - 3.5f && touchPos.y < cameraPos.y + 3.2f && touchPos.x > cameraPos.x - 2.2f && touchPos.x < cameraPos.x + 2.2f)
                    {
                        Object.Instantiate(FreezingAttackSkill, touchPos, Quaternion.identity);
                        // Cost is not rechecked here; arming required barMp >= cost, and within
                        // this class mana only rises until the tap.
                        barMp -= freezeSkillCost;
                        // Clearing the flag and restoring the pet canvases ends the armed state
                        // after one cast.
                        freezeSkill = false;
                        EnableCanvasPet();

                        //UseSkillStatus
                        useSkillMagic25x = PlayerPrefs.GetFloat("UseSkillMagic25x");
                        useSkillMagic100x = PlayerPrefs.GetFloat("UseSkillMagic100x");
                        useSkillMagic250x = PlayerPrefs.GetFloat("UseSkillMagic250x");
                        useSkillMagic25x += 1;
                        useSkillMagic100x += 1;
                        useSkillMagic250x += 1;
                        PlayerPrefs.SetFloat("UseSkillMagic25x", useSkillMagic25x);
                        PlayerPrefs.SetFloat("UseSkillMagic100x", useSkillMagic100x);
                        PlayerPrefs.SetFloat("UseSkillMagic250x", useSkillMagic250x);
                    }
                    else
                    {
                        // A tap outside the box shows an alert for 0.7 s and leaves the skill
                        // armed, so the player can tap again.
                        GameObject alert = Instantiate(AlertNotAttackArea, touchPos, Quaternion.identity);
                        Destroy(alert, 0.7f);
                    }
                }

                if (lightningSkill)
                {
                    if (touchPos.y > cameraPos.y - 3f && touchPos.y < cameraPos.y + 3.2f && touchPos.x > cameraPos.x - 2.2f && touchPos.x < cameraPos.x + 2.2f)
                    {
                        // The spawned prefab must carry a BeamManager, whose atkBeam takes the
                        // loaded lightning attack.
                        Object.Instantiate(LightningAttackSkill, touchPos, Quaternion.identity).GetComponent<BeamManager>().atkBeam = lightningAttack;
                        barMp -= lightningSkillCost;
                        lightningSkill = false;
                        EnableCanvasPet();

                        //UseSkillStatus
                        useSkillMagic25x = PlayerPrefs.GetFloat("UseSkillMagic25x");
                        useSkillMagic100x = PlayerPrefs.GetFloat("UseSkillMagic100x");
                        useSkillMagic250x = PlayerPrefs.GetFloat("UseSkillMagic250x");
                        useSkillMagic25x += 1;
                        useSkillMagic100x += 1;
                        useSkillMagic250x += 1;
                        PlayerPrefs.SetFloat("UseSkillMagic25x", useSkillMagic25x);
                        PlayerPrefs.SetFloat("UseSkillMagic100x", useSkillMagic100x);
                        PlayerPrefs.SetFloat("UseSkillMagic250x", useSkillMagic250x);
                    }
                    else {
                        GameObject alert = Instantiate(AlertNotAttackArea, touchPos, Quaternion.identity);
                        Destroy(alert, 0.7f);
                    }
                }

                if (meteorSkill)
                {
                    if (touchPos.y > cameraPos.y - 3f && touchPos.y < cameraPos.y + 3.2f && touchPos.x > cameraPos.x - 2.2f && touchPos.x < cameraPos.x + 2.2f)
                    {
                        // The meteor prefab also needs a BeamManager, which takes meteorAttack as
                        // its attack.
                        Object.Instantiate(MeteorAttackSkill, touchPos, Quaternion.identity).GetComponent<BeamManager>().atkBeam = meteorAttack;
                        barMp -= meteorSkillCost;
                        meteorSkill = false;
                        EnableCanvasPet();

                        //UseSkillStatus
                        useSkillMagic25x = PlayerPrefs.GetFloat("UseSkillMagic25x");
                        useSkillMagic100x = PlayerPrefs.GetFloat("UseSkillMagic100x");
                        useSkillMagic250x = PlayerPrefs.GetFloat("UseSkillMagic250x");
                        useSkillMagic25x += 1;
                        useSkillMagic100x += 1;
                        useSkillMagic250x += 1;
                        PlayerPrefs.SetFloat("UseSkillMagic25x", useSkillMagic25x);
                        PlayerPrefs.SetFloat("UseSkillMagic100x", useSkillMagic100x);
                        PlayerPrefs.SetFloat("UseSkillMagic250x", useSkillMagic250x);
                    }
                    else {
                        GameObject alert = Instantiate(AlertNotAttackArea, touchPos, Quaternion.identity);
                        Destroy(alert, 0.7f);
                    }
                }
            }
        }
        
        // Like the tap handlers, a button is on once the mana covers its cost.
        if (barMp >= freezeSkillCost) //mana is enough
        {
            ButtonSkillFreeze.GetComponent<Button>().interactable = true;
        }
        else //mana not enough
        {
            ButtonSkillFreeze.GetComponent<Button>().interactable = false;
        }

        if (barMp >= lightningSkillCost) //mana is enough
        {
            ButtonSkillLightning.GetComponent<Button>().interactable = true;
        }
        else //mana not enough
        {
            ButtonSkillLightning.GetComponent<Button>().interactable = false;
        }

        if (barMp >= meteorSkillCost) //mana is enough
        {
            ButtonSkillMeteor.GetComponent<Button>().interactable = true;
        }
        else //mana not enough
        {
            ButtonSkillMeteor.GetComponent<Button>().interactable = false;
        }

        // Saved every frame, so the next Start resumes from the current mana.
        PlayerPrefs.SetFloat("BarMp", barMp);
    }

    /// <summary>
    /// Shows sprite 0 on a button while its skill is armed and sprite 1 otherwise.
    /// </summary>
    void SpriteButtonManager()
    {
        if (freezeSkill)
        {
            ButtonSkillFreeze.GetComponent<Image>().sprite = ButtonSpriteFreeze[0];
        }
        else
        {
            ButtonSkillFreeze.GetComponent<Image>().sprite = ButtonSpriteFreeze[1];
        }

        if (lightningSkill)
        {
            ButtonSkillLightning.GetComponent<Image>().sprite = ButtonSpriteLightning[0];
        }
        else
        {
            ButtonSkillLightning.GetComponent<Image>().sprite = ButtonSpriteLightning[1];
        }

        if (meteorSkill)
        {
            ButtonSkillMeteor.GetComponent<Image>().sprite = ButtonSpriteMeteor[0];
        }
        else
        {
            ButtonSkillMeteor.GetComponent<Image>().sprite = ButtonSpriteMeteor[1];
        }
    }

    void MagicbarManager()
    {
        // Mana regenerates only while the saved Battle value is above zero.
        battle = PlayerPrefs.GetInt("Battle");

        if (battle > 0 && barMp < barMpMax)
        {
            // Adds 0.3 mana per second regardless of frame rate, so going from empty to a max of
            // 10 takes about 33 s. The check comes before the add, so mana can pass barMpMax by
            // one frame's increment.
            barMp += 0.3f * Time.deltaTime;
        }

        currentBarMp = barMp / barMpMax;
        // BarMpFill is already an Image; this reads the Image on the same object to set its fill.
        BarMpFill.GetComponent<Image>().fillAmount = currentBarMp;
    }

    /// <summary>
    /// Button handler: plays the click, then arms lightning if it is not armed and mana covers its
    /// cost, clearing the other two skills. Otherwise it disarms lightning, which covers both
    /// pressing an armed button and pressing with too little mana.
    /// </summary>
    public void LightningSkill()
    {
        buttonSound.Play();

        if (lightningSkill == false && barMp >= lightningSkillCost)
        {
            lightningSkill = true;
            freezeSkill = false;
            meteorSkill = false;
            DisableCanvasPet();
        }
        else {
            lightningSkill = false;
            EnableCanvasPet();
        }
    }

    /// <summary>
    /// Same toggle for freeze. Switching straight from another armed skill leaves the canvases
    /// disabled, because only the arming branch runs.
    /// </summary>
    public void FreezeSkill()
    {
        buttonSound.Play();

        if (freezeSkill == false && barMp >= freezeSkillCost)
        {
            freezeSkill = true;
            lightningSkill = false;
            meteorSkill = false;
            DisableCanvasPet();
        }
        else {
            freezeSkill = false;
            EnableCanvasPet();
        }
    }

    /// <summary>
    /// Same toggle for meteor, checked against meteorSkillCost.
    /// </summary>
    public void MeteorSkill()
    {
        buttonSound.Play();

        if (meteorSkill == false && barMp >= meteorSkillCost)
        {
            meteorSkill = true;
            lightningSkill = false;
            freezeSkill = false;
            DisableCanvasPet();
        }
        else {
            meteorSkill = false;
            EnableCanvasPet();
        }
    }

    /// <summary>
    /// Turns off the Canvas on every object tagged Canvas Pet, each of which must have one, and
    /// disables the menu and settings Button components while a skill waits for a tap.
    /// </summary>
    private void DisableCanvasPet()
    {
        GameObject[] petCanvasArray = GameObject.FindGameObjectsWithTag("Canvas Pet");
        if (petCanvasArray != null)
        {
            for (int i = 0; i < petCanvasArray.Length; i++)
            {
                petCanvasArray[i].GetComponent<Canvas>().enabled = false;
            }
        }
        ButtonMenu.GetComponent<Button>().enabled = false;
        ButtonSettingOpen.GetComponent<Button>().enabled = false;
    }

    /// <summary>
    /// Reverses DisableCanvasPet; it runs after a cast and whenever a skill method takes its disarm
    /// branch.
    /// </summary>
    private void EnableCanvasPet()
    {
        GameObject[] petCanvasArray = GameObject.FindGameObjectsWithTag("Canvas Pet");
        if (petCanvasArray != null)
        {
            for (int i = 0; i < petCanvasArray.Length; i++)
            {
                petCanvasArray[i].GetComponent<Canvas>().enabled = true;
            }
        }
        ButtonMenu.GetComponent<Button>().enabled = true;
        ButtonSettingOpen.GetComponent<Button>().enabled = true;
    }
}
