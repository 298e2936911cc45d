// Stand-in for Unity's UI (UnityEngine.UI.dll), UnityEvent with persistent listeners (UnityEngine.Events, and
// UnityEditor.Events.UnityEventTools through which the host adds them as the inspector would) and the
// pointer handler interfaces (UnityEngine.EventSystems).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public enum UnityEventCallState { Off = 0, EditorAndRuntime = 1, RuntimeOnly = 2 }

    // A call set in the inspector: a method of a target object with an optional argument. Instantiate points
    // a target or argument inside the cloned hierarchy at its clone.
    internal sealed class PersistentCall
    {
        internal object target;
        internal MethodInfo method;
        internal object[] arguments;
        internal UnityEventCallState state = UnityEventCallState.RuntimeOnly;

        internal void Invoke()
        {
            if (target is Object && !(Object)target) return;
            try
            {
                method.Invoke(target, arguments ?? new object[0]);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }
    }

    public abstract class UnityEventBase
    {
        internal List<PersistentCall> persistent = new List<PersistentCall>();

        public int GetPersistentEventCount() { return persistent.Count; }

        public void SetPersistentListenerState(int index, UnityEventCallState state)
        {
            if (index < 0 || index >= persistent.Count) throw new ArgumentOutOfRangeException("index");
            persistent[index].state = state;
        }

        internal abstract void RemoveRuntime();
        public void RemoveAllListeners() { RemoveRuntime(); }

        internal UnityEventBase CloneWith(Dictionary<Object, Object> map)
        {
            UnityEventBase copy = (UnityEventBase)MemberwiseClone();
            copy.RemoveRuntime();
            copy.persistent = persistent.Select(p => new PersistentCall
            {
                target = Player.Remap(p.target, map),
                method = p.method,
                arguments = p.arguments == null ? null : p.arguments.Select(a => Player.Remap(a, map)).ToArray(),
                state = p.state
            }).ToList();
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> runtime = new List<UnityAction>();
        public void AddListener(UnityAction call) { runtime.Add(call); }
        internal override void RemoveRuntime() { runtime = new List<UnityAction>(); }

        public void Invoke()
        {
            foreach (PersistentCall p in persistent.Where(c => c.state != UnityEventCallState.Off).ToArray()) p.Invoke();
            foreach (UnityAction call in runtime.ToArray()) call();
        }
    }

    /// <summary>
    /// Unlike Unity's UnityEvent&lt;T0&gt;, this stub has no Invoke(T0), so the persistent and
    /// runtime listeners added to it are stored but never called.
    /// </summary>
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> runtime = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { runtime.Add(call); }
        internal override void RemoveRuntime() { runtime = new List<UnityAction<T0>>(); }
    }
}

namespace UnityEditor.Events
{
    public static class UnityEventTools
    {
        static void Add(UnityEventBase unityEvent, Delegate call, object[] arguments)
        {
            unityEvent.persistent.Add(new PersistentCall { target = call.Target, method = call.Method, arguments = arguments });
        }

        public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call) { Add(unityEvent, call, null); }
        public static void AddIntPersistentListener(UnityEventBase unityEvent, UnityAction<int> call, int argument)
        {
            Add(unityEvent, call, new object[] { argument });
        }
        public static void AddBoolPersistentListener(UnityEventBase unityEvent, UnityAction<bool> call, bool argument)
        {
            Add(unityEvent, call, new object[] { argument });
        }
        public static void AddStringPersistentListener(UnityEventBase unityEvent, UnityAction<string> call, string argument)
        {
            Add(unityEvent, call, new object[] { argument });
        }
        public static void AddObjectPersistentListener<T>(UnityEventBase unityEvent, UnityAction<T> call, T argument) where T : UnityEngine.Object
        {
            Add(unityEvent, call, new object[] { argument });
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public bool dragging;
    }
}

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Font font;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class Scrollbar : Behaviour
    {
        public float size = 1f;
        public float value;
    }

    public class Slider : Behaviour { }

    public class ScrollRect : Behaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }
        public Scrollbar verticalScrollbar;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
    }
}
