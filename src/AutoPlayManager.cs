/*
 * Automatic reinforcing runs as a polling loop over the shared static nowStatus. StartAutoMode
 * fires a reinforce whenever the status is WAIT. The skip coroutines, started from outside, move
 * it through OBSERVE and COLLECT_UI and back to WAIT after fixed delays. Clearing useAutoMode ends
 * the loop, which then calls StopAutoPlay.
 */
using System.Collections;
using UnityEngine;

public class AutoPlayManager : Singleton<AutoPlayManager> {
    public static PlayStatus nowStatus;
    public static bool useAutoMode;
    private float autoModeWaitTime = 1f;

    public enum PlayStatus {
        NONE,
        WAIT,
        PLAYING,
        OBSERVE,
        COLLECT_UI
    }

    private void Start() {
        nowStatus = PlayStatus.WAIT;
    }

    public void StartAuto() {
        useAutoMode = true;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        StartCoroutine(StartAutoMode());
        StartCoroutine(RotateAutoPlayImage());
    }

    IEnumerator StartAutoMode() {
        while (useAutoMode) {
            // Marks PLAYING before the reinforce call, so this inner loop runs once unless
            // OnClickReinforceBtn sets the status back to WAIT before it returns.
            while (nowStatus == PlayStatus.WAIT) {
                nowStatus = PlayStatus.PLAYING;
                Singleton<ReinforceManager>.getInstance.OnClickReinforceBtn();
            }

            // Polls every 1 second, or every 0.1 seconds in test mode; the status is only
            // rechecked on these ticks.
            if (!Singleton<ReinforceManager>.getInstance.TestMode) {
                autoModeWaitTime = 1f;
            } else { 
                autoModeWaitTime = .1f;
             }

            yield return new WaitForSeconds(autoModeWaitTime);
        }
        StopAutoPlay();
    }

    /// <summary>
    /// Calling this directly also stops the loop: StartAutoMode sees the cleared flag on its next
    /// tick and calls this again, finding WAIT, so that second call only hides the popups.
    /// </summary>
    public void StopAutoPlay() {
        useAutoMode = false;
        if (nowStatus == PlayStatus.OBSERVE) {
            Singleton<ReinforceUI>.getInstance.autoplayBtnImage.transform.parent.gameObject.SetActive(false);
            Singleton<ReinforceUI>.getInstance.observeUI.SetActive(true);
            Singleton<ReinforceUI>.getInstance.reinforceBtn.SetActive(true);
        } else if (nowStatus == PlayStatus.COLLECT_UI) {
            Singleton<ReinforceUI>.getInstance.ShowCollectionUI();
            Singleton<ReinforceUI>.getInstance.reinforceBtn.SetActive(true);
        }
        nowStatus = PlayStatus.WAIT;
        Singleton<ReinforceUI>.getInstance.stopAutoplayPopUp.SetActive(false);
        Singleton<ReinforceUI>.getInstance.autoplayUI.SetActive(false);
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        // ShowReinforceBtn skips showing the button if auto mode was restarted within these 1.5
        // seconds.
        Invoke("ShowReinforceBtn", 1.5f);
    }

    void ShowReinforceBtn() {
        if (!useAutoMode) {
            Singleton<ReinforceUI>.getInstance.reinforceBtn.SetActive(true);
        }
    }

    public void SkipAutoModeToObserve() {
        StartCoroutine(SkipObserve());
    }

    IEnumerator SkipObserve() {
        nowStatus = PlayStatus.OBSERVE;
        yield return new WaitForSeconds(5);
        // The check fails if StopAutoPlay reset the status to WAIT during the 5-second wait, so a
        // stopped run does not end the observation.
        if (nowStatus == PlayStatus.OBSERVE) {
            Singleton<ReinforceManager>.getInstance.EndObserve();
            Singleton<ReinforceUI>.getInstance.ShowCollectionUI();
            nowStatus = PlayStatus.COLLECT_UI;
            yield return new WaitForSeconds(0.5f);
            Singleton<ReinforceManager>.getInstance.AfterFinishEvent();
        }
    }

    IEnumerator AutoSkipCollectUI() {
        nowStatus = PlayStatus.COLLECT_UI;
        yield return new WaitForSeconds(3);
        if (nowStatus == PlayStatus.COLLECT_UI) {
            Singleton<ReinforceUI>.getInstance.CloseCollectionUI();
            yield return new WaitForSeconds(0.5f);
            // Returning to WAIT after 3 plus 0.5 seconds lets StartAutoMode fire the next
            // reinforce on its following tick.
            nowStatus = PlayStatus.WAIT;
        }
    }

    public void SkipAutoModeToReinforce() {
        StartCoroutine(AutoSkipCollectUI());
    }

    IEnumerator RotateAutoPlayImage() {
        float speed = 100;

        while (useAutoMode) {
            // Turns 100 degrees per second about the z axis; with a 0.02-second fixed step, each
            // iteration rotates 2 degrees.
            Singleton<ReinforceUI>.getInstance.autoplayBtnImage.transform.Rotate(Vector3.back * Time.fixedDeltaTime * speed);
            yield return new WaitForFixedUpdate();
        }
    }
    
    public void StopAutoPlayMode() {
        useAutoMode = false;
    }
}
