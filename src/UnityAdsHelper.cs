/*
 * Shows rewarded video ads through Unity Ads. Start initializes the SDK with the Android ID. When
 * the rewardedVideo placement is ready, ShowRewardedAd plays it, and the result callback closes
 * the ads popup, grants coins, resumes music and saves prefs.
 */
using UnityEngine.Advertisements;


public class UnityAdsHelper : Singleton<UnityAdsHelper>
{

    private const string ios_game_id = "YOUR_IOS_GAME_ID";
    private const string android_game_id = "YOUR_ANDROID_GAME_ID";
    private const string rewarded_video_id = "rewardedVideo";

    // Start is called before the first frame update
    void Start()
    {
        Initialize();

    }

    private void Initialize()
    {
        Advertisement.Initialize(android_game_id);
    }

    public void ShowRewardedAd()
    {
        // If the placement is not ready, nothing plays and no callback runs, so the ads popup
        // stays open.
        if (Advertisement.IsReady(rewarded_video_id))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show(rewarded_video_id, options);
        }

    }

    void HandleShowResult(ShowResult result)
    {
        switch(result)
        {
            case ShowResult.Finished:

                UnityEngine.Debug.Log("The ad was successfully shown.");
                ReinforceUI.getInstance.CloseAdsPopup();

                CoinManager.getInstance.WatchedAds();

                SoundManager.getInstance.ResumeBgm();
                KeyManager.getInstance.SaveAllPrefs();

                break;
            // A skipped ad is treated the same as a finished one, so WatchedAds still runs.
            case ShowResult.Skipped:

                UnityEngine.Debug.Log("The ad was skipped before reaching the end.");

                ReinforceUI.getInstance.CloseAdsPopup();

                CoinManager.getInstance.WatchedAds();

                SoundManager.getInstance.ResumeBgm();
                KeyManager.getInstance.SaveAllPrefs();

                break;
            // Only logs; the popup and the music are left as they were.
            case ShowResult.Failed:

                UnityEngine.Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
