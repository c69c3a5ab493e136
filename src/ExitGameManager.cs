/*
 * Asks for exit confirmation after a double press of Escape: the first press opens a 3-second
 * window, and a second press inside it shows exitPanel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExitGameManager : MonoBehaviour {
    public GameObject exitPanel;
    private bool clickedBefore = false;

    private void Update() {
        if (Input.GetKeyDown(KeyCode.Escape) && clickedBefore == false) {
            clickedBefore = true;
            StartCoroutine(QuitingTimer());
        }
    }
    private IEnumerator QuitingTimer() {
        // Skipping one frame keeps the press that started the timer from counting as the second
        // one; clickedBefore blocks a second timer until this one ends.
        yield return null;
        float counter = 0;
        while (counter < 3f) {
            counter += Time.deltaTime;
            if (Input.GetKeyDown(KeyCode.Escape)) {
                exitPanel.SetActive(true);
            }
            yield return null;
        }
        clickedBefore = false;
    }
    public void OnClickExitYes() {
        Application.Quit();
    }
    public void OnClickExitNo() {
        exitPanel.SetActive(false);
    }
}
