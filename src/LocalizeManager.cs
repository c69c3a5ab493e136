/*
 * Picks a language at startup from a saved "AppLang" value or the device language and falls back
 * to English. It then applies the language to every Text that carries a LocalizeValue and loads
 * the matching item names. selectedAvailableLangNum holds the position in availableLanguages: flag
 * clicks change only that position and the check mark, and the OK button applies it, refreshes the
 * weapon label and saves it. Awake must run the steps in order, because ApplyLanguage needs the
 * Text lists that GetAllLocalizeText fills.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LocalizeManager : Singleton<LocalizeManager>
{
  public enum SelectLanguage
  {
    Afrikaans,
    Arabic,
    Basque,
    Belarusian,
    Bulgarian,
    Catalan,
    Chinese,
    Czech,
    Danish,
    Dutch,
    English,
    Estonian,
    Faroese,
    Finnish,
    French,
    German,
    Greek,
    Hebrew,
    /// <summary>
    /// Hugarian shares value 18 with Hungarian, so Icelandic stays 19 and the numbering keeps
    /// matching Application.systemLanguage, which CheckLanguageKey casts to int.
    /// </summary>
    Hungarian, Hugarian = Hungarian,
    Icelandic,
    Indonesian,
    Italian,
    Japanese,
    Korean,
    Latvian,
    Lithuanian,
    Norwegian,
    Polish,
    Portuguese,
    Romanian,
    Russian,
    SerboCroatian,
    Slovak,
    Slovenian,
    Spanish,
    Swedish,
    Thai,
    Turkish,
    Ukrainian,
    Vietnamese,
    Unknown
  }

  public SelectLanguage languageSetting;
  public List<string> localizeData = new List<string>();
  /// <summary>
  /// Enum values of Chinese (6), English (10), Japanese (22) and Korean (23), the only cases
  /// ApplyLanguage handles.
  /// </summary>
  private int[] availableLanguages = new int[] { 6, 10, 22, 23 };
  private int selectedAvailableLangNum;

  public List<LocalizeValue> localizeValues = new List<LocalizeValue>();
  public List<Text> localizeTexts = new List<Text>();

  void Awake()
  {
    InitLocalizeManager();
  }

  private void InitLocalizeManager()
  {
    SetLanguage();
    GetAllLocalizeText();
    ApplyLanguage(languageSetting);
    Singleton<LocalizeUI>.getInstance.ResetLangCheckObj(selectedAvailableLangNum);
  }

  private void SetLanguage()
  {
    int systemLang = CheckLanguageKey();

    if (CheckLanguageAvailable(systemLang))
    {
      languageSetting = (SelectLanguage)systemLang;
      return;
    }

    languageSetting = SelectLanguage.English;
    // Called again only to set selectedAvailableLangNum to English's position, 1.
    CheckLanguageAvailable((int)languageSetting);
  }

  private int CheckLanguageKey()
  {
    int systemLang = -1;

    if (PlayerPrefs.HasKey("AppLang"))
    {
      systemLang = PlayerPrefs.GetInt("AppLang");
      // This assignment is replaced by SetLanguage whether or not the saved value is available.
      languageSetting = (SelectLanguage)systemLang;
    }
    else
    {
      systemLang = (int)Application.systemLanguage;
    }

    return systemLang;
  }

  private bool CheckLanguageAvailable(int langNum)
  {
    for (int i = 0; i < availableLanguages.Length; i++)
    {
      if (availableLanguages[i] == langNum)
      {
        // Example: langNum 22 (Japanese) stores position 2. A value not in the list returns false
        // and leaves the previous position unchanged.
        selectedAvailableLangNum = i;
        return true;
      }
    }
    return false;
  }

  private void ApplyLanguage(SelectLanguage lang)
  {
    string[] setLangData = null;
    int setLangNum = 0;

    switch (lang)
    {
      case SelectLanguage.Korean:
        setLangData = LocalizeData.nameKorean;
        setLangNum = (int)LangMode.Korean;
        break;
      case SelectLanguage.English:
        setLangData = LocalizeData.nameEnglish;
        setLangNum = (int)LangMode.English;
        break;
      case SelectLanguage.Chinese:
        setLangData = LocalizeData.nameChinese;
        setLangNum = (int)LangMode.Chinese;
        break;
      case SelectLanguage.Japanese:
        setLangData = LocalizeData.nameJapanese;
        setLangNum = (int)LangMode.Japanese;
        break;
    }

    // The Text labels are updated from the LangMode position, while the item names come from the
    // matching LocalizeData array.
    ResetLocalizeText(setLangNum);
    SetLocalizeData(setLangData);
  }

  private void SetLocalizeData(string[] langData)
  {
    // The list is replaced, not appended to, so only the current language's names remain.
    localizeData.Clear();

    for (int i = 0; i < langData.Length; i++)
    {
      localizeData.Add(langData[i]);
    }
  }

  public string GetSwordName(int idx)
  {
    return localizeData[idx];
  }

  public void OnClickOpenLanguageBtn()
  {
    Singleton<LocalizeUI>.getInstance.selectLangPopup.SetActive(true);
  }

  public void OnClickLangOkBtn()
  {
    // This turns the pending position chosen by OnClickSpecificFlag back into a language value.
    languageSetting = (SelectLanguage)availableLanguages[selectedAvailableLangNum];
    ApplyLanguage(languageSetting);
    Singleton<LocalizeUI>.getInstance.ResetLangCheckObj(selectedAvailableLangNum);
    Singleton<LocalizeUI>.getInstance.selectLangPopup.SetActive(false);

    // update weapon name ui
    Singleton<ReinforceManager>.getInstance.UpdateWeaponNameLabel();

    // save new language
    Singleton<SaveDataManager>.getInstance.SaveDataToPrefs("AppLang", (int)languageSetting);
  }

  public void OnClickSpecificFlag(int langNum)
  {
    // Only the pending position changes here; nothing is applied until OnClickLangOkBtn.
    CheckLanguageAvailable(langNum);
    Singleton<LocalizeUI>.getInstance.ResetLangCheckObj(selectedAvailableLangNum);
  }

  private void GetAllLocalizeText()
  {
    try
    {
      // FindObjectsOfTypeAll also returns inactive objects, so hidden labels are translated too.
      LocalizeValue[] allTxtObjects = Resources.FindObjectsOfTypeAll(typeof(LocalizeValue)) as LocalizeValue[];
      foreach (LocalizeValue tempObj in allTxtObjects)
      {
        if (tempObj.gameObject.GetComponent<Text>() != null)
        {
          // Both lists gain an entry together, so index i in each refers to the same object, as
          // ResetLocalizeText expects.
          localizeValues.Add(tempObj);
          localizeTexts.Add(tempObj.gameObject.GetComponent<Text>());
        }
        else
        {
          Debug.LogError("Text Obj Null...");
        }
      }
    }
    catch
    {

    }
  }

  private void ResetLocalizeText(int num)
  {
    for (int i = 0; i < localizeTexts.Count; i++)
    {
      // Example: with two translations and num 3, the label shows transValue[0].
      if (localizeValues[i].transValue.Length > num)
      {
        localizeTexts[i].text = localizeValues[i].transValue[num];
      }
      else
      {
        Debug.LogWarning("No Translation Value... Set English");
        localizeTexts[i].text = localizeValues[i].transValue[0];
      }
    }
  }

}
