using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickIsOverUI
{
    public static ClickIsOverUI Instance = new ClickIsOverUI();

    //点击位置下是否有UI
    public bool IsPointerOverUIObject(Vector2 screenPosition)
    {
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = screenPosition;
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, results);
        return results.Count > 0;
    }
}
