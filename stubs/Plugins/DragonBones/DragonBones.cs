// Stands in for the DragonBones runtime: an armature component whose animation keeps the clip it plays and how often.
using UnityEngine;

namespace DragonBones
{
    public class Animation
    {
        // Armature data is not loaded here, so every clip lasts one second.
        private const float ClipDuration = 1f;
        private int playTimes;
        private float time;

        public string lastAnimationName { get; private set; }

        // True once a clip with a set number of plays has played them all.
        public bool isCompleted
        {
            get { return playTimes > 0 && time >= playTimes * ClipDuration; }
        }

        // playTimes below 1 loops for ever.
        public void Play(string animationName, int playTimes)
        {
            lastAnimationName = animationName;
            this.playTimes = playTimes;
            time = 0;
        }

        internal void Advance(float dt)
        {
            time += dt;
        }
    }

    public class UnityArmatureComponent : MonoBehaviour
    {
        public int sortingOrder;
        private Animation anim;

        public Animation animation
        {
            get { return anim ?? (anim = new Animation()); }
        }

        private void Update()
        {
            animation.Advance(Time.deltaTime);
        }
    }
}
