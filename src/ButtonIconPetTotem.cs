/*
 * Shows one totem pet's star grade and computes the speed buff percentage it gives, from values
 * saved in PlayerPrefs under keys set in the Inspector. Start writes default level, power and buff
 * percentage when missing. Each Update re-reads level and the stored percentage, lets
 * BonusPercentageBuffPet add level and grade bonuses, then reads the grade and sets the star
 * sprite. PetStatusBoard copies the results onto the StatusBoard of the object named
 * StatusBoardSelect.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonIconPetTotem : MonoBehaviour
{
  public string namePet;
  public int classPet, levelCurrently, levelPet = 1;
  public string keyPetLevel;
  public float levelPetBonusPercentage, gradePet;
  public string keyPetGrade;
  public Image StarGrade;
  public Sprite[] starGrade;
  public float startPowerPet, powerPet;
  public string keyPetPower;
  /// <summary>
  /// lvUpPercentageBuffSpeed is added to the buff percentage once per level above 1.
  /// </summary>
  public float lvUpAtkPower, lvUpPercentageBuffSpeed, percentageBuffSpeed;
  public string keyPercentageBuffSpeed;
  public float speedPet;
  public string skillInfo;
  GameObject StatusBoardSelect;
  /// <summary>
  /// bonusPercentageGradePet caches the grade bonus, and gradePetTemp holds the grade it was built
  /// for.
  /// </summary>
  public float percentageMonsterAttackBoost, percentageMonsterAttackBoostTemp, skillboostBonusAttack,
  percentageMonsterAttackBoostWithGem, percentageMonsterAttackBoostWithGemTemp, skillboostWithGemBonusAttack,
  percentageTryAgain, percentageTryAgainTepm, tryAgainBonusAttack, gradePetTemp, gradePetBonusAttack, bonusPercentageGradePet;
  // Start is called before the first frame update
  void Start()
  {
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
    // The buff percentage starts at 2 when nothing is saved yet.
    if (PlayerPrefs.HasKey(keyPercentageBuffSpeed))
    {
      percentageBuffSpeed = PlayerPrefs.GetFloat(keyPercentageBuffSpeed);
    }
    else
    {
      percentageBuffSpeed = 2;
      PlayerPrefs.SetFloat(keyPercentageBuffSpeed, percentageBuffSpeed);
    }
  }

  // Update is called once per frame
  void Update()
  {
    if (PlayerPrefs.HasKey(keyPetLevel))
    {
      levelPet = PlayerPrefs.GetInt(keyPetLevel);
    }
    // powerPet is read only in Start; each frame the stored percentage is reloaded here and then
    // raised by the bonus step.
    if (PlayerPrefs.HasKey(keyPercentageBuffSpeed))
    {
      percentageBuffSpeed = PlayerPrefs.GetFloat(keyPercentageBuffSpeed);
    }

    BonusPercentageBuffPet();

    // Read after the bonus step, so a grade change affects the percentage on the next frame.
    if (PlayerPrefs.HasKey(keyPetGrade))
    {
      gradePet = PlayerPrefs.GetFloat(keyPetGrade);
    }
    // Grades up to 1 use index 0 and whole grades 2 to 18 use grade - 1; other values keep the
    // current sprite.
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
    StatusBoardSelect = GameObject.Find("StatusBoardSelect");
    StatusBoardSelect.GetComponent<StatusBoard>().namePet = namePet;
    StatusBoardSelect.GetComponent<StatusBoard>().classPetNumb = classPet;
    StatusBoardSelect.GetComponent<StatusBoard>().levelPet = levelPet;
    StatusBoardSelect.GetComponent<StatusBoard>().gradePetNumb = gradePet;
    StatusBoardSelect.GetComponent<StatusBoard>().powerPet = powerPet;
    StatusBoardSelect.GetComponent<StatusBoard>().speedPet = speedPet;
    // The text shows the computed percentage followed by a fixed extra 5% when charged.
    StatusBoardSelect.GetComponent<StatusBoard>().skillPet = "Boosts Speed adjacent Pets " + percentageBuffSpeed + "%" +
      " and +" + 5 + "% when charged";
  }

  /// <summary>
  /// Rebuilds percentageBuffSpeed on each call from the stored value plus the cached level and
  /// grade bonuses, so they are added once and do not build up over frames.
  /// </summary>
  void BonusPercentageBuffPet()
  {
    if (levelPet != levelCurrently)
    {
      levelCurrently = levelPet;
      // Example: lvUpPercentageBuffSpeed 0.5 at level 3 gives (3 - 1) * 0.5 = 1.
      levelPetBonusPercentage = (levelCurrently - 1) * lvUpPercentageBuffSpeed;
      // The grade bonus below is taken again with the new level bonus.
      gradePetTemp = 0;
    }
    if (gradePetTemp != gradePet)
    {
      percentageBuffSpeed = PlayerPrefs.GetFloat(keyPercentageBuffSpeed);
      gradePetTemp = gradePet;
      // Each grade above 1 adds 10% of (level bonus + stored percentage). Example: level bonus 1,
      // stored 2, grade 4 gives 3 * 30 / 100 = 0.9, so the final percentage is 2 + 1 + 0.9 = 3.9.
      bonusPercentageGradePet = ((levelPetBonusPercentage + percentageBuffSpeed) * ((gradePet -1) *10)) / 100;
    }

    percentageBuffSpeed = PlayerPrefs.GetFloat(keyPercentageBuffSpeed);
    percentageBuffSpeed = percentageBuffSpeed + levelPetBonusPercentage + bonusPercentageGradePet;
  }
}
