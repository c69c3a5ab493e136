/*
 * Saved values are packed into a 30-letter string. Each position holds either a digit letter from
 * rightStr, whose index is the digit, or a filler letter from exampleStr, for which FindValueNum
 * returns -1. Coins go in position 3 and from position 5 onward, score digits at 22–24, a level
 * digit at 26 and a flag at 27. SaveValue methods write into valueKey and ReleaseKey joins it.
 * Loading splits a stored string into loadKey and copies recognized positions back.
 */
using System;
using System.Text;
using UnityEngine;

public class KeyManager : Singleton<KeyManager> {
    public string[] rightStr = { "r", "s", "e", "f", "a", "q", "t", "d", "w", "c" };
    public string[] exampleStr = { "b", "g", "h", "i", "j", "k", "l", "m", "n", "o", "p", "u", "v", "x", "y", "z" };
    public string[] valueKey;
    public string[] loadKey;
    private int remain;
    private int index;
    private string key = "";

    private StringBuilder saveStringBuilder;

    /// <summary>
    /// 0 - 21 : 코인량 관련 (22)
    /// 22 - 25 : 점수 관련 (4)
    /// 26 : 레벨 관련 (1)
    /// 27 : 구글연동 (1)
    /// 3 key 변동
    /// </summary>
    void Awake() {
        InitKeyManager();
    }

    private void InitKeyManager() {
        valueKey = new string[30];
        loadKey = new string[30];

        saveStringBuilder = new StringBuilder();
        for (int i = 0; i < valueKey.Length; i++) {
            // Range(0, 16) gives 0–15, so every position starts as a filler letter.
            valueKey[i] = exampleStr[UnityEngine.Random.Range(0, 16)];
        }
    }

    public void SetSavedKey() {
        if (PlayerPrefs.HasKey("ZALLAREL_KEY")) {
            string loadedKey = PlayerPrefs.GetString("ZALLAREL_KEY");
            GetLoadKey(loadedKey);
        } else {
            Singleton<CoinManager>.getInstance.SetCoinManager(false);
        } 
    }

    public void GetLoadKey(string key) {
        int num1 = LoadValue1(key);
        Singleton<CoinManager>.getInstance.SetCoinManager(true, num1);
        LoadValue2();
        LoadValue3();
        LoadValue4();

    }

    /// <summary>
    /// Counts decimal digits: 0 gives 1, 1234 gives 4, and negatives use their absolute value.
    /// </summary>
    private int GetCipher(int value) {
        int result = 0;
        if (value == 0) {
            result = 1;
        } else {
            result = (int)Mathf.Log10(value > 0 ? value : -value) + 1;
        }
        return result;
    }

    public void SaveValue1(int cValue, bool saveToPrefs) {
        // Coins drop their last two digits and are stored digit by digit, lowest first. Because
        // index grows along with i, the digits land at 5, 7, 9 and so on. For example, 123456
        // becomes 1234, position 3 gets the count 4, and the digits 4, 3, 2, 1 go to 5, 7, 9, 11.
        cValue /= 100;
        int idx = GetCipher(cValue);
        valueKey[3] = rightStr[idx];

        remain = 0;
        index = 5;
        for (int i = 0; i < idx; i++) {
            remain = cValue % 10;
            valueKey[index + i] = rightStr[remain];
            cValue /= 10;
            index++;
        }
        if(saveToPrefs) {
            SaveKeyToPrefs();
        }
    }

    public void SaveKeyToPrefs() {
        key = ReleaseKey();
        Singleton<SaveDataManager>.getInstance.SaveStrDataToPrefs("ZALLAREL_KEY", key);
    }

    public int LoadValue1(string str) {
        key = str;
        for (int i = 0; i < loadKey.Length; i++) {
            // Needs a string of at least 30 characters, or Substring throws.
            loadKey[i] = key.Substring(i, 1);
        }
        CheckKey();
        return LoadValueInfo(loadKey[3]);
    }

    private int LoadValueInfo(string str) {
        int idx = FindValueNum(str);
        StringBuilder stringBuilder = new StringBuilder();
        int value = 0;
        int n = 5;
        valueKey[3] = str;
        for (int i = 0; i < idx; i++) {
            // Reads the same 5, 7, 9 positions, prepending each digit and then appending "00"; the
            // example key gives "1234" and then 123400, so the last two coin digits come back as
            // zeros.
            value = FindValueNum(loadKey[i + n]);
            valueKey[i + n] = loadKey[i + n];
            stringBuilder.Insert(0, value.ToString());
            n++;
        }
        stringBuilder.Append("00");
        value = int.Parse(stringBuilder.ToString());
        return value;
    }

    private int FindValueNum(string ch) {
        for (int i = 0; i < rightStr.Length; i++) {
            if (ch == rightStr[i]) {
                return i;
            }
        }
        return -1;
    }

    public void SaveValue2(int sValue) {
        int cipher = GetCipher(sValue);
        for (int i = 0; i < cipher; i++) {
            // Score digits go lowest first from position 22; 345 stores 5, 4, 3 at 22, 23, 24.
            valueKey[22 + i] = rightStr[sValue % 10];
            sValue /= 10;
        }
    }

    public void SaveValue2Clear() {
        valueKey[22] = rightStr[0];
        valueKey[23] = rightStr[0];
        valueKey[27] = rightStr[7];
    }

    public void SaveValue3(int lValue) {
        // lValue must be 0–9; anything else is out of range for rightStr.
        valueKey[26] = rightStr[lValue];
    }

    private void LoadValue2() {
        for (int i = 0; i < 3; i++) {
            FindRightStr(22 + i, loadKey[22 + i]);
        }
    }

    private void LoadValue3() {
        FindRightStr(26, loadKey[26]);
    }

    private void LoadValue4() {
        valueKey[27] = loadKey[27];
    }

    public bool GetValue4() {
        if (loadKey[27] == rightStr[7]) {
            return true;
        } else {
            return false;
        }
    }

    private void FindRightStr(int idx, string str) {
        for (int i = 0; i < rightStr.Length; i++) {
            // Copies the position only when it holds a digit letter; filler leaves the current
            // valueKey entry unchanged.
            if (loadKey[idx] == rightStr[i]) {
                valueKey[idx] = loadKey[idx];
                return;
            }
        }
    }

    public string ReleaseKey() {
        saveStringBuilder.Length = 0;
        saveStringBuilder.Capacity = 0;
        for (int i = 0; i < valueKey.Length; i++) {
            saveStringBuilder.Append(valueKey[i]);
        }
        key = saveStringBuilder.ToString();
        return key;
    }

    public int GetValue2() {
        int idx = 0;
        int value = 0;
        int n = 1;
        for (int i = 0; i < 3; i++) {
            idx = FindValueNum(loadKey[22 + i]);
            if (idx != -1) {
                // Rebuilds the score from positions 22–24 with weights 1, 10 and 100, skipping
                // filler: 5, 4, 3 gives 345.
                value += idx * n;
            }
            n *= 10;
        }
        return value;
    }

    public int GetValue3() {
        int idx = FindValueNum(loadKey[26]);
        if(idx == -1) {
            idx = 0;
        }
        return idx;
    }

    private bool CheckKey() {
        for (int i = 0; i < 3; i++) {
            for (int j = 0; j < rightStr.Length; j++) {
                // If any of positions 0–2 holds a digit letter, SetKey refills 0–19 with filler,
                // so position 3 no longer gives a digit count and LoadValueInfo returns 0.
                if (loadKey[i] == rightStr[j]) {
                    SetKey();
                    return false;
                }
            }
        }
        return true;
    }

    private void SetKey() {
        for (int i = 0; i < 20; i++) {
            loadKey[i] = exampleStr[UnityEngine.Random.Range(0, 16)];
        }
    }

        public void SaveAllPrefs() {
        // SaveKeyToPrefs runs last and builds the string from valueKey as it stands after the
        // earlier saves.
        Singleton<ReinforceManager>.getInstance.SaveCurrentWeaponGrade();
        Singleton<ReinforceManager>.getInstance.SaveCurrentStage();
        Singleton<TryCountManager>.getInstance.SaveTryCount();
        Singleton<ScoreManager>.getInstance.SaveNowScore();
        SaveKeyToPrefs();
    }
}
