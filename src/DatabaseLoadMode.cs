/*
 * Reads the saved data load mode from the PlayerPrefs key "LOAD_MODE" once in Awake into the
 * static DataLoadMode, and SaveDataLoadMode writes a new choice back under the same key.
 */
using UnityEngine;

public class DatabaseLoadMode : Singleton<DatabaseLoadMode>
{
  public static DataLoadModeEnum DataLoadMode { get; private set; }

  public enum DataLoadModeEnum
  {
    /// <summary>
    /// LOGIN_CHECK_MODE is another name for NONE (0), so GUEST_MODE, ANDROID_MODE and IOS_MODE take
    /// 1, 2 and 3, the same numbers stored in PlayerPrefs.
    /// </summary>
    NONE, LOGIN_CHECK_MODE = NONE,
    GUEST_MODE,
    ANDROID_MODE,
    IOS_MODE
  }

  void Awake()
  {
    DataLoadMode = CheckUserDeviceSavedMode();
  }

  private DataLoadModeEnum CheckUserDeviceSavedMode()
  {
    DataLoadModeEnum modeTemp = DataLoadModeEnum.NONE;

    // A missing key reads as 0, and 0 or any number other than 1 to 3 leaves the result at NONE.
    int savedLoadMode = PlayerPrefs.GetInt("LOAD_MODE");

    switch (savedLoadMode)
    {
      case 1:
        modeTemp = DataLoadModeEnum.GUEST_MODE;
        break;
      case 2:
        modeTemp = DataLoadModeEnum.ANDROID_MODE;
        break;
      case 3:
        modeTemp = DataLoadModeEnum.IOS_MODE;
        break;
    }

    return modeTemp;
  }

  public void SaveDataLoadMode(DataLoadModeEnum loadMode)
  {
    int currentLoadMode = 0;

    switch (loadMode)
    {
      case DataLoadModeEnum.GUEST_MODE:
        currentLoadMode = 1;
        break;
      case DataLoadModeEnum.ANDROID_MODE:
        currentLoadMode = 2;
        break;
      case DataLoadModeEnum.IOS_MODE:
        currentLoadMode = 3;
        break;
    }

    PlayerPrefs.SetInt("LOAD_MODE", currentLoadMode);

    // The cast works only because the stored numbers equal the enum values, so NONE is saved as 0
    // and the property becomes NONE.
    DataLoadMode = (DataLoadModeEnum)currentLoadMode;
  }
}
