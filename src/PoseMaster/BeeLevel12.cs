/*
 * A bee flies a randomized three-point curve back and forth without end and is destroyed once it
 * sinks to a floor height or reaches world x 0.1 or less. Awake measures the camera's visible
 * area, derives the floor and the path points, starts the tween and sets the animator parameter.
 * OnEnable then subscribes to events and starts a per-frame coroutine that compares position
 * against the floor Awake stored.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Observer;
using UnityEngine;

namespace PoseMaster
{
    public class BeeLevel12 : MonoBehaviour
    {
        [SerializeField] private Transform _rightPosition;
        [SerializeField] private List<GameObject> _childBee;
        private Animator _myAnim;
        private Vector3 _offset;
        private Vector3 _beginPos;
        private bool _hasComplete = false;
        private BoxCollider2D _myCollider;
        private System.Action<Component, object> _onChangePose, _onShowSuggest;

        /// <summary>
        /// Floor height, 1.7 world units above the bottom of the view. It is set in Awake and read
        /// every frame by ISplashCheckComplete.
        /// </summary>
        private float _minY;

        void Awake()
        {
            _myCollider = GetComponent<BoxCollider2D>();


            _myAnim = this.GetComponent<Animator>();
            _beginPos = this.gameObject.transform.localPosition;

            // Viewport points at the middle of each screen edge, projected at the far clip
            // distance, give the visible world bounds.
            Vector3 leftCam = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0.5f, Camera.main.farClipPlane));
            Vector3 rightCam =
                Camera.main.ViewportToWorldPoint(new Vector3(1f, 0.5f, Camera.main.farClipPlane));
            Vector3 upCam = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 1f, Camera.main.farClipPlane));
            Vector3 downCam = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0f, Camera.main.farClipPlane));

            float widthCam = rightCam.x - leftCam.x;
            float heightCam = upCam.y - downCam.y;
            _minY = downCam.y + 1.7f;
            // Mid top right
            float posX = Random.Range(0.45f, 0.68f);
            float posY = Random.Range(0.5f, 0.8f);

            // The target is a fraction of the view measured from the bottom-centre x. For example,
            // centre x 0, width 10 and posX 0.5 give maxX 5.
            float maxX = downCam.x + widthCam * posX;
            float maxY = downCam.y + heightCam * posY;

            // Abs makes the path always extend toward +x from the start, whichever side of maxX
            // the bee begins on.
            float spaceX = maxX - this._beginPos.x;
            spaceX = Mathf.Abs(spaceX);

            Vector3 newPos = this.transform.localPosition;
            newPos.x += spaceX;


            List<int> listRandom = new List<int>() { -1, 1};
            int randomRotate = listRandom[Random.Range(0, listRandom.Count)];

            float offSetY = Random.Range(1f, 2f);

            float spaceY = Mathf.Abs(newPos.y - _minY);
            // The apex sits near half of spaceX and 1 to 2 units above maxY. For example, spaceX 4
            // puts its x between 2 and 3.
            float point_2x = Random.Range(0.5f * spaceX, 0.5f * spaceX + 1f);
            float point_2y = maxY + offSetY;

            Vector3 pos_1 = _rightPosition.position;
            Vector3 pos_2 = new Vector3(point_2x, point_2y, pos_1.z);
            // The far end is at twice spaceX and 1.5 units above the floor, so the turning point
            // stays just above the removal height.
            Vector3 pos_3 = new Vector3(2f * spaceX, _minY + 1.5f, pos_1.z);

            Vector3[] path = { pos_1, pos_2, pos_3 };

            Rigidbody2D rigid = this.GetComponent<Rigidbody2D>();

            // Kinematic keeps gravity and collisions from moving the body while the tween drives
            // the transform.
            if(rigid != null)
            {
                rigid.bodyType = RigidbodyType2D.Kinematic;
            }

            // With -1 loops and Yoyo, the 4-second path plays forward and then backward
            // repeatedly, starting 0.2 seconds after Awake.
            this.transform.DOPath(path, 4f, PathType.CatmullRom)
            .SetLoops(-1, LoopType.Yoyo)
            .SetEase(Ease.Linear).OnComplete(()=> {Destroy(this.gameObject);}).SetDelay(0.2f);

            _myAnim.SetInteger("Stt", 1);


            listRandom.Clear();
            listRandom = null;
            }

        void OnEnable()
        {
            this.RegisterListener(EventID.OnChangePose, _onChangePose = (sender, param) => OnChangePose());
            this.RegisterListener(EventID.OnShowSuggest, _onShowSuggest = (sender, param) => OnShowSuggest());
            this.StartCoroutine(this.IStart());
        }

        void OnDestroy()
        {
            this.RemoveListener(EventID.OnChangePose, _onChangePose);
            this.RemoveListener(EventID.OnShowSuggest, _onShowSuggest);
        }

        private void EndGame()
        {
            // Posts OnCheckComplete with payload 1. DragItem listens for this event and stops
            // snapping items back.
            this.PostEvent(EventID.OnCheckComplete, 1);

        }

        private void OnMouseDown()
        {
            
        }


        private void OnMouseDrag()
        {
           
            
        }

        private void OnMouseUp()
        {
           
        }

        private IEnumerator IStart()
        {
            this.StartCoroutine(this.ISplashCheckComplete());
            yield break;
        }

        private IEnumerator ISplashCheckComplete()
        {
            while (true)
            {
                // Polling stops when no game controller instance exists, and the bee is then left
                // alone.
                if (GameMgr.Instance == null)
                {
                    break;
                }

                // Both tests read the world position, as the floor and the edge are world values.
                if (this.transform.position.y <= _minY || this.transform.position.x <= 0.1f)
                {
                    Destroy(this.gameObject);
                    break;
                }

                yield return null;
            }

            yield break;
        }

        void OnChangePose()
        {
            
           
        }

        private void OnShowSuggest()
        {
            
        }
    }
}
