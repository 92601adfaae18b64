// Stand-in for Unity's UI, events, video and scene-management modules (UnityEngine.UI,
// UnityEngine.Events, UnityEngine.Video, UnityEngine.SceneManagement).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        List<UnityAction> _calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => _calls.Add(call);
        public void RemoveAllListeners() => _calls.Clear();

        public void Invoke()
        {
            foreach (var call in _calls.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        /// <summary>
        /// Unclamped here, unlike Unity, which clamps fillAmount to 0..1.
        /// </summary>
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler prepareCompleted;
        public float playbackSpeed = 1;
        public double length, time;
        public bool isPlaying { get; private set; }

        // Preparing takes until the next frame; then prepareCompleted is raised.
        public void Prepare() => MainThread.Post(() => prepareCompleted?.Invoke(this));

        /// <summary>
        /// Only sets isPlaying here; time never advances, unlike a playing Unity VideoPlayer.
        /// </summary>
        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Empty here, unlike Unity's SceneManager, which loads and lists scenes.
    /// </summary>
    public static class SceneManager { }
}
