// Part of the Unity engine stand-in: ParticleSystem, a blank placeholder that keeps its play state and settings.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool playOnAwake { get; set; } = true;
        public float startDelay { get; set; }

        /// <summary>Like Unity, plays the child systems too unless withChildren is false; systems on inactive objects stay still.</summary>
        public void Play(bool withChildren = true)
        {
            foreach (var p in Systems(withChildren, false))
            {
                p.isPlaying = true;
            }
        }

        public void Stop(bool withChildren = true)
        {
            foreach (var p in Systems(withChildren, true))
            {
                p.isPlaying = false;
            }
        }

        private ParticleSystem[] Systems(bool withChildren, bool includeInactive)
        {
            if (withChildren)
            {
                return GetComponentsInChildren<ParticleSystem>(includeInactive);
            }
            return includeInactive || gameObject.activeInHierarchy ? new[] { this } : new ParticleSystem[0];
        }
    }
}
