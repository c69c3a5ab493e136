/*
 * Holds cloud-sync values in fields; IntData can only be set inside this class, and Awake does
 * nothing.
 */
using UnityEngine;

public class CloudManager : Singleton<CloudManager> {
    public int IntData { get; private set; }
    public int ScoreData;
    public string StrData = "";
    public bool synced;
    public static bool internetReachable;

    private void Awake() {
    }
}
