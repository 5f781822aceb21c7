// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.Events): only the members the game's scripts call. A UI element's screen rectangle is
// its sizeDelta (times its scale) centred on its position, in screen pixels.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent : ICloneable
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke()
        {
            foreach (var l in listeners.ToList()) l();
        }
        public object Clone()
        {
            var e = (UnityEvent)MemberwiseClone();
            e.listeners = listeners.ToList();
            return e;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventTrigger : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current => Engine.Live().Where(g => g.activeInHierarchy)
            .Select(g => g.GetComponent<EventSystem>()).FirstOrDefault(e => e != null && e.enabled);

        /// <summary>The active UI graphics under a Canvas whose rectangle holds the point, topmost first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            var hits = new List<RaycastResult>();
            foreach (var g in Engine.Live().Where(g => g.activeInHierarchy && g.inScene))
                foreach (var gr in g.components.OfType<UI.Graphic>().Where(x => x && x.enabled && x.raycastTarget))
                    if (gr.GetComponentInParent<Canvas>() != null && gr.ScreenRect().Contains(eventData.position))
                        hits.Add(new RaycastResult { gameObject = g });
            hits.Reverse();
            // This stub appends to the caller's list without clearing it, unlike Unity, which
            // clears it first. Its order is the reverse of the scan, not Unity's sort by depth.
            raycastResults.AddRange(hits);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : EventSystems.UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        internal Rect ScreenRect()
        {
            var rt = (RectTransform)transform;
            var s = transform.lossyScale;
            var p = transform.position;
            float w = Math.Abs(rt.sizeDelta.x * s.x), h = Math.Abs(rt.sizeDelta.y * s.y);
            return new Rect(p.x - w / 2, p.y - h / 2, w, h);
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
        public TextAnchor alignment;
    }

    public class Selectable : EventSystems.UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
