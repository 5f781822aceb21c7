/*
 * Fades this panel out over one second and starts the day animation on the controller found on the
 * EventSystem object. The panel is then deactivated after 1.5 seconds, once the fade is done.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class NewStartPanelFade : MonoBehaviour
{
    MainSceneUIControl UIController;

    CanvasGroup enterPnl;
    // Start is called before the first frame update
    void Start()
    {
        UIController = GameObject.Find("EventSystem").GetComponent<MainSceneUIControl>();
 
        enterPnl = GetComponent<CanvasGroup>();

        enterPnl.DOFade(0,1);

        UIController.ChangeDayAnim(0);

        Invoke("DisableThis",1.5f);
        
    }

    void DisableThis()
    {
        gameObject.SetActive(false);   
    }

}
