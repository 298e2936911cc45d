// Stand-in for the Unity engine (UnityEngine.dll): legacy Animation with clips that the scene adds and their
// events, and an Animator whose small stand-in controller maps a bool parameter to a state.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length = 1f;   // set by the scene (Unity derives it from the clip's curves)
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
        public void AddEvent(AnimationEvent evt) { events.Add(evt); }
    }

    public class AnimationState
    {
        internal AnimationClip clip;
        internal bool playing;
        public float time;
        public float speed = 1f;
        public string name;
        public float length { get { return clip.length; } }
        public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { clip = clip, name = newName };
        }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                return states.TryGetValue(name, out s) ? s : null;
            }
        }

        public bool Play(string name)
        {
            AnimationState s = this[name];
            if (s == null) return false;
            foreach (AnimationState other in states.Values) other.playing = false;
            s.playing = true;
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState s in states.Values)
            {
                s.playing = false;
                s.time = 0;
            }
        }

        public void Stop(string name)
        {
            AnimationState s = this[name];
            if (s == null) return;
            s.playing = false;
            s.time = 0;
        }

        // A playing state advances by deltaTime * speed; events whose time it passes are sent to the object;
        // a clip stops at its end.
        internal void Advance(float deltaTime)
        {
            foreach (AnimationState s in states.Values.ToArray())
            {
                if (!s.playing || s.speed == 0) continue;
                float from = s.time, to = Mathf.Clamp(from + deltaTime * s.speed, 0, s.length);
                s.time = to;
                // A clip that reaches its end keeps its time at its length, unlike Unity's default
                // Once wrap mode, which rewinds it to the start; wrap modes are not modelled.
                if ((s.speed > 0 && to >= s.length) || (s.speed < 0 && to <= 0)) s.playing = false;
                foreach (AnimationEvent e in s.clip.events.ToArray())
                    if (s.speed > 0 ? e.time > from && e.time <= to : e.time < from && e.time >= to)
                        gameObject.SendMessage(e.functionName);
            }
        }

        internal override void OnCloned(Component original)
        {
            states = states.ToDictionary(p => p.Key, p => new AnimationState { clip = p.Value.clip, name = p.Key, time = p.Value.time, speed = p.Value.speed });
        }
    }

    // The stand-in controller: the bool `parameter` picks the state `whenTrue` or `whenFalse`; once `whenFalse`
    // has lasted `length` seconds, `endMessage` is sent to the object (a menu's close animation ends in
    // ResetObject).
    public class RuntimeAnimatorController : Object
    {
        public string parameter;
        public string whenTrue = "Open";
        public string whenFalse = "Closed";
        public float length = 0.5f;
        public string endMessage;
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        string state;
        float stateTime;
        bool messageSent;

        public bool GetBool(string name)
        {
            bool b;
            return bools.TryGetValue(name, out b) && b;
        }
        public void SetBool(string name, bool value) { bools[name] = value; }

        /// <summary>
        /// layerIndex is ignored: the stub keeps one state for the whole Animator, where Unity
        /// keeps one per layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { state = state ?? CurrentState() };
        }

        string CurrentState()
        {
            RuntimeAnimatorController c = runtimeAnimatorController;
            return c == null ? null : GetBool(c.parameter) ? c.whenTrue : c.whenFalse;
        }

        internal void ResetState()
        {
            state = null;
        }

        internal void Advance(float deltaTime)
        {
            RuntimeAnimatorController c = runtimeAnimatorController;
            if (c == null) return;
            string now = CurrentState();
            if (now != state)
            {
                state = now;
                stateTime = 0;
                messageSent = false;
                return;
            }
            stateTime += deltaTime;
            if (state == c.whenFalse && c.endMessage != null && !messageSent && stateTime >= c.length)
            {
                messageSent = true;
                gameObject.SendMessage(c.endMessage);
            }
        }

        internal override void OnCloned(Component original)
        {
            bools = new Dictionary<string, bool>(bools);
            state = null;
        }
    }
}
