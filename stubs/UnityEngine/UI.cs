// Stand-in for Unity's UI: events, canvases, graphics (colour, sprite, text), buttons, sliders,
// shadows, scroll rects and the horizontal layout, and the pointer and drag interfaces. Drawing is
// the renderer's part; the host reads texts and presses buttons.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// Listeners wired by a scene or at run time; a cloned event starts empty.
    /// </summary>
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> Listeners = new List<Delegate>();
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in Listeners.ToArray()) call();
        }
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Listeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in Listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour {}

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public bool raycastTarget = true;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent {}

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;
        public Graphic targetGraphic;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Shadow : Behaviour
    {
        public Vector2 effectDistance = new Vector2(1, -1);
    }

    /// <summary>
    /// The host's drags move the content; there is no inertia, so velocity stays as set.
    /// </summary>
    public class ScrollRect : Behaviour
    {
        public RectTransform content;
        public Vector2 velocity;
    }

    public class RectOffset
    {
        public int left;
        public int right;
    }

    public class HorizontalLayoutGroup : Behaviour
    {
        public RectOffset padding = new RectOffset();
        public float spacing;
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// Lays the active children of a horizontal layout side by side, the row centred on the
        /// content's position, and sizes the content to the row and its padding.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            HorizontalLayoutGroup layout = layoutRoot.GetComponent<HorizontalLayoutGroup>();
            if (layout == null) return;
            RectTransform[] children = layoutRoot._children.OfType<RectTransform>().Where(c => c.gameObject.activeSelf).ToArray();
            float width = layout.padding.left + layout.padding.right + children.Sum(c => c.sizeDelta.x) + layout.spacing * Math.Max(0, children.Length - 1);
            float x = -width / 2 + layout.padding.left;
            foreach (RectTransform child in children)
            {
                child.localPosition = new Vector3(x + child.sizeDelta.x / 2, child.localPosition.y, child.localPosition.z);
                x += child.sizeDelta.x + layout.spacing;
            }
            layoutRoot.sizeDelta = new Vector2(width, layoutRoot.sizeDelta.y);
        }
    }
}
