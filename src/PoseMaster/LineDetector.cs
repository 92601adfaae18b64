using UnityEngine;
using DG.Tweening;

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

        [Il2CppDummyDll.Token(Token = "0x600028D")]
        [Il2CppDummyDll.Address(RVA = "0x3C4344", Offset = "0x3C4344", VA = "0x3C4344")]
        private void Awake()
        {
        }

        [Il2CppDummyDll.Token(Token = "0x600028E")]
        [Il2CppDummyDll.Address(RVA = "0x3C43E0", Offset = "0x3C43E0", VA = "0x3C43E0")]
        private void Start()
        {
        }

        [Il2CppDummyDll.Token(Token = "0x600028F")]
        [Il2CppDummyDll.Address(RVA = "0x3C44E8", Offset = "0x3C44E8", VA = "0x3C44E8")]
        private void OnDestroy()
        {
        }

        [Il2CppDummyDll.Token(Token = "0x6000290")]
        [Il2CppDummyDll.Address(RVA = "0x3BE824", Offset = "0x3BE824", VA = "0x3BE824")]
        public void OnDetectLine()
        {
        }

        [Il2CppDummyDll.Token(Token = "0x6000291")]
        [Il2CppDummyDll.Address(RVA = "0x3C4594", Offset = "0x3C4594", VA = "0x3C4594")]
        private bool IsRight(Vector2 position)
        {
            return default(bool);
        }

        [Il2CppDummyDll.Token(Token = "0x6000292")]
        [Il2CppDummyDll.Address(RVA = "0x3C4658", Offset = "0x3C4658", VA = "0x3C4658")]
        public void ShowSuggest()
        {
        }

        [Il2CppDummyDll.Token(Token = "0x6000293")]
        [Il2CppDummyDll.Address(RVA = "0x3C47D8", Offset = "0x3C47D8", VA = "0x3C47D8")]
        public void SkipLevel()
        {
        }

        [Il2CppDummyDll.Token(Token = "0x6000295")]
        [Il2CppDummyDll.Address(RVA = "0x3C484C", Offset = "0x3C484C", VA = "0x3C484C")]
        private void OnSuggestEvent(Component sender, object param)
        {
        }

        [Il2CppDummyDll.Token(Token = "0x6000296")]
        [Il2CppDummyDll.Address(RVA = "0x3C4850", Offset = "0x3C4850", VA = "0x3C4850")]
        private void OnSkipEvent(Component sender, object param)
        {
        }
    }
}
