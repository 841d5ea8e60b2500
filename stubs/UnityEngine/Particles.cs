// Stand-in for the Unity engine: particle effects that keep their state and emit nothing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float time { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() { Play(true); }
        public void Play(bool withChildren) { isPlaying = true; }
        public void Clear(bool withChildren) { time = 0f; }
    }

    public class ParticleEmitter : Component
    {
        public void ClearParticles() { }
    }
}
