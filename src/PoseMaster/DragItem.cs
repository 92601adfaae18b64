/*
 * An item follows the first touch while dragged and returns to its starting local position on
 * release, unless an OnCheckComplete event has already marked the level done. OnMouseDown records
 * the offset between item and finger, OnMouseDrag keeps that offset while following the touch, and
 * OnMouseUp restores the position that Start stored.
 */
using Observer;
using UnityEngine;

namespace PoseMaster
{
    public class DragItem : MonoBehaviour
    {
        private float _timeClick;
        private Vector3 _offset;
        private Vector3 _beginPos;
        private bool _hasDrag = false;
        private BoxCollider2D _myCollider;

        private float _minY;
        
        private bool _hasComplete = false;
        private System.Action<Component, object> _onHint, _onCheckComplete;

        void Start()
        {
            _myCollider = GetComponent<BoxCollider2D>();


            // The start position is captured once, so snap-back always returns to where the item
            // sat when Start ran.
            _beginPos = this.gameObject.transform.localPosition;

            Vector3 leftCam = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0.5f, Camera.main.farClipPlane));
            Vector3 rightCam =
                Camera.main.ViewportToWorldPoint(new Vector3(1f, 0.5f, Camera.main.farClipPlane));
            Vector3 upCam = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 1f, Camera.main.farClipPlane));
            Vector3 downCam = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0f, Camera.main.farClipPlane));

            float widthCam = rightCam.x - leftCam.x;
            float heightCam = upCam.y - downCam.y;
            _minY = downCam.y + 1.7f;
        }

        private void OnMouseDown()
        {
            // Reads touch 0 directly, so at least one touch must be active. With none, GetTouch
            // throws.
            var value = Input.GetTouch(0);
            
            // For example, with the item at (2,1) and the finger mapping to (1.5,0.5), the offset
            // is (0.5,0.5), which keeps the grab point under the finger.
            _offset = this.gameObject.transform.localPosition -
                      Camera.main.ScreenToWorldPoint(new Vector3(value.position.x, value.position.y,
                          this.gameObject.transform.localPosition.z));
        }

        void OnEnable()
        {
            this.RegisterListener(EventID.OnShowSuggest, _onHint = (sender, param) => OnHint());
            this.RegisterListener(EventID.OnCheckComplete, _onCheckComplete = (sender, param) => EndGame());
        }

        void OnDestroy()
        {
            this.RemoveListener(EventID.OnShowSuggest, _onHint);
            this.RemoveListener(EventID.OnCheckComplete, _onCheckComplete);
        }

        private void EndGame()
        {
            // Nothing clears this flag, so every later release leaves the item where it was
            // dropped.
            _hasComplete = true;
        }
        
        private void OnMouseDrag()
        {


            if (SoundManager.Instance.SoundOn == true && _hasDrag == false)
            {
                _hasDrag = true;
            }
            
            // z is set to 0 before the offset is added, so the item's z ends up equal to the
            // offset's z.
            this.gameObject.transform.localPosition =
                new Vector3(Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position).x,
                            Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position).y, 0f) + _offset;
        }

        private void OnMouseUp()
        {
            _hasDrag = false;

         


            // Before completion, every release sends the item straight back without a tween.
            if (_hasComplete == false)
            {
                this.transform.localPosition = _beginPos;
            }
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
        }

        private void OnHint()
        {
            
        }
    }
}
