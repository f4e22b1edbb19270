// Stand-in for Unity's UnityEngine.Animator: plain; it keeps the parameters and the state that are set,
// and plays nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public float speed { get; set; } = 1f;
        public string currentState { get; private set; }

        public void Play(string stateName) { currentState = stateName; }

        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters[name] = false; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) && v is int i ? i : 0;
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0f;
    }
}
