/*
 * Splash screen: fades the logo in from transparent over two seconds, then loads the Game scene
 * 3.5 seconds after Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class SpriteManager : MonoBehaviour
{
    [SerializeField] public Image logoImage;

    void Awake()
    {
        logoImage.canvasRenderer.SetAlpha(0.0f);
        logoImage.CrossFadeAlpha(1.0f, 2.0f, false);

        // Invoke finds the method by name, so renaming MoveScene silently stops the scene change.
        Invoke("MoveScene", 3.5f);
    }

    IEnumerator ChangeAlpha(float alpha, float time)
    {
        logoImage.CrossFadeAlpha(alpha, time, false);

        yield return new WaitForSeconds(2.0f);
    }

    void MoveScene()
    {
        SceneManager.LoadScene("Game");
    }
}
