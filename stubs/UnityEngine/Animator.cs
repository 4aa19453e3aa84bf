// Stand-in for the Unity engine (headless): Animator states and triggers, state behaviours, and the scene's animation events.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        internal string state = "";
        internal Dictionary<string, List<StateMachineBehaviour>> behaviours = new Dictionary<string, List<StateMachineBehaviour>>();
        internal List<AnimatorEvents.Clip> clips = new List<AnimatorEvents.Clip>();

        public void SetTrigger(string name) => Enter(name);

        public void Play(string stateName) => Enter(stateName);

        public void Stop() => AnimatorEvents.due.RemoveAll(d => d.animator == (object)this);

        /// <summary>
        /// The layer index is ignored here, unlike Unity, which returns the state of the given
        /// layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { name = state };

        // No controller runs here: a trigger goes to the state of its own name.
        void Enter(string newState)
        {
            if (!on || !go.activeInHierarchy)
                return;
            state = newState;
            foreach (var clip in clips)
                if (clip.key == newState)
                    AnimatorEvents.due.Add((this, clip, Time.time + clip.seconds));
            if (behaviours.TryGetValue(newState, out var list))
                foreach (var b in list.ToArray())
                    b.OnStateEnter(this, new AnimatorStateInfo { name = newState }, 0);
        }
    }

    public struct AnimatorStateInfo
    {
        internal string name;

        public bool IsName(string name) => this.name == name || (this.name != null && name.EndsWith("." + this.name));
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public static class AnimatorEvents
    {
        internal sealed class Clip
        {
            internal string key;
            internal float seconds;
            internal GameObject target;
            internal string message;
        }

        internal static readonly List<(Animator animator, Clip clip, double at)> due = new List<(Animator, Clip, double)>();

        // After that trigger is set or state played, when its clip has run `seconds` (scaled time), `message` goes to `target`.
        public static void AddEvent(this Animator animator, string triggerOrState, float seconds, GameObject target, string message)
        {
            animator.clips.Add(new Clip { key = triggerOrState, seconds = seconds, target = target, message = message });
        }

        // Stand-in for a behaviour attached to a state of the controller.
        public static void AddBehaviour(this Animator animator, string state, StateMachineBehaviour behaviour)
        {
            if (!animator.behaviours.TryGetValue(state, out var list))
                animator.behaviours[state] = list = new List<StateMachineBehaviour>();
            list.Add(behaviour);
        }

        internal static void Clear() => due.Clear();

        internal static void Run()
        {
            foreach (var d in due.ToArray())
            {
                if (d.at > Engine.time + 1e-5)
                    continue;
                due.Remove(d);
                if (d.animator.destroyed || !d.animator.on || !d.animator.go.activeInHierarchy || d.clip.target == null || !d.clip.target.activeInHierarchy)
                    continue;
                if (!Engine.SendMessage(d.clip.target, d.clip.message))
                    Debug.LogError("SendMessage " + d.clip.message + " has no receiver!");
            }
        }
    }
}
