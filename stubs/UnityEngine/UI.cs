// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems),
// written for this project: graphics keep their values, and an event system sends pointer events
// from the mouse input to the topmost UI object under the pointer.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg) { calls.ToList().ForEach(c => c(arg)); }
    }
}

namespace UnityEngine.UI
{
    [RequireRect]
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    [RequireRect]
    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
    }

    public class Toggle : Selectable, EventSystems.IPointerClickHandler
    {
        bool on;
        public ToggleGroup group;
        [NonSerialized]
        public Events.UnityEvent<bool> onValueChanged = new Events.UnityEvent<bool>();

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value)
                {
                    return;
                }
                on = value;
                // One toggle of a group is on at a time.
                if (value && group != null)
                {
                    foreach (Toggle t in Engine.ordered.OfType<Toggle>().Where(t => t != this && t.group == group && t.on).ToList())
                    {
                        t.isOn = false;
                    }
                }
                onValueChanged.Invoke(value);
            }
        }

        public void OnPointerClick(EventSystems.PointerEventData data)
        {
            if (interactable && !(on && group != null && !group.allowSwitchOff))
            {
                isOn = !isOn;
            }
        }
    }

    public class ToggleGroup : Behaviour
    {
        public bool allowSwitchOff;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    // Reads the mouse each frame, before the scripts' Update, as the engine's event system does.
    internal static class EventSystem
    {
        static GameObject hovered;
        static GameObject pressed;
        static GameObject dragged;
        static GameObject clicked;
        static Vector2 last;

        internal static void Clear()
        {
            hovered = pressed = dragged = clicked = null;
        }

        // The last raycast-target graphic under the point in hierarchy order is the topmost.
        static GameObject Under(Vector2 p)
        {
            GameObject top = null;
            foreach (GameObject root in Engine.objects.Where(g => g.tf.parent == null).ToList())
            {
                foreach (GameObject g in Engine.Tree(root))
                {
                    Graphic gr = g.GetComponent<Graphic>();
                    if (gr != null && gr.raycastTarget && gr.enabled_ && g.activeInHierarchy && ((RectTransform)g.tf).Contains(p))
                    {
                        top = g;
                    }
                }
            }
            return top;
        }

        // The nearest object up the hierarchy with a handler of that kind.
        static GameObject Handler<T>(GameObject g)
        {
            for (Transform t = g == null ? null : g.tf; t != null; t = t.parent)
            {
                if (t.gameObject.components.Any(c => c is T && Engine.Live(c)))
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        static void Send<T>(GameObject g, Action<T> call)
        {
            if (g == null || !g.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in g.components.ToList())
            {
                if (c is T handler && Engine.Live(c))
                {
                    try
                    {
                        call(handler);
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine(e);
                    }
                }
            }
        }

        internal static void Process()
        {
            Vector2 p = Input.mousePosition;
            PointerEventData data = new PointerEventData { position = p };
            GameObject under = Under(p);
            // Only the nearest handler up the hierarchy hears exit or enter, and moving between
            // two children of one handler gives it an exit then an enter, unlike Unity, which
            // notifies each ancestor not shared by the old and new targets.
            if (under != hovered)
            {
                Send<IPointerExitHandler>(Handler<IPointerExitHandler>(hovered), h => h.OnPointerExit(data));
                Send<IPointerEnterHandler>(Handler<IPointerEnterHandler>(under), h => h.OnPointerEnter(data));
                hovered = under;
            }
            // Only the left mouse button is read, unlike Unity's input module, which also sends
            // pointer events for the right and middle buttons.
            if (Input.GetMouseButtonDown(0))
            {
                pressed = Handler<IPointerDownHandler>(under);
                dragged = Handler<IDragHandler>(under);
                clicked = Handler<IPointerClickHandler>(under);
                last = p;
                Send<IPointerDownHandler>(pressed, h => h.OnPointerDown(data));
            }
            else if (Input.held && dragged != null && p != last)
            {
                // Dragging starts on the first movement of any size, with no begin or end drag
                // calls, unlike Unity, whose event system waits for a pixel drag threshold and
                // sends OnBeginDrag and OnEndDrag.
                last = p;
                Send<IDragHandler>(dragged, h => h.OnDrag(data));
            }
            if (Input.GetMouseButtonUp(0))
            {
                Send<IPointerUpHandler>(pressed, h => h.OnPointerUp(data));
                if (clicked != null && Handler<IPointerClickHandler>(under) == clicked)
                {
                    Send<IPointerClickHandler>(clicked, h => h.OnPointerClick(data));
                }
                pressed = dragged = clicked = null;
            }
        }
    }
}
