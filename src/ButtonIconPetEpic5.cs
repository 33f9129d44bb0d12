/*
 * Shows one pet's star grade and computes its current attack power from values saved in
 * PlayerPrefs under keys set in the Inspector. Start writes default level and base power when
 * missing. Each Update re-reads level and base power, lets BonusAttackPet rebuild powerPet from
 * the stored base plus cached bonuses, then reads the grade and picks the star sprite.
 * PetStatusBoard copies the results onto the StatusBoard of the object named StatusBoardSelect.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonIconPetEpic5 : MonoBehaviour
{
  public string namePet;
  /// <summary>
  /// levelCurrently is the level the cached level bonus was built for; at 0 it differs from any
  /// saved level, so the first BonusAttackPet call computes the bonus.
  /// </summary>
  public int classPet, levelCurrently, levelPet = 1;
  public string keyPetLevel;
  public float levelPetBonusAttack, gradePet;
  public string keyPetGrade;
  public Image StarGrade;
  public Sprite[] starGrade;
  public float startPowerPet, powerPet;
  public string keyPetPower;
  public float lvUpAtkPower, speedPet;
  public string skillInfo;
  GameObject StatusBoardSelect;
  public float percentageMonsterAttackBoost, percentageMonsterAttackBoostTemp, skillboostBonusAttack,
  percentageMonsterAttackBoostWithGem, percentageMonsterAttackBoostWithGemTemp, skillboostWithGemBonusAttack,
  percentageTryAgain, percentageTryAgainTepm, tryAgainBonusAttack, gradePetTemp, gradePetBonusAttack;
  // Start is called before the first frame update
  void Start()
  {
    // Missing keys are written with defaults (level 1, power startPowerPet), so later reads find a
    // value.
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
      powerPet = PlayerPrefs.GetFloat(keyPetPower);
    }

    BonusAttackPet();

    // The grade is read after BonusAttackPet, so a grade change reaches the power bonus on the
    // next frame.
    if (PlayerPrefs.HasKey(keyPetGrade))
    {
      gradePet = PlayerPrefs.GetFloat(keyPetGrade);
    }
    // Grades up to 1 use the first sprite and whole grades 2 to 18 use index grade - 1, so
    // starGrade needs 18 entries; any other value keeps the current sprite.
    if (gradePet <= 1)
    {
      StarGrade.GetComponent<Image>().sprite = starGrade[0];
    }
    else if(gradePet == 2)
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
    // The board's power field gets 0; the computed power appears in the skill text instead, as a
    // percentage.
    StatusBoardSelect.GetComponent<StatusBoard>().powerPet = 0;
    StatusBoardSelect.GetComponent<StatusBoard>().speedPet = speedPet;
    StatusBoardSelect.GetComponent<StatusBoard>().skillPet = "Reduce an enemy's HP by " + powerPet + "%";
  }

  /// <summary>
  /// Each bonus is recomputed only when its input changes and is kept in a field. The last step
  /// rebuilds powerPet from the stored base on every call, so the bonuses are added once and never
  /// pile up from frame to frame.
  /// </summary>
  void BonusAttackPet()
  {
    if (levelPet != levelCurrently)
    {
      powerPet = PlayerPrefs.GetFloat(keyPetPower);
      levelCurrently = levelPet;
      // Example: level 5 with lvUpAtkPower 2 gives (5 - 1) * 2 = 8.
      levelPetBonusAttack = (levelCurrently - 1) * lvUpAtkPower;
    }
    if (gradePetTemp != gradePet)
    {
      powerPet = PlayerPrefs.GetFloat(keyPetPower);
      // One point per grade above 1; grade 4 adds 3.
      gradePetBonusAttack = (gradePet - 1);
      gradePetTemp = gradePet;
    }
    // The three percentage bonuses are that percent of the stored base power read when the
    // percentage last changed; base 20 at 10 gives 2. A change of the base alone does not
    // recompute them.
    percentageTryAgainTepm = PlayerPrefs.GetFloat("PercentageMonsterAttackTryAgain");
    if (percentageTryAgainTepm != percentageTryAgain)
    {
      powerPet = PlayerPrefs.GetFloat(keyPetPower);
      percentageTryAgain = percentageTryAgainTepm;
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
    // Example: base 20, level bonus 8, grade bonus 3, boost bonus 2 and the others 0 give 33.
    powerPet = powerPet + levelPetBonusAttack + gradePetBonusAttack + skillboostBonusAttack + skillboostWithGemBonusAttack
      + tryAgainBonusAttack;
  }
}
