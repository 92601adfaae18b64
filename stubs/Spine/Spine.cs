// Stand-in for the Spine runtime (Spine, Spine.Unity): skeletons record the animation they are
// told to play and raise Complete when a one-shot animation ends; nothing is drawn. Without
// skeleton data every animation is zero seconds long.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class TrackEntry
    {
        public string Animation;
        public bool Loop;
        internal bool completed;
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public event TrackEntryDelegate Complete;
        readonly Dictionary<int, TrackEntry> _tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) =>
            _tracks[trackIndex] = new TrackEntry { Animation = animationName, Loop = loop };

        public TrackEntry GetCurrent(int trackIndex) => _tracks.TryGetValue(trackIndex, out var e) ? e : null;

        internal void Update()
        {
            foreach (var e in new List<TrackEntry>(_tracks.Values))
                if (!e.Loop && !e.completed)
                {
                    e.completed = true;
                    Complete?.Invoke(e);
                }
        }
    }
}

namespace Spine.Unity
{
    public abstract class SkeletonBase : MonoBehaviour
    {
        public string startingAnimation;
        public bool startingLoop;
        [NonSerialized] Spine.AnimationState _state;
        public Spine.AnimationState AnimationState => _state ??= new Spine.AnimationState();

        void Start()
        {
            if (!string.IsNullOrEmpty(startingAnimation)) AnimationState.SetAnimation(0, startingAnimation, startingLoop);
        }

        void Update() => AnimationState.Update();
    }

    public class SkeletonGraphic : SkeletonBase { }

    public class SkeletonAnimation : SkeletonBase { }
}
