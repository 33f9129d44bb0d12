/*
 * Pet icon that loads the pet's level and base power from PlayerPrefs, seeding them with 1 and
 * startPowerPet on first run. Each frame it rebuilds powerPet as the stored power plus bonuses
 * from level, grade and three global percentages. The grade also picks the star sprite shown on
 * the icon. PetStatusBoard copies these figures, including the bonus-inclusive power, to the
 * StatusBoard found by name. Each bonus is cached and recomputed only when its input changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonIconPet : MonoBehaviour
{
    public string namePet;
    public int classPet;
    public int levelPet = 1;
    public string keyPetLevel;
    public int levelCurrently;
    [HideInInspector]
    public float levelPetBonusAttack;
    public float gradePet;
    public string keyPetGrade;
    // Grade Round///////
    public Image StarGrade;
    /// <summary>
    /// Indexed by grade minus one; showing grades 1 through 18 takes 18 sprites.
    /// </summary>
    public Sprite[] starGrade;
    public float startPowerPet;
    public float powerPet;
    public string keyPetPower;
    public float lvUpAtkPower;
    public float speedPet;
    public string skillInfo;
    GameObject StatusBoardSelect;
    public float percentageMonsterAttackBoost;
    public float percentageMonsterAttackBoostTemp;
    public float skillboostBonusAttack;
    public float percentageMonsterAttackBoostWithGem;
    public float percentageMonsterAttackBoostWithGemTemp;
    public float skillboostWithGemBonusAttack;
    public float percentageTryAgain;
    public float percentageTryAgainTepm;
    public float tryAgainBonusAttack;

    // Start is called before the first frame update
    void Start()
    {
        // Writing defaults here lets later reads find the keys; a missing power key would make
        // GetFloat return 0.
        if (PlayerPrefs.HasKey(keyPetLevel))
        {
            levelPet = PlayerPrefs.GetInt(keyPetLevel);
        }
        else
        {
            levelPet = 1;
            PlayerPrefs.SetInt(keyPetLevel, levelPet);
        }

        if (PlayerPrefs.HasKey(keyPetPower))
        {
            powerPet = PlayerPrefs.GetFloat(keyPetPower);
        }
        else
        {
            powerPet = startPowerPet;
            PlayerPrefs.SetFloat(keyPetPower, powerPet);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.HasKey(keyPetLevel))
        {
            levelPet = PlayerPrefs.GetInt(keyPetLevel);
        }

        if (PlayerPrefs.HasKey(keyPetPower))
        {
            // This stored value is the base; BonusAttackPet then overwrites powerPet with base
            // plus bonuses, so powerPet never accumulates across frames.
            powerPet = PlayerPrefs.GetFloat(keyPetPower);
        }

        BonusAttackPet();

        // Grade is read after BonusAttackPet, so a new grade updates the star sprite one frame
        // before it changes the bonus.
        if (PlayerPrefs.HasKey(keyPetGrade))
        {
            gradePet = PlayerPrefs.GetFloat(keyPetGrade);
        }

        // Grades of 1 and below show the first star; a fractional grade or one above 18 matches no
        // branch and leaves the sprite as it was.
        if (gradePet <= 1)
        {
            StarGrade.GetComponent<Image>().sprite = starGrade[0];
        }
        else if (gradePet == 2)
        {
            StarGrade.GetComponent<Image>().sprite = starGrade[1];
        }
        else if (gradePet == 3)
        {
            StarGrade.GetComponent<Image>().sprite = starGrade[2];
        }
        else if (gradePet == 4)
        {
            StarGrade.GetComponent<Image>().sprite = starGrade[3];
        }
        else if (gradePet == 5)
        {
            StarGrade.GetComponent<Image>().sprite = starGrade[4];
        }
        else if (gradePet == 6)
        {
            StarGrade.GetComponent<Image>().sprite = starGrade[5];
        }
        else if (gradePet == 7)
        {
            StarGrade.GetComponent<Image>().sprite = starGrade[6];
        }
        else if (gradePet == 8)
        {
            StarGrade.GetComponent<Image>().sprite = starGrade[7];
        }
        else if (gradePet == 9)
        {
            StarGrade.GetComponent<Image>().sprite = starGrade[8];
        }
        else if (gradePet == 10)
        {
            StarGrade.GetComponent<Image>().sprite = starGrade[9];
        }
        else if (gradePet == 11)
        {
            StarGrade.GetComponent<Image>().sprite = starGrade[10];
        }
        else if (gradePet == 12)
        {
            StarGrade.GetComponent<Image>().sprite = starGrade[11];
        }
        else if (gradePet == 13)
        {
            StarGrade.GetComponent<Image>().sprite = starGrade[12];
        }
        else if (gradePet == 14)
        {
            StarGrade.GetComponent<Image>().sprite = starGrade[13];
        }
        else if (gradePet == 15)
        {
            StarGrade.GetComponent<Image>().sprite = starGrade[14];
        }
        else if (gradePet == 16)
        {
            StarGrade.GetComponent<Image>().sprite = starGrade[15];
        }
        else if (gradePet == 17)
        {
            StarGrade.GetComponent<Image>().sprite = starGrade[16];
        }
        else if (gradePet == 18)
        {
            StarGrade.GetComponent<Image>().sprite = starGrade[17];
        }
    }

    public void PetStatusBoard()
    {
        // The board is looked up by object name on every call, and the copied values are a
        // snapshot taken at that moment.
        StatusBoardSelect = GameObject.Find("StatusBoardSelect");

        StatusBoardSelect.GetComponent<StatusBoard>().namePet = namePet;
        StatusBoardSelect.GetComponent<StatusBoard>().classPetNumb = classPet;
        StatusBoardSelect.GetComponent<StatusBoard>().levelPet = levelPet;
        StatusBoardSelect.GetComponent<StatusBoard>().gradePetNumb = gradePet;
        StatusBoardSelect.GetComponent<StatusBoard>().powerPet = powerPet;
        StatusBoardSelect.GetComponent<StatusBoard>().speedPet = speedPet;
        StatusBoardSelect.GetComponent<StatusBoard>().skillPet = skillInfo;
    }

    public float gradePetTemp, gradePetBonusAttack;
    private void BonusAttackPet()
    {
        // levelCurrently caches the level the bonus was built for; each level above 1 adds
        // lvUpAtkPower, e.g. level 4 with 15 gives 45.
        if(levelPet != levelCurrently)
        {
            powerPet = PlayerPrefs.GetFloat(keyPetPower);

            levelCurrently = levelPet;
            levelPetBonusAttack = (levelCurrently - 1) * lvUpAtkPower;
        }

        if(gradePetTemp != gradePet)
        {
            powerPet = PlayerPrefs.GetFloat(keyPetPower);

            // Each grade step above 1 adds 50 percent of the stored power, e.g. grade 3 on 200
            // gives 200; the power used is the one stored when the grade changed.
            gradePetBonusAttack = (powerPet * ((gradePet - 1) * 50) / 100);
            gradePetTemp = gradePet;
        }

        // A missing global key reads as 0, which recomputes this bonus to 0 if the cached
        // percentage was different.
        percentageTryAgainTepm = PlayerPrefs.GetFloat("PercentageMonsterAttackTryAgain");
        if (percentageTryAgainTepm != percentageTryAgain)
        {
            powerPet = PlayerPrefs.GetFloat(keyPetPower);

            percentageTryAgain = percentageTryAgainTepm;
            // For example, a stored power of 200 at 10 percent adds 20.
            tryAgainBonusAttack = (powerPet * percentageTryAgain) / 100;
        }

        percentageMonsterAttackBoostTemp = PlayerPrefs.GetFloat("PercentageMonsterAttackBoost");
        if (percentageMonsterAttackBoostTemp != percentageMonsterAttackBoost)
        {
            powerPet = PlayerPrefs.GetFloat(keyPetPower);

            percentageMonsterAttackBoost = percentageMonsterAttackBoostTemp;
            skillboostBonusAttack = (powerPet * percentageMonsterAttackBoostTemp) / 100;
        }

        percentageMonsterAttackBoostWithGemTemp = PlayerPrefs.GetFloat("PercentageMonsterAttackBoostWithGem");
        if (percentageMonsterAttackBoostWithGemTemp != percentageMonsterAttackBoostWithGem)
        {
            powerPet = PlayerPrefs.GetFloat(keyPetPower);

            percentageMonsterAttackBoostWithGem = percentageMonsterAttackBoostWithGemTemp;
            skillboostWithGemBonusAttack = (powerPet * percentageMonsterAttackBoostWithGemTemp) / 100;
        }

        powerPet = PlayerPrefs.GetFloat(keyPetPower);

        // Every bonus is taken from the stored base power, not stacked on the others, e.g. 200 +
        // 45 + 200 + 20 gives 465.
        powerPet = powerPet + levelPetBonusAttack + gradePetBonusAttack + skillboostBonusAttack + skillboostWithGemBonusAttack + tryAgainBonusAttack;
    }
}
