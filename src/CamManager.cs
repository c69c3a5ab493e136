/*
 * Slides the game camera down at 10 units per second until it reaches y = 0, snaps it exactly to
 * 0, then raises StartGameDele; from y = 20 the move takes about 2 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CamManager : Singleton<CamManager> {
    public event Action StartGameDele;
    public GameObject gameCam;

    public void Awake() {
        StartGameDele = null;
    }

    public void StartMoveCam() {
        StartCoroutine(MoveCam());
    }

    IEnumerator MoveCam() {
        while (gameCam.transform.position.y > 0) {
            gameCam.transform.Translate(Vector3.down * Time.deltaTime * 10f);
            yield return null;
        }
        gameCam.transform.position = new Vector3(gameCam.transform.position.x, 0, gameCam.transform.position.z);
        StartGameDele();
    }
}
