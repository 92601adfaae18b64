/*
 * The level 0 tutorial: a hand tap from _prfHandTap shows over the pose that _poseCtrl belongs to
 * until that pose is done and its collider is off.
 */
using UnityEngine;

namespace PoseMaster
{
    public class TutorialLevel0 : MonoBehaviour
    {
        [SerializeField] private GameObject _prfHandTap;
        [SerializeField] private BoxCollider2D _poseCtrl;
        private GameObject _handTap;
        // Start is called before the first frame update
        void Start()
        {
            OnShowHandTap();
        }

        // Update is called once per frame
        void Update()
        {
            if (_handTap && !_poseCtrl.enabled)
            {
                Destroy(_handTap);
            }
        }

        private void OnShowHandTap()
        {
            _handTap = Instantiate(_prfHandTap, transform);
            _handTap.transform.position = _poseCtrl.transform.position;
        }
    }
}
