using UnityEngine;
using DG.Tweening;

public class AttributeHintController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Starts the endless blink as soon as the hint appears.
        _commonEffects._DoHintAnim(GetComponent<UnityEngine.UI.Image>());
    }

}
