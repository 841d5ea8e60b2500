// Stand-in for the Unity engine: Animator keeps the state it was told to play.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        string mState = "";

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
        public void Play(string stateName, int layer, float normalizedTime) { mState = stateName ?? ""; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(mState); }
    }

    public struct AnimatorStateInfo
    {
        readonly string mName;

        internal AnimatorStateInfo(string name) { mName = name; }

        public bool IsName(string name) { return mName == name || (mName != null && name != null && name.EndsWith("." + mName)); }
    }
}
