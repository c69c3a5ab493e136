/*
 * Simulates an enhancement table by pushing 100 items, one per tier index, from step 0 to step 10
 * while summing attempts and cost. Each attempt asks SetReinforceProbability for a success chance
 * built from the index's tier table, the current fail bonus and a special-stage penalty, and
 * SuccessReinforce then rolls against it. A failure grows bonusProbability by
 * FAIL_BONUS_PROBABILITY, and a success or a new item clears it. All state lives in instance
 * fields, so index, k and the bonus must be set before each probability lookup.
 */
using UnityEngine;

//강화 시뮬레이터 수치

public class EnchantSimulator : MonoBehaviour
{
    private static readonly int LEVEL1_PROBABILITY = 70;
    /// <summary>
    /// Static and writable: ResetBonusProbability overwrites it with 0.2, so during Simulation each
    /// failure adds 0.2 points, not the initial 1.
    /// </summary>
    private static float FAIL_BONUS_PROBABILITY = 1f;
    /// <summary>
    /// Subtracted in percentage points on every index ending in 9 (9, 19, ..., 99).
    /// </summary>
    private static readonly int SPECIAL_PENALTY = -5;

    /// <summary>
    /// index picks the tier table and the special stage, and k is the item's current step; they are
    /// fields because SetReinforceProbability reads index directly instead of taking it as an
    /// argument.
    /// </summary>
    int index;
    int consume;
    int count;
    /// <summary>
    /// probability and bonusProbability are percentage points, compared against a roll from 1 to
    /// 99.
    /// </summary>
    float probability;
    float bonusProbability;
    int k;

    /// <summary>
    /// Runs 100 items from level 0 to 10 and logs the total attempts and cost, at 300 per attempt.
    /// </summary>
    public void Simulation()
    {
        index = 0;
        count = 0;
        consume = 0;

        // index runs from 0 to 99, the tiers that SetReinforceProbability covers.
        while (index < 100)
        {
            k = 0;
            // ResetBonusProbability ignores its argument and only sets the per-failure step to
            // 0.2. ClearBonusProbability then zeroes the carried bonus so that one item's failures
            // don't raise the next item's chance.
            ResetBonusProbability(index);
            ClearBonusProbability();
            while (k < 10)
            {

                // Every attempt counts and costs the same whether it succeeds or fails; only a
                // success advances k, and the item is done when k reaches 10.
                SetReinforceProbability(k, false);
                if (SuccessReinforce())
                {
                    k++;
                    ClearBonusProbability();
                }
                else
                {
                    // Example: three failures at one step add 0.6 points to that step's chance
                    // until the next success.
                    AddFailBonulProbability();
                }
                count++;
                consume += ReinforceManager.ENCHANT_COST;
            }

            index++;
        }

        // With 100 items of 10 steps each, count is at least 1000.
        Debug.Log("COUNT : " + count + " / COST: " + consume);
    }


    /// <summary>
    /// Chooses one of eight tables by index: 0, 1 to 19, 20 to 39, 40 to 59, 60 to 79, 80 to 89, 90
    /// to 98, and 99. Within a table, the step weaponGrade 0 to 9 picks the base chance, which
    /// falls or stays flat as the steps rise. Every call logs its route. Worked case: index 19,
    /// step 0, after three failures gives 70 + 0.6 - 5 = 65.6.
    /// </summary>
    public void SetReinforceProbability(int weaponGrade, bool isSpecialStage)
    {
        if (index == 0)
        {
            Debug.Log("0 route");
            switch (weaponGrade)
            {
                case 0:
                    probability = 90;
                    break;
                case 1:
                    probability = 85;
                    break;
                case 2:
                    probability = 80;
                    break;
                case 3:
                    probability = 75;
                    break;
                case 4:
                    probability = 70;
                    break;
                case 5:
                    probability = 65;
                    break;
                case 6:
                    probability = 60;
                    break;
                case 7:
                    probability = 55;
                    break;
                case 8:
                    probability = 50;
                    break;
                case 9:
                    probability = 45;
                    break;
                default:
                    break;
            }
        }
        else if (index < 20)
        {
            Debug.Log("1 route");
            switch (weaponGrade)
            {
                case 0:
                    probability = 70;
                    break;
                case 1:
                    probability = 60;
                    break;
                case 2:
                    probability = 50;
                    break;
                case 3:
                    probability = 45;
                    break;
                case 4:
                    probability = 40;
                    break;
                case 5:
                    probability = 35;
                    break;
                case 6:
                    probability = 30;
                    break;
                case 7:
                    probability = 25;
                    break;
                case 8:
                    probability = 20;
                    break;
                case 9:
                    probability = 15;
                    break;
                default:
                    break;
            }
        }
        else if (index < 40)
        {
            Debug.Log("2 route");
            switch (weaponGrade)
            {
                case 0:
                    probability = 60;
                    break;
                case 1:
                    probability = 55;
                    break;
                case 2:
                    probability = 50;
                    break;
                case 3:
                    probability = 45;
                    break;
                case 4:
                    probability = 40;
                    break;
                case 5:
                    probability = 35;
                    break;
                case 6:
                    probability = 30;
                    break;
                case 7:
                    probability = 25;
                    break;
                case 8:
                    probability = 20;
                    break;
                case 9:
                    probability = 10;
                    break;
                default:
                    break;
            }
        }
        else if (index < 60)
        {
            Debug.Log("3 route");
            switch (weaponGrade)
            {
                case 0:
                    probability = 50;
                    break;
                case 1:
                    probability = 45;
                    break;
                case 2:
                    probability = 40;
                    break;
                case 3:
                    probability = 35;
                    break;
                case 4:
                    probability = 30;
                    break;
                case 5:
                    probability = 25;
                    break;
                case 6:
                    probability = 20;
                    break;
                case 7:
                    probability = 17;
                    break;
                case 8:
                    probability = 15;
                    break;
                case 9:
                    probability = 10;
                    break;
                default:
                    break;
            }
        }
        else if (index < 80)
        {
            Debug.Log("4 route");
            switch (weaponGrade)
            {
                case 0:
                    probability = 36;
                    break;
                case 1:
                    probability = 33;
                    break;
                case 2:
                    probability = 30;
                    break;
                case 3:
                    probability = 27;
                    break;
                case 4:
                    probability = 24;
                    break;
                case 5:
                    probability = 21;
                    break;
                case 6:
                    probability = 19;
                    break;
                case 7:
                    probability = 16;
                    break;
                case 8:
                    probability = 13;
                    break;
                case 9:
                    probability = 10;
                    break;
                default:
                    break;
            }
        }
        else if(index < 90)
        {
            Debug.Log("5 route");
            switch (weaponGrade)
            {
                case 0:
                    probability = 28;
                    break;
                case 1:
                    probability = 26;
                    break;
                case 2:
                    probability = 24;
                    break;
                case 3:
                    probability = 22;
                    break;
                case 4:
                    probability = 20;
                    break;
                case 5:
                    probability = 18;
                    break;
                case 6:
                    probability = 16;
                    break;
                case 7:
                    probability = 14;
                    break;
                case 8:
                    probability = 12;
                    break;
                case 9:
                    probability = 10;
                    break;
                default:
                    break;
            }
        }
        else if(index < 99)
        {
            Debug.Log("6 route");
            switch (weaponGrade)
            {
                case 0:
                    probability = 19;
                    break;
                case 1:
                    probability = 18;
                    break;
                case 2:
                    probability = 17;
                    break;
                case 3:
                    probability = 16;
                    break;
                case 4:
                    probability = 15;
                    break;
                case 5:
                    probability = 14;
                    break;
                case 6:
                    probability = 13;
                    break;
                case 7:
                    probability = 12;
                    break;
                case 8:
                    probability = 11;
                    break;
                case 9:
                    probability = 10;
                    break;
                default:
                    break;
            }
        }
        else if(index==99)
        {
            Debug.Log("7 route");
            switch (weaponGrade)
            {
                case 0:
                    probability = 10;
                    break;
                case 1:
                    probability = 10;
                    break;
                case 2:
                    probability = 10;
                    break;
                case 3:
                    probability = 10;
                    break;
                case 4:
                    probability = 10;
                    break;
                case 5:
                    probability = 10;
                    break;
                case 6:
                    probability = 10;
                    break;
                case 7:
                    probability = 10;
                    break;
                case 8:
                    probability = 10;
                    break;
                case 9:
                    probability = 10;
                    break;
                default:
                    break;
            }
        }

        // Each call first reassigns the base from the table, so the bonus is added once and never
        // compounds across attempts.
        probability += bonusProbability;

        // The isSpecialStage argument is replaced here by the index test, so the value a caller
        // passes has no effect.
        isSpecialStage = SetSpecialStage(index);

        if (isSpecialStage)
        {
            probability += SPECIAL_PENALTY;
        }
    }

    private bool SetSpecialStage(int swordIndex)
    {
        // True for indices ending in 9, such as 9, 19 and 99; index 99 therefore gets both the
        // flat 10 table and the penalty, a base of 5 before any bonus.
        if (swordIndex %10 == 9)
        {
            return true;
        }

        return false;
    }


    public void ResetProbability()
    {
        probability = LEVEL1_PROBABILITY;
    }

    /// <summary>
    /// Random.Range with int arguments returns 1 to 99, excluding 100, and success needs
    /// probability strictly above the roll. A chance of 90 therefore succeeds on rolls 1 to 89,
    /// which is 89 of 99 outcomes; a chance of 1 or less never succeeds, and 100 or more always
    /// does.
    /// </summary>
    public bool SuccessReinforce()
    {
        float percent = UnityEngine.Random.Range(1, 100);

        if (probability > percent)
        {
            return true;
        }
        else
        {
            return false;
        }
    }



    public void ResetBonusProbability(int swordIndex)
    {
        // Writes the shared static, so the step size stays 0.2 for every later call until
        // something changes it again.
        FAIL_BONUS_PROBABILITY = 0.2f;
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
