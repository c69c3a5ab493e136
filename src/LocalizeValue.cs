/*
 * Holds the translated strings in transValue, reachable through the singleton.
 */
using UnityEngine;

public class LocalizeValue : Singleton<LocalizeValue> {
    public string[] transValue;
}
