// Stands in for the Spine runtime (Spine, Spine.Unity): keeps the current clip per track and raises Complete each time a clip has played once.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class TrackEntry
    {
        // Skeleton data is not loaded here, so every clip lasts one second.
        internal const float ClipDuration = 1f;
        internal string animation;
        internal bool loop;
        internal float time;

        public override string ToString()
        {
            return animation;
        }
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        // Raised when a clip reaches its end (on every pass of a looping clip).
        public TrackEntryDelegate Complete;
        private readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry { animation = animationName, loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }

        // Advances every track by dt seconds.
        public void Update(float dt)
        {
            foreach (var entry in new List<TrackEntry>(tracks.Values))
            {
                if (!entry.loop && entry.time >= TrackEntry.ClipDuration)
                {
                    continue;
                }
                float before = entry.time;
                entry.time += dt;
                if ((int)(entry.time / TrackEntry.ClipDuration) > (int)(before / TrackEntry.ClipDuration))
                {
                    Complete?.Invoke(entry);
                }
            }
        }
    }
}

namespace Spine.Unity
{
    // The UI skeleton: its animation state advances every frame.
    public class SkeletonGraphic : MonoBehaviour
    {
        private Spine.AnimationState state;

        public Spine.AnimationState AnimationState
        {
            get { return state ?? (state = new Spine.AnimationState()); }
        }

        private void Update()
        {
            AnimationState.Update(Time.deltaTime);
        }
    }
}
