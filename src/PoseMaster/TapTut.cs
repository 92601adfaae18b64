/*
 * The first level's tap tutorial: _handTap shows while _pose waits for its tap. A tap hides it, and
 * after 3 s more without the pose done (counted in _timeCount) it shows again.
 */
using UnityEngine;
using Spine.Unity;

namespace PoseMaster
{
    public class TapTut : MonoBehaviour
    {
        [SerializeField] private GameObject _handTap;
        [SerializeField] private PoseCtrl _pose;
        private float _timeCount;
        // Start is called before the first frame update
        void Start()
        {
            _handTap.SetActive(true);
        }

        // Update is called once per frame
        void Update()
        {
            if (_pose.Complete)
            {
                _handTap.SetActive(false);
                return;
            }
            _timeCount += Time.deltaTime;
            if (_timeCount >= 3f)
            {
                _handTap.SetActive(true);
            }
        }

       

        private void OnMouseDown()
        {
            _timeCount = 0;
            _handTap.SetActive(false);
        }
    }
}
