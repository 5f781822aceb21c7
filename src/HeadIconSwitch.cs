/*
 * Swaps the head icon to one of five sprites, numbered 1 to 5, and moves an arrow to the matching
 * position.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeadIconSwitch : MonoBehaviour
{
    public GameObject SprArrow;
    /// <summary>
    /// Starts at 0, so the first call with any value from 1 to 5 switches.
    /// </summary>
    int curHeadIcon;

    [SerializeField]
    Sprite[] headIcons = new Sprite[5];

    public void ChangeHeadIcon(int spr)
    {
        print("now spr = "+spr);
        // A repeat value returns early, skipping both the arrow and the sprite.
        if(curHeadIcon == spr)
        {
            Debug.Log("Spirit not change");
            return;
        }

        ChangeSprNum(spr);
        curHeadIcon = spr;

        // spr counts from 1, so spr 3 shows headIcons[2].
        gameObject.GetComponent<Image>().sprite = headIcons[spr-1];
    }

    // changeSprNum 用于UI箭头切换
    void ChangeSprNum(int spr)
    {
        float orgX = 0;
        float orgY = 0;
        float gapY = 30;
        float gapX = 20;
        float artuneX = 0;

        // Each case sets the arrow's anchored position, e.g. spr 4 gives (255, -220). A value
        // outside 1 to 5 leaves it at (0, 0).
        switch(spr)
        {
            
            case 1:
            orgX = 170;
            orgY = -270;
            artuneX = -45;
            break;
            

            case 2:
            orgX = 205;
            orgY = -260;
            artuneX = -30;
            break;
            
            case 3:
            orgX = 235;
            orgY = -245;
            gapY = 20;
            artuneX = -10;
            break;
            
            case 4:
            orgX = 255;
            orgY = -220;
            gapY = 0;
            artuneX = 10;
            break;

            case 5:
            orgX = 270;
            orgY = -190;
            gapY = 0;
            artuneX = 10;
            break;
          }

        Vector2 t = new Vector2(orgX, orgY);
        SprArrow.GetComponent<RectTransform>().anchoredPosition = t;
    }
}
