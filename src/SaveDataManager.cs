/*
 * Wraps PlayerPrefs: reads an int key and falls back to 0 when the key is absent. Every int or
 * string write is saved immediately.
 */
using UnityEngine;

public class SaveDataManager : Singleton<SaveDataManager>
{
    //데이터체크후 초기화하는 함수
    public int CheckSavedData(string str)
    {
        // A stored 0 and a missing key read back the same.
        int saveData = 0;
        if (PlayerPrefs.HasKey(str))
        {
            saveData = PlayerPrefs.GetInt(str);
        }
        return saveData;
    }

    // 각 데이터 저장
    public void SaveDataToPrefs(string dataName, int data)
    {
        PlayerPrefs.SetInt(dataName, data);
        PlayerPrefs.Save();
    }

    public void SaveStrDataToPrefs(string dataName, string data)
    {
        PlayerPrefs.SetString(dataName, data);
        PlayerPrefs.Save();
    }
}
