/*
 * Stores a tap-hand object, a PoseCtrl and a timer for the first level's tap tutorial. Start,
 * Update and OnMouseDown are empty, so a click on its collider does nothing.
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
            
        }

        // Update is called once per frame
        void Update()
        {
           
        }

       

        private void OnMouseDown()
        {
            
        }
    }
}
