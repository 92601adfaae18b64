/*
 * Plays a hand demo at scene start: every listed BoxCollider2D is disabled, the hand is shown and
 * tweened with DOTween along a Catmull-Rom path through the colliders' positions, and on
 * completion the colliders are re-enabled and the hand hidden.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;

namespace PoseMaster
{
    [Il2CppDummyDll.Token(Token = "0x2000067")]
    public class IntroHand : MonoBehaviour
    {
        [Il2CppDummyDll.Token(Token = "0x40001CB")]
        [Il2CppDummyDll.FieldOffset(Offset = "0xC")]
        [SerializeField]
        private Transform _transHand;

        [Il2CppDummyDll.Token(Token = "0x40001CC")]
        [Il2CppDummyDll.FieldOffset(Offset = "0x10")]
        [SerializeField]
        private List<BoxCollider2D> _dragObj;

        [Il2CppDummyDll.Token(Token = "0x600027E")]
        [Il2CppDummyDll.Address(RVA = "0x3C37A0", Offset = "0x3C37A0", VA = "0x3C37A0")]
        private void Start()
        {
            _dragObj.ForEach(obj => obj.enabled = false);
            _transHand.gameObject.SetActive(true);
            // Positions are read once, in list order; the path starts after 0.5 s and lasts 1.5 s,
            // and later moves of the objects are not followed.
            _transHand.DOPath(_dragObj.Select(obj => obj.transform.position).ToArray(), 1.5f, PathType.CatmullRom)
                .SetDelay(0.5f).OnComplete(OnHandComplete);
        }

        [Il2CppDummyDll.Token(Token = "0x600027F")]
        [Il2CppDummyDll.Address(RVA = "0x3C3BD4", Offset = "0x3C3BD4", VA = "0x3C3BD4")]
        private void OnHandComplete()
        {
            // The colliders are enabled only here, so they can't be interacted with until the demo
            // ends.
            _dragObj.ForEach(obj => obj.enabled = true);
            _transHand.gameObject.SetActive(false);
        }
    }
}
