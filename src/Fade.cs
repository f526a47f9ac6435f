using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Darkens the full-screen image, then loads the next scene.
/// </summary>
public class Fade : MonoBehaviour
{
    public Image fadeImage;
    public float fadeTime = 1f;

    public void PlayFadeOut(string sceneName)
    {
        StartCoroutine(FadeOut(sceneName));
    }

    IEnumerator FadeOut(string sceneName)
    {
        fadeImage.gameObject.SetActive(true);
        fadeImage.DOFade(1, fadeTime);
        // The scene loads once the image is fully opaque.
        yield return new WaitForSeconds(fadeTime);
        SceneManager.LoadScene(sceneName);
    }
}
