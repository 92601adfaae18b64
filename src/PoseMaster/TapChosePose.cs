/*
 * A tutorial step where a pose is picked by tapping: _sprPose steps through _listPose every
 * _timeChangePose seconds until a tap on _rightPose plays _animRight and completes it; a tap on
 * another pose plays _animWrong.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PoseMaster
{
    public class TapChosePose : MonoBehaviour
    {
        [SerializeField] private SpriteRenderer _sprPose;
        [SerializeField] private List<Sprite> _listPose;
        [SerializeField] private int _rightPose;
        [SerializeField] private float _timeChangePose;
        [SerializeField] private Animator _animRight;
        [SerializeField] private Animator _animWrong;

        private int _countIndex = 0;
        private bool _hasComplete = false;
        private float _countTime;
        void Start()
        {
            _sprPose.sprite = _listPose[_countIndex];
        }

        // Update is called once per frame
        void Update()
        {
            if (_hasComplete)
            {
                return;
            }
            _countTime += Time.deltaTime;
            if (_countTime >= _timeChangePose)
            {
                _countTime = 0;
                _countIndex = (_countIndex + 1) % _listPose.Count;
                _sprPose.sprite = _listPose[_countIndex];
            }
        }

        private void OnMouseDown()
        {
            if (_hasComplete)
            {
                return;
            }
            _hasComplete = _countIndex == _rightPose;
            (_hasComplete ? _animRight : _animWrong).SetTrigger("Play");
        }
    }
}
