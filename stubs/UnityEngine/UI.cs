// Stand-in for Unity's UI and EventSystems: the controls the scripts read and write, selection,
// select/update-selected events and input modules.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public sealed class Text : Graphic
    {
        public string text = "";
    }

    public sealed class Image : Graphic
    {
        float fill = 1f;
        public Sprite sprite;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public class Selectable : MonoBehaviour
    {
        public void Select()
        {
            if (EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(gameObject);
            }
        }
    }

    public sealed class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public sealed class Toggle : Selectable
    {
        bool on;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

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
                onValueChanged.Invoke(value);
            }
        }
    }

    public sealed class Slider : Selectable
    {
        float current;
        public float minValue;
        public float maxValue = 1f;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get { return Mathf.Clamp(current, minValue, maxValue); }
            set
            {
                float next = Mathf.Clamp(value, minValue, maxValue);
                if (next == current)
                {
                    return;
                }
                current = next;
                onValueChanged.Invoke(next);
            }
        }
    }

    public sealed class Scrollbar : Selectable
    {
        float current;

        public float value
        {
            get { return current; }
            set { current = Mathf.Clamp01(value); }
        }
    }

    public sealed class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
        }

        public List<OptionData> options = new List<OptionData>();
    }

    public sealed class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public RectTransform viewport;
        public Vector2 normalizedPosition;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface ISelectHandler : IEventSystemHandler
    {
        void OnSelect(BaseEventData eventData);
    }

    public interface IUpdateSelectedHandler : IEventSystemHandler
    {
        void OnUpdateSelected(BaseEventData eventData);
    }

    public interface IMoveHandler : IEventSystemHandler
    {
        void OnMove(BaseEventData eventData);
    }

    public class BaseEventData
    {
        readonly EventSystem system;

        public BaseEventData(EventSystem eventSystem)
        {
            system = eventSystem;
        }

        public GameObject selectedObject { get { return system == null ? null : system.currentSelectedGameObject; } }
    }

    /// <summary>Keeps the selection; each frame it runs its input module, or without one sends the
    /// update-selected event to the selected object.</summary>
    public sealed class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected)
        {
            if (selected == currentSelectedGameObject)
            {
                return;
            }
            // No deselect event reaches the previously selected object, whereas Unity calls its
            // IDeselectHandler before sending the select event to the new one.
            currentSelectedGameObject = selected;
            if (selected != null)
            {
                foreach (ISelectHandler handler in selected.GetComponents<ISelectHandler>())
                {
                    handler.OnSelect(new BaseEventData(this));
                }
            }
        }

        void OnEnable()
        {
            current = this;
        }

        void Update()
        {
            BaseInputModule module = GetComponent<BaseInputModule>();
            if (module != null)
            {
                module.Process();
            }
            else if (currentSelectedGameObject != null)
            {
                foreach (IUpdateSelectedHandler handler in currentSelectedGameObject.GetComponents<IUpdateSelectedHandler>())
                {
                    handler.OnUpdateSelected(new BaseEventData(this));
                }
            }
        }
    }

    public abstract class BaseInputModule : MonoBehaviour
    {
        protected EventSystem eventSystem { get { return GetComponent<EventSystem>(); } }

        public abstract void Process();
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IMoveHandler> moveHandler { get; } = (handler, data) => handler.OnMove(data);

        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            for (Transform t = root.transform; t != null; t = t.parent)
            {
                T[] handlers = t.GetComponents<T>();
                if (handlers.Length > 0)
                {
                    foreach (T handler in handlers)
                    {
                        callbackFunction(handler, eventData);
                    }
                    return t.gameObject;
                }
            }
            return null;
        }
    }
}
