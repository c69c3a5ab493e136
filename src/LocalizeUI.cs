/*
 * Shows one check mark among the language options.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizeUI : Singleton<LocalizeUI> {
    public GameObject selectLangPopup;
    public GameObject btnLangOK;
    public GameObject[] langCheckObj;

    public void ResetLangCheckObj(int selectedNum) {
        // Only the object at selectedNum is activated; an index outside the array, such as -1,
        // hides every one.
        for (int i = 0; i < langCheckObj.Length; i++) {
            if (i == selectedNum) {
                langCheckObj[i].SetActive(true);
            } else {
                langCheckObj[i].SetActive(false);
            }
        }
    }
}
