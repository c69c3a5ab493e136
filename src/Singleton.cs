/*
 * Gives each subclass a static getInstance that searches for a loaded T on every access and
 * creates a persistent GameObject holding one when none is found.
 */
using UnityEngine;


public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{

    protected static T instance;

    public static T getInstance
    {
        get
        {
            instance = FindObjectOfType(typeof(T)) as T;
            if (instance == null)
            {
                instance = new GameObject("@" + typeof(T).ToString(), typeof(T)).GetComponent<T>();
                DontDestroyOnLoad(instance);

            }
            return instance;
        }
    }
}
