/*
 * Keeps a hand-tap prefab and a BoxCollider2D for the level 0 tutorial. Start, Update and
 * OnShowHandTap have no body, so the prefab is never instantiated here.
 */
using UnityEngine;

namespace PoseMaster
{
    public class TutorialLevel0 : MonoBehaviour
    {
        [SerializeField] private GameObject _prfHandTap;
        [SerializeField] private BoxCollider2D _poseCtrl;
        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        private void OnShowHandTap()
        {
           
        }
    }
}
