/*
 * Completes a level once all its poses are done: Start gathers every PoseCtrl under this object
 * and registers for EventID.OnCheckComplete. Each event checks whether every pose reports
 * Complete. If so, it shows the heart, passes its position to GameMgr, waits 0.5 s and calls
 * GameMgr.OnLevelComplete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Observer;

namespace PoseMaster
{
    [Il2CppDummyDll.Token(Token = "0x2000069")]
    public class LevelCtrl : MonoBehaviour
    {
        [Il2CppDummyDll.Token(Token = "0x40001D1")]
        [Il2CppDummyDll.FieldOffset(Offset = "0xC")]
        [SerializeField]
        private GameObject _objHeart;

        [Il2CppDummyDll.Token(Token = "0x40001D2")]
        [Il2CppDummyDll.FieldOffset(Offset = "0x10")]
        private List<PoseCtrl> _allPose;

        /// <summary>
        /// Holds the exact delegate that was registered, so OnDestroy removes that same instance; a
        /// new lambda there would not match it.
        /// </summary>
        private System.Action<Component, object> _onCheckComplete;

        [Il2CppDummyDll.Token(Token = "0x6000282")]
        [Il2CppDummyDll.Address(RVA = "0x3C3CA8", Offset = "0x3C3CA8", VA = "0x3C3CA8")]
        private void Start()
        {
            _allPose = new List<PoseCtrl>();
            foreach (var pose in GetComponentsInChildren<PoseCtrl>())
                OnAddPose(pose);
            this.RegisterListener(EventID.OnCheckComplete, _onCheckComplete = (sender, param) => OnCheckComplete());
        }

        private void OnDestroy()
        {
            this.RemoveListener(EventID.OnCheckComplete, _onCheckComplete);
        }

        [Il2CppDummyDll.Token(Token = "0x6000283")]
        [Il2CppDummyDll.Address(RVA = "0x3C3DA8", Offset = "0x3C3DA8", VA = "0x3C3DA8")]
        private void OnAddPose(PoseCtrl pose)
        {
            _allPose.Add(pose);
        }

        [Il2CppDummyDll.Token(Token = "0x6000284")]
        [Il2CppDummyDll.Address(RVA = "0x3C3EB4", Offset = "0x3C3EB4", VA = "0x3C3EB4")]
        private void OnCheckComplete()
        {
            // The Count check is needed because TrueForAll returns true on an empty list, which
            // would complete a level that has no poses.
            if (_allPose.Count > 0 && _allPose.TrueForAll(pose => pose.Complete))
                StartCoroutine(CompleteLevelRoutine());
        }

        [Il2CppDummyDll.Token(Token = "0x6000286")]
        [Il2CppDummyDll.Address(RVA = "0x3C403C", Offset = "0x3C403C", VA = "0x3C403C")]
        private IEnumerator CompleteLevelRoutine()
        {
            _objHeart.SetActive(true);
            // The heart is activated before its position is read and cached.
            GameMgr.Instance.CacheHeartPos(_objHeart.transform.position);
            yield return new WaitForSeconds(0.5f);
            GameMgr.Instance.OnLevelComplete();
        }
    }
}
