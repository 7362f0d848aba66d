// Stand-in for UnityEngine's Animator (nothing is animated; the state asked for and the parameters
// are held): not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, int> ints = new Dictionary<string, int>();

        public float speed = 1f;

        // Stand-in only: the name of the state last played or faded to.
        public string CurrentState { get; private set; }

        public void Play(string stateName)
        {
            CurrentState = stateName;
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration)
        {
            CurrentState = stateName;
        }

        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration)
        {
            CurrentState = stateName;
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public void SetInteger(string name, int value)
        {
            ints[name] = value;
        }
    }
}
