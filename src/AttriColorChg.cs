/*
 * Tints the Image on this object by a value on a 0 to 100 scale, picking one of five colours in
 * bands of twenty.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttriColorChg : MonoBehaviour
{
    public Color color0 = new Color32(206, 86,  86,  255);
    public Color color1 = new Color32(255, 178, 82,  255);
    public Color color2 = new Color32(255, 248, 152, 255);
    public Color color3 = new Color32(90,  212, 131, 255);
    public Color color4 = new Color32(82,  230, 218, 255);

    //刷新颜色
    public void RefreshColor(float v)
    {
        // Each band includes its top value, so 20 gives color0 and 20.5 gives color1. Anything
        // below 0 also gets color0, and above 100 no branch matches, so the last colour stays.
        if(v<=20)
        {
            gameObject.GetComponent<Image>().color=color0;
        }
        else if(v<=40)
        {
            gameObject.GetComponent<Image>().color=color1;
        }
        else if(v<=60)
        {
            gameObject.GetComponent<Image>().color=color2;
        }
        else if(v<=80)
        {
            gameObject.GetComponent<Image>().color=color3;
        }
        else if(v<=100)
        {
            gameObject.GetComponent<Image>().color=color4;
        }
    }
}
