// Stand-in for the Unity engine's Animator. It plays no controller: it keeps the parameters that
// scripts set (with getters, so a result can be read) and the current state that the host plays.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        private AnimatorStateInfo state;

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public bool GetBool(string name) => Get<bool>(name);
        public float GetFloat(string name) => Get<float>(name);
        private T Get<T>(string name) => parameters.TryGetValue(name, out var value) ? (T)value : default;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => state;

        /// <summary>Host side: the state the controller would be in, with its tag and progress.</summary>
        public void Play(string stateName, int layer = 0, float normalizedTime = 0, string tag = null) =>
            state = new AnimatorStateInfo(stateName, tag, normalizedTime);
    }

    public struct AnimatorStateInfo
    {
        private readonly string stateName, tag;

        internal AnimatorStateInfo(string stateName, string tag, float normalizedTime)
        {
            this.stateName = stateName;
            this.tag = tag;
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; }
        public bool IsName(string name) => stateName == name;
        public bool IsTag(string tag) => this.tag == tag;
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
