/*
 * Extension methods for UI Images. The hint animation loops alpha to full and back forever.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public static class _commonEffects
{
    //提示面板来回闪烁
    public static void _DoHintAnim(this Image hint)
    {
        hint.DOFade(1,0.8f).SetLoops(-1,LoopType.Yoyo);
    }

    public static void _DoImgFade(this Image img)
    {

    }

    public static void _DoImgAppear(this Image img)
    {

    }
}
