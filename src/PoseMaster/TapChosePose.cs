/*
 * Holds inspector settings for a tutorial step where a pose is picked by tapping: a renderer,
 * candidate sprites, a correct-pose index, a change interval and right and wrong animators. Start
 * and Update have no body.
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

        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
