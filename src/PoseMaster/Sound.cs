/*
 * Defines a serializable sound entry that links an ID and a SoundType to an audio clip, and the
 * set of sound kinds.
 */
using UnityEngine;

namespace PoseMaster
{
    [System.Serializable]
    public class Sound
    {
        public string ID;
        public SoundType Type;
        public AudioClip Audio;
    }

    public enum SoundType
    {
        PoseTouch,
        LevelComplete,
        LevelFail,
        NewLevel,
        Shocked,
        CameraShutter,
        MatchPose
    }
}
