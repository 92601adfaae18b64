/*
 * Judges a player's line: CreateLine sets a deadline, and UpdateLinePos writes the two endpoints
 * into the EdgeCollider2D, calling OnDetectLine on the first update at or past that deadline.
 * OnDetectLine clears the deadline and compares the line's midpoint with the midpoint of the
 * tutorial LineRenderer's first two points. Within 0.5 units it runs the right action, which marks
 * the DrawLine complete and calls GameMgr.OnLevelComplete; otherwise it plays the Shocked sound.
 * The OnShowSuggest and SkipLevel events from EventDispatcher show the hint, and a skip also runs
 * the right action.
 */
using UnityEngine;
using DG.Tweening;
using Observer;

namespace PoseMaster
{
    [Il2CppDummyDll.Token(Token = "0x200006B")]
    public class LineDetector : MonoBehaviour
    {
        [Il2CppDummyDll.Token(Token = "0x40001D6")]
        [Il2CppDummyDll.FieldOffset(Offset = "0xC")]
        [SerializeField]
        private DrawLine _drawCtrl;

        [Il2CppDummyDll.Token(Token = "0x40001D7")]
        [Il2CppDummyDll.FieldOffset(Offset = "0x10")]
        [SerializeField]
        private GameObject _handTut;

        [Il2CppDummyDll.Token(Token = "0x40001D8")]
        [Il2CppDummyDll.FieldOffset(Offset = "0x14")]
        private LineRenderer _lineTutorial;

        [Il2CppDummyDll.Token(Token = "0x40001D9")]
        [Il2CppDummyDll.FieldOffset(Offset = "0x18")]
        private EdgeCollider2D _myCollider;

        [Il2CppDummyDll.Token(Token = "0x40001DA")]
        [Il2CppDummyDll.FieldOffset(Offset = "0x1C")]
        private UnityEngine.Events.UnityAction _actionWrong;

        [Il2CppDummyDll.Token(Token = "0x40001DB")]
        [Il2CppDummyDll.FieldOffset(Offset = "0x20")]
        private UnityEngine.Events.UnityAction _actionRight;

        public Color _lineColor = Color.white;
        /// <summary>
        /// float.MaxValue means not armed: Time.time never reaches it, so updates don't judge
        /// anything until CreateLine runs.
        /// </summary>
        private float _timeDetect = float.MaxValue;

        [Il2CppDummyDll.Token(Token = "0x600028D")]
        [Il2CppDummyDll.Address(RVA = "0x3C4344", Offset = "0x3C4344", VA = "0x3C4344")]
        private void Awake()
        {
            _myCollider = GetComponent<EdgeCollider2D>();
            // Passing true finds the LineRenderer even while the hand object is inactive.
            _lineTutorial = _handTut.GetComponentInChildren<LineRenderer>(true);
        }

        [Il2CppDummyDll.Token(Token = "0x600028E")]
        [Il2CppDummyDll.Address(RVA = "0x3C43E0", Offset = "0x3C43E0", VA = "0x3C43E0")]
        private void Start()
        {
            // These delegates are built in Start and called by OnDetectLine and SkipLevel with no
            // null check, so those calls need Start to have run first.
            _actionRight = () =>
            {
                _drawCtrl.SetComplete(true);
                GameMgr.Instance.OnLevelComplete();
            };
            _actionWrong = () => SoundManager.Instance.OnPlaySound(SoundType.Shocked);
            EventDispatcher.AddListener(EventID.OnShowSuggest, OnSuggestEvent);
            EventDispatcher.AddListener(EventID.SkipLevel, OnSkipEvent);
        }

        [Il2CppDummyDll.Token(Token = "0x600028F")]
        [Il2CppDummyDll.Address(RVA = "0x3C44E8", Offset = "0x3C44E8", VA = "0x3C44E8")]
        private void OnDestroy()
        {
            EventDispatcher.RemoveListener(EventID.OnShowSuggest, OnSuggestEvent);
            EventDispatcher.RemoveListener(EventID.SkipLevel, OnSkipEvent);
        }

        // A new line is judged once it has been held for the level's maxSeconds.
        public void CreateLine(float maxSeconds)
        {
            // Resets the collider to two points, both at the zero vector.
            _myCollider.points = new Vector2[2];
            // With maxSeconds = 2 at Time.time = 10, the line is judged on the first UpdateLinePos
            // at or after 12.
            _timeDetect = Time.time + maxSeconds;
        }

        public void UpdateLinePos(Vector2 left, Vector2 right)
        {
            _myCollider.points = new[] { left, right };
            // Judging happens only inside this call, so if updates stop before the deadline, the
            // line is never judged.
            if (Time.time >= _timeDetect)
                OnDetectLine();
        }

        [Il2CppDummyDll.Token(Token = "0x6000290")]
        [Il2CppDummyDll.Address(RVA = "0x3BE824", Offset = "0x3BE824", VA = "0x3BE824")]
        public void OnDetectLine()
        {
            // The deadline is cleared before judging so later updates of the same line don't judge
            // it again.
            _timeDetect = float.MaxValue;
            var points = _myCollider.points;
            // Example: endpoints (0,0) and (2,0) give the midpoint (1,0). Tutorial points (0.8,0)
            // and (1.2,0.2) give (1,0.1). The distance is 0.1, which is within 0.5, so the right
            // action runs.
            if (IsRight((points[0] + points[1]) * 0.5f))
                _actionRight();
            else
                _actionWrong();
        }

        [Il2CppDummyDll.Token(Token = "0x6000291")]
        [Il2CppDummyDll.Address(RVA = "0x3C4594", Offset = "0x3C4594", VA = "0x3C4594")]
        private bool IsRight(Vector2 position)
        {
            // The Vector3 sum is converted to Vector2, which drops z, so only x and y are
            // compared.
            Vector2 rightCenter = (_lineTutorial.GetPosition(0) + _lineTutorial.GetPosition(1)) * 0.5f;
            return Vector2.Distance(position, rightCenter) <= 0.5f;
        }

        [Il2CppDummyDll.Token(Token = "0x6000292")]
        [Il2CppDummyDll.Address(RVA = "0x3C4658", Offset = "0x3C4658", VA = "0x3C4658")]
        public void ShowSuggest()
        {
            _handTut.SetActive(true);
            // Enables the renderer directly as well as activating the hand.
            _lineTutorial.enabled = true;
        }

        [Il2CppDummyDll.Token(Token = "0x6000293")]
        [Il2CppDummyDll.Address(RVA = "0x3C47D8", Offset = "0x3C47D8", VA = "0x3C47D8")]
        public void SkipLevel()
        {
            // A skip shows the hint first and then completes the level as if the line were right.
            ShowSuggest();
            _actionRight();
        }

        [Il2CppDummyDll.Token(Token = "0x6000295")]
        [Il2CppDummyDll.Address(RVA = "0x3C484C", Offset = "0x3C484C", VA = "0x3C484C")]
        private void OnSuggestEvent(Component sender, object param)
        {
            ShowSuggest();
        }

        [Il2CppDummyDll.Token(Token = "0x6000296")]
        [Il2CppDummyDll.Address(RVA = "0x3C4850", Offset = "0x3C4850", VA = "0x3C4850")]
        private void OnSkipEvent(Component sender, object param)
        {
            SkipLevel();
        }
    }
}
