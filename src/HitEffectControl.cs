using UnityEngine;

public class HitEffectControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The effect removes itself two seconds after it spawns.
        Invoke("DestoryThis",2f);
    }

    void DestoryThis()
    {
        Destroy(gameObject);
    }
}
