using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChatBubbleFade : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }
}
