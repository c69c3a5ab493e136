using UnityEngine;
using UnityEngine.SocialPlatforms;

public class AppleLeaderboardManager : Singleton<AppleLeaderboardManager> {
    bool isAuthenticatedToGameCenter;
    string leaderboardID = "com.onnongames.weaponshoprank";

    void Start() {
        AuthenticateToGameCenter();
    }
     
    public static void AuthenticateToGameCenter() {
#if UNITY_IOS
        if (!Social.localUser.authenticated) {
            Social.localUser.Authenticate(success => {
                if (success) {
                    Debug.Log("Authentication successful");
                } else {
                    Debug.Log("Authentication failed");
                }
            });
        } else {
            Debug.Log("Already authenticated!");
        }
#endif
    }
 
    public static void ReportScore(long score, string leaderboardID) {
#if UNITY_IOS
        Social.ReportScore(score, leaderboardID, success => {
            Debug.Log(success ? "Reported score successfully" : "Failed to report score");
        });
#endif
    }
 
    public static void ShowLeaderboard() {
#if UNITY_IOS
        Social.ShowLeaderboardUI();
#endif
    }

    public void StartLeaderboard(int score) {
        ReportScore(score, leaderboardID);
        ShowLeaderboard();
    }
}
