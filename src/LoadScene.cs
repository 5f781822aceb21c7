/*
 * Helpers for UI events: load a scene from the Scenes folder, or fade a CanvasGroup out over 0.8
 * seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadScene : MonoBehaviour
{
    public void ChangeScene(string sceneName)
    {
        SceneManager.LoadScene("Scenes/" + sceneName);
    }

    public void FadeCanvasGroup(CanvasGroup tar)
    {
        tar.DOFade(0f,0.8f);
    }

}
