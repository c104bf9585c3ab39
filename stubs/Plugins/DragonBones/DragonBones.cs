// Stands in for the DragonBones runtime: an armature component whose animation keeps the clip it plays and how often.
using UnityEngine;

namespace DragonBones
{
    public class Animation
    {
        private int playTimes;

        public string lastAnimationName { get; private set; }

        // playTimes below 1 loops for ever.
        public void Play(string animationName, int playTimes)
        {
            lastAnimationName = animationName;
            this.playTimes = playTimes;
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
    }
}
