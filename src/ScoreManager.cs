/*
 * Keeps a running score that adds a fixed award for each reinforce event code. After every change
 * it shows the score with group separators and writes it to PlayerPrefs through SaveDataManager.
 * StartScoreManager loads the saved score once and keeps whichever of the saved and current values
 * is higher.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : Singleton<ScoreManager>
{
    // 강화 성공 시 획득 포인트 (50_Point)
    private const int ENCHANT_SUCCESS_POINT = 50;
    // 강화 실패 시 획득 포인트 (30_Point)
    private const int ENCHANT_FAIL_POINT = 30;
    // 강화 완료 시 획득 포인트 (1000_Point)
    private const int ENCHANT_FINISH_POINT = 1000;

    public GameObject scoreUI;
    public int totalScore;

    public void StartScoreManager()
    {
        SetSavedScore();
    }

    public int GetTotalScore()
    {
        return totalScore;
    }

    public void ChangeTotalScore(int eventNum)
    {
        // Codes 0, 1 and 2 add the success, fail and finish points. Any other code adds nothing
        // but still refreshes the label and re-saves.
        switch(eventNum)
        {
            case 0:
                totalScore += ENCHANT_SUCCESS_POINT;
                break;
            case 1:
                totalScore += ENCHANT_FAIL_POINT;
                break;
            case 2:
                totalScore += ENCHANT_FINISH_POINT;
                break;
        }
            
        UpdateScoreUI(totalScore);
        SaveScore(totalScore);
    }

    private void UpdateScoreUI(int score) 
    {
        // The format groups digits with the current culture's separator and prints zero as 0, so
        // 1250 shows as 1,250 in an English culture.
        scoreUI.GetComponent<Text>().text = string.Format("{0:#,###0}", score);
    }

    //스코어 업데이트및 세이브하는 함수
    public void SaveScore(int data)
    {
        Singleton<SaveDataManager>.getInstance.SaveDataToPrefs("ZALLAREL_SCR", data);
    }

    public void SaveNowScore()
    {
        Singleton<SaveDataManager>.getInstance.SaveDataToPrefs("ZALLAREL_SCR", totalScore);
    }

    private void SetSavedScore()
    {
        // GetInt returns 0 for a missing key, so with no saved score the current total stays as it
        // is.
        int savedScore = PlayerPrefs.GetInt("ZALLAREL_SCR");
        
        if(savedScore > totalScore)
        {
            totalScore = savedScore;
        }

        UpdateScoreUI(totalScore);
    }

    // 랭킹 팝업 버튼 클릭 이벤트
    public void OnClickRankBtn()
    {
        // AppleLeaderboardManager에 위임.
        Singleton<AppleLeaderboardManager>.getInstance.StartLeaderboard(totalScore);
        Debug.Log("Rank Button Clicked");
    }

    public void SaveAndUpdateScore() 
    {
        SaveNowScore();
        UpdateScoreUI(totalScore);
    }

    public void UpdateScore() 
    {
        UpdateScoreUI(totalScore);
    }
}
