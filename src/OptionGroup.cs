/*
 * Tracks which option is being chosen among the child OptionButton components and keeps a timed
 * busy flag. ResetUnselectButtons deselects the other buttons, and StartPlayAnim holds
 * isPlayingAnim true for a given time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OptionGroup : MonoBehaviour
{
    int _choosingId;

    public bool isPlayingAnim = false;

    //如果不是要选的那个id的，按钮就强制取消被选中
    public void ResetUnselectButtons(int id)
    {
        _choosingId = id;

        OptionButton[] tempButtons = GetComponentsInChildren<OptionButton>();
        foreach (OptionButton b in tempButtons)
        {
            // The button whose option id matches keeps its current state; nothing here sets it
            // selected.
            if (b.curOption.optionId != _choosingId)
            {
                b.isSelected = false;
            }
        }
    }

    public void StartPlayAnim(float t)
    {
        StartCoroutine(PlayingAnim(t));
    }
    IEnumerator PlayingAnim(float t)
    {
        isPlayingAnim = true;
        print("is playing animation");
        // WaitForSeconds counts scaled game time, so with t = 1.5 the flag clears after 1.5 scaled
        // seconds.
        yield return new WaitForSeconds(t);
        isPlayingAnim = false;
        print("stop playing animation");

    }
}
