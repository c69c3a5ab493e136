/*
 * Holds the success chance for a reinforcement attempt and rolls against it.
 * SetReinforceProbability picks a base percentage from a table chosen by sword index and grade,
 * adds the bonus built up by AddFailBonulProbability, subtracts 2 on special stages and sends the
 * value to ReinforceUI. SuccessReinforce then compares a random roll with the stored value.
 */
using UnityEngine;

public class ProbabilityManager : Singleton<ProbabilityManager>
{
    /// <summary>
    /// Each table lists percentages for grades 0 to 9; tables for higher sword indexes start lower,
    /// down to a flat 10.
    /// </summary>
    private int[] probRoute0 = new int[] { 90, 85, 80, 75, 70, 65, 60, 55, 50, 45, };
    private int[] probRoute1 = new int[] { 70, 60, 50, 45, 40, 35, 30, 25, 20, 15 };
    private int[] probRoute2 = new int[] { 60, 55, 50, 45, 40, 35, 30, 25, 20, 10 };
    private int[] probRoute3 = new int[] { 50, 45, 40, 35, 30, 25, 20, 17, 15, 10 };
    private int[] probRoute4 = new int[] { 36, 33, 30, 27, 24, 21, 19, 16, 13, 10 };
    private int[] probRoute5 = new int[] { 28, 26, 24, 22, 20, 18, 16, 14, 12, 10 };
    private int[] probRoute6 = new int[] { 19, 18, 17, 16, 15, 14, 13, 12, 11, 10 };
    private int[] probRoute7 = new int[] { 10, 10, 10, 10, 10, 10, 10, 10, 10, 10 };

    private static readonly int SPECIAL_PENALTY = -2;

    private float probability;

    private float bonusProbability;

    /// <summary>
    /// The amount added to the bonus per failed attempt. It is static, starts at 1 and becomes 0.2
    /// after ResetBonusProbability.
    /// </summary>
    private static float FAIL_BONUS_PROBABILITY = 1f;
    /// <summary>
    /// 강화시 확률 책정
    /// </summary>
    public void SetReinforceProbability(int swordIndex, int weaponGrade, bool isSpecialStage)
    {
        // At grade 10 or above, probability keeps its previous value. For example, swordIndex 25
        // at grade 3 reads probRoute2[3] = 45; two failures at 0.2 raise it to 45.4, and a special
        // stage lowers it to 43.4.
        if (weaponGrade < 10)
        {
            if (swordIndex == 0)
            {
                probability = probRoute0[weaponGrade];
            }
            else if (swordIndex < 20)
            {
               
                probability = probRoute1[weaponGrade];
            }
            else if (swordIndex < 40)
            {
                probability = probRoute2[weaponGrade];
            }
            else if (swordIndex < 60)
            {
                probability = probRoute3[weaponGrade];
            }
            else if (swordIndex < 80)
            {
                probability = probRoute4[weaponGrade];
            }
            else if (swordIndex < 90)
            {
                probability = probRoute5[weaponGrade];
            }
            else if (swordIndex < 99)
            {
                probability = probRoute6[weaponGrade];
            }
            else if (swordIndex == 99)
            {
                probability = probRoute7[weaponGrade];
            }
            probability += bonusProbability;
        }

        if(isSpecialStage && weaponGrade < 10)
        {
            probability += SPECIAL_PENALTY;
        }

        Singleton<ReinforceUI>.getInstance.UpdateProbValue(probability); //UI 업데이트
    }

    /// <summary>
    /// 다음 단계 성공시 초기화
    /// </summary>
    public void ResetProbability(int swordIndex)
    {
        ClearBonusProbability();

        // Using grade 0 with no special stage recomputes the base chance after the bonus has been
        // cleared.
        SetReinforceProbability(swordIndex, 0, false);

        Singleton<ReinforceUI>.getInstance.UpdateProbValue(probability); //UI 업데이트

    }

    /// <summary>
    /// 강화 성공 여부
    /// </summary>
    public bool SuccessReinforce()
    {
        // The int overload returns 1 to 99, so a chance of 90 succeeds on rolls 1 to 89, which is
        // 89 of the 99 outcomes.
        float probValue = Random.Range(1, 100);

        if (probability > probValue)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 무기 바꾸며 보너스 확률 초기화
    /// </summary>
    public void ResetBonusProbability(int swordIndex)
    {
        // Only the per-failure step changes here; any bonus already accumulated stays until
        // ClearBonusProbability.
        FAIL_BONUS_PROBABILITY = 0.2f;

        Singleton<ReinforceUI>.getInstance.ResetBonusPercentValue(FAIL_BONUS_PROBABILITY); //FailUI 업데이트

    }

    public void AddFailBonulProbability()
    {
        bonusProbability += FAIL_BONUS_PROBABILITY;
    }

    public void ClearBonusProbability()
    {
        bonusProbability = 0f;
    }


}
