/*
 * Links the player to Google Play and Firebase and moves a three-field save record to and from the
 * database node userkeys/<user id>. Login runs Play Games authentication, waits for an ID token,
 * signs in to Firebase and stores the user id. One second later it loads the record into
 * zallarelKey, zallarelInt and zallarelScr and sets completeDataLoad. Saving gathers the try
 * count, total score and KeyManager key into the same fields. It writes them as JSON under that
 * user id and reports the result through firebaseSaveStauts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Firebase.Auth;
using Firebase.Database;
using Firebase.Extensions;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;

public class FBDataManager : Singleton<FBDataManager> {

    public enum FirebaseSaveStatus {
        /// <summary>
        /// SAVING shares the value 0 with NONE, so the two cannot be told apart.
        /// </summary>
        NONE, SAVING = NONE,
        SAVE_SUCCESS,
        SAVE_FAIL
    }
    public static FirebaseSaveStatus firebaseSaveStauts;
    public static bool completeDataLoad;

    /// <summary>
    /// JsonUtility serializes these public fields by name, so the JSON keys match the child names
    /// LoadDatabase reads back.
    /// </summary>
    private class ZallarelData {
        public string ZALLAREL_KEY;
        public string ZALLAREL_INT;
        public string ZALLAREL_SCR;

        public ZallarelData(string _zallarel_key, string _zallarel_int, string _zallarel_scr) {
            ZALLAREL_KEY = _zallarel_key;
            ZALLAREL_INT = _zallarel_int;
            ZALLAREL_SCR = _zallarel_scr;
        }

        public Dictionary<string, object> ToDictionary() {
            Dictionary<string, object> result = new Dictionary<string, object>();
            result["ZALLAREL_KEY"] = ZALLAREL_KEY;
            result["ZALLAREL_INT"] = ZALLAREL_INT;
            result["ZALLAREL_SCR"] = ZALLAREL_SCR;

            return result;
        }
    }
    
    public string zallarelKey = "";
    public string zallarelInt = "";
    public string zallarelScr = "";
    public string userIdstr;

    private FirebaseAuth auth;
    Firebase.FirebaseApp firebaseApp;
    DatabaseReference databaseReference;

    public static bool internetReachable;

    public void Awake() {
        // Both run in Awake; LoadDatabase and SaveToDatabase later use databaseReference, so
        // StartFirebase must have run before them.
        InitGooglePlay();
        StartFirebase();
    }


    private void StartFirebase() {
        firebaseApp = FirebaseDatabase.DefaultInstance.App;
        Firebase.Unity.Editor.FirebaseEditorExtensions.SetEditorDatabaseUrl(firebaseApp, "https://YOUR_FIREBASE_PROJECT_ID.firebaseio.com/");
        databaseReference = FirebaseDatabase.DefaultInstance.RootReference;

    }
    IEnumerator LoadDataCoroutine() {
        yield return new WaitForSeconds(1);
        LoadDatabase();
    }

    public void OnClickStartFBManager() {
        StartGoogleLogin();
        
    }
    
    void StartGoogleLogin() {
        InitGooglePlayService();
        Social.localUser.Authenticate((bool success) => {
            Debug.Log($"Google Login Result - {success}:{Social.localUser.userName}");
            if(!success) {
                return;
            }
            StartCoroutine(CoLogin());
        });
                
    }

    void InitGooglePlay() {
        // Only logs when dependencies are unavailable; startup continues either way.
        Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
            var dependencyStatus = task.Result;
            if (dependencyStatus != Firebase.DependencyStatus.Available) {
                // Firebase Unity SDK is not safe to use here. 
                Debug.LogWarning(string.Format(
                  "Could not resolve all Firebase dependencies: {0}", dependencyStatus));
            }
            return;
        });
    }

    void InitGooglePlayService() {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .RequestIdToken()
            .Build();

        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        // Google Play 게임 서비스 초기화
        PlayGamesPlatform.Activate();
    }

    IEnumerator CoLogin() {
        Debug.Log("Try to get Token...");
        // Token 이 Null 이여도 Activate가 완료 되기 전에 값이 가져와진다...
        while(string.IsNullOrEmpty((Social.localUser as PlayGamesLocalUser).GetIdToken())) {
            yield return null;
        }

        string token = (Social.localUser as PlayGamesLocalUser).GetIdToken();
        Debug.Log("Token received");

        auth = FirebaseAuth.DefaultInstance;
        Credential credential = GoogleAuthProvider.GetCredential(token, null);

        // ContinueWithOnMainThread lets the callback start a coroutine, which Unity allows only on
        // the main thread.
        auth.SignInWithCredentialAsync(credential).ContinueWithOnMainThread(task => {

            if (task.IsCompleted && !task.IsCanceled && !task.IsFaulted) {
                FirebaseUser newUser = task.Result;
                Debug.Log($"FirebaseUser:{newUser.UserId}\nEmail:{newUser.Email}");
                // userIdstr is set only here; SaveData does nothing until it is.
                userIdstr = newUser.UserId;
                StartCoroutine(LoadDataCoroutine());
                }
            return;

        });
     
    }

    public void SaveToFirebase() {
        if (CheckInternetReachable()) {
            // Local prefs are saved first, then the current try count, score and key are copied
            // into the three fields before upload.
            Singleton<KeyManager>.getInstance.SaveAllPrefs();
            GetInt();
            GetString();
            SaveData(zallarelKey, zallarelInt, zallarelScr);
        } else {
            // Offline, only the local prefs are written; nothing is queued for a later upload.
            internetReachable = false;
            Singleton<KeyManager>.getInstance.SaveAllPrefs();
            
            Debug.Log("==Can not Save: No Data or Wifi Network");
        }
    }

    public void SaveData(string key, string value1, string value2) {
        if (!string.IsNullOrEmpty(userIdstr)) {
            var zallarelData = new ZallarelData(key, value1, value2);
            var json = JsonUtility.ToJson(zallarelData);
            SaveToDatabase(userIdstr, json);
        } else {
            Debug.Log("User AuthID NULL");
        }
    }

    public void SaveToDatabase(string uid, string jsonData) {
        // SetRawJsonValueAsync replaces the whole user node; the callback records success or
        // failure in the static status for polling code.
        databaseReference.Child("userkeys").Child(uid).SetRawJsonValueAsync(jsonData).ContinueWithOnMainThread(task => {
            if (task.IsCompleted && !task.IsCanceled && !task.IsFaulted) {
                firebaseSaveStauts = FirebaseSaveStatus.SAVE_SUCCESS;
            } else {
                firebaseSaveStauts = FirebaseSaveStatus.SAVE_FAIL;
            }
        });
    }
    

    private void LoadDatabase() {
        databaseReference.Child("userkeys").Child(userIdstr).GetValueAsync().ContinueWith(task => {
            if (task.IsFaulted) {
                Debug.Log("Data Load Failed");
            }
            else if(task.IsCompleted) {
                DataSnapshot snapshot = task.Result;
                // If no record exists, the fields keep their values, yet completeDataLoad still
                // becomes true; a faulted load leaves it false.
                if(snapshot != null && snapshot.Exists) {
                    zallarelKey = snapshot.Child("ZALLAREL_KEY").Value.ToString();
                    zallarelInt = snapshot.Child("ZALLAREL_INT").Value.ToString();
                    zallarelScr = snapshot.Child("ZALLAREL_SCR").Value.ToString();
                }
                completeDataLoad = true;
            }
        });
    }

    public string GetDataKey() {
        return zallarelKey;
    }

    /// <summary>
    /// Returns -1 when no value was loaded; a loaded string such as "12" parses to 12, and
    /// non-numeric text makes Int32.Parse throw.
    /// </summary>
    public int GetDataValue1() {
        int value1num = -1;
        if (!String.IsNullOrEmpty(zallarelInt) ) {
            value1num = Int32.Parse(zallarelInt);
        }
        Debug.Log("=======zallarelInt : " + zallarelInt);
        return value1num;
    }

    /// <summary>
    /// Same rule as GetDataValue1, applied to the score field.
    /// </summary>
    public int GetDataValue2() {
        int value2num = -1;
        if (!String.IsNullOrEmpty(zallarelScr)) {
            value2num = Int32.Parse(zallarelScr);
        }
        return value2num;
    }

    public bool CheckInternetReachable() {
        // Checks only the device's network reachability, not whether the database answers.
        if(Application.internetReachability == NetworkReachability.NotReachable) {
            Debug.Log("==No Data or Wifi Network");
            internetReachable = false;
            return false;
        } else {
            internetReachable = true;
            return true;
        }
    }

    private void GetInt() {
        zallarelInt = TryCountManager.tryCount.ToString();
        zallarelScr = Singleton<ScoreManager>.getInstance.GetTotalScore().ToString();
    }

    private void GetString() {
        zallarelKey = Singleton<KeyManager>.getInstance.ReleaseKey();
    }

    public void OnClickGoogleLinkage() {
        if (CheckInternetReachable()) {
            // Clears any earlier save result before the linkage coroutine starts; offline, a toast
            // is shown instead.
            firebaseSaveStauts = FirebaseSaveStatus.NONE;
            StartCoroutine(Singleton<TryCountManager>.getInstance.StartGoogleLinkage());
        } else {
            Singleton<CloudSyncUIManager>.getInstance.ShowToastMsg();
        }
    }
}
