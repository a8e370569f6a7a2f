// Stand-in for Unity's UI, events and event system: plain components that hold their values;
// nothing is laid out or drawn, so no raycast hits anything.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<(Object target, MethodInfo method)> persistent = new List<(Object, MethodInfo)>();
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        /// <summary>Removes the listeners added by code; the inspector's wiring stays.</summary>
        public void RemoveAllListeners() => listeners.Clear();

        /// <summary>The inspector's wiring: kept with the object and pointed at the copies when it is cloned.</summary>
        public void AddPersistentListener(UnityAction call) => persistent.Add(((Object)call.Target, call.Method));

        public void Invoke()
        {
            foreach (var (target, method) in persistent.ToList())
                if (target)
                    try { method.Invoke(target, null); }
                    catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
            foreach (var call in listeners.ToList()) call();
        }

        internal UnityEvent Copy(Func<Object, Object> remap)
        {
            var copy = new UnityEvent();
            copy.persistent.AddRange(persistent.Select(p => (remap(p.target), p.method)));
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
        public bool interactable = true;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Slider : MonoBehaviour
    {
        float current;
        public float value { get => current; set => current = Mathf.Clamp(value, 0, 1); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current => FindObjectsOfType<EventSystem>().FirstOrDefault(e => e.enabled);
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) { }
    }

    public class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult { }
}
