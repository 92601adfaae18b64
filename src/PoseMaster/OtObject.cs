/*
 * Drives a tappable object from player taps and broadcast signals: a tap fires the Anim1 animator
 * trigger, and signals re-arm its collider for a new pose, show a tutorial hand, or replay a tap
 * as a hint. Listeners are added in OnEnable and removed only in OnDestroy, so they stay attached
 * while the object is disabled. The Animator and BoxCollider2D cached in Awake are the state the
 * handlers work on.
 */
using Com.IxneLix.AudioBankTemplate;
using DG.Tweening;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace PoseMaster
{
public class OtObject : MonoBehaviour
{
	private void Awake()
	{
        this._myAnim = base.GetComponent<Animator>();
        this._myCollider = base.GetComponent<BoxCollider2D>();
        // If either component is missing, _beginPos and _minY keep their default zero values.
        if (!this._myAnim) return;
        if (!this._myCollider) return;
        this._beginPos = base.transform.localPosition;
        // The lower limit sits 0.157 units, scaled by Config.heightScreenRatio, below the start; a
        // start y of 1.0 with a ratio of 2 gives 1.0 - 0.314 = 0.686.
        this._minY = this._beginPos.y - 0.157f * Config.heightScreenRatio;
    }

	private void OnEnable()
	{
		SignalManager.AddListener(Const.OT_OBJECT_CHANGE_POSE, this.HandleChangePose);
		SignalManager.AddListener(Const.OT_OBJECT_HAND_TUT, this.HandleHandTut);
		SignalManager.AddListener(Const.OT_OBJECT_UNUSED, this.HandleUnusedSignal);
		SignalManager.AddListener(Const.OT_OBJECT_HINT, this.HandleHint);
	}

	private void OnDestroy()
	{
		SignalManager.RemoveListener(Const.OT_OBJECT_CHANGE_POSE, this.HandleChangePose);
		SignalManager.RemoveListener(Const.OT_OBJECT_HAND_TUT, this.HandleHandTut);
		SignalManager.RemoveListener(Const.OT_OBJECT_UNUSED, this.HandleUnusedSignal);
		SignalManager.RemoveListener(Const.OT_OBJECT_HINT, this.HandleHint);
	}

	private void EndGame()
	{
		this._myCollider.enabled = false;
	}

	private void OnMouseDown()
	{
        if (!this._myAnim) return;
        this._hasComplete = false;
        // Throttle: a tap at time 3.0 sets the next allowed trigger to 3.2, so a tap at 3.1 still
        // clears _hasComplete but fires no animation.
        if (Time.time > this._timeClick)
		{
			this._timeClick = Time.time + 0.2f;
			this._myAnim.SetTrigger("Anim1");
        }
	}

	private void OnMouseDrag()
	{
	}

	private void OnMouseUp()
	{
	}

	private void OnChangePose()
	{
		this._beginPos = base.transform.localPosition;
		this._minY = this._beginPos.y - 0.157f;
		this._myCollider.enabled = true;
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
	}

	private void OnHandTut()
	{
		this._handTut.localPosition = new Vector3(-29.4f, -203.9f, -63f);
		this._handTut.gameObject.SetActive(true);
	}

	private void OnHint()
	{
		// A hint goes through the tap path, so it obeys the same 0.2 second throttle.
		this.OnMouseDown();
		this.OnMouseUp();
	}

	private void HandleChangePose(Component sender, object param)
	{
		this.OnChangePose();
	}

	private void HandleHandTut(Component sender, object param)
	{
		this.OnHandTut();
	}

	private void HandleUnusedSignal(Component sender, object param)
	{
	}

	private void HandleHint(Component sender, object param)
	{
		this.OnHint();
	}

	[SerializeField]
	private Transform _handTut;

	[SerializeField]
	private Transform _target;

	private float _timeClick;

	private Animator _myAnim;

	private Vector3 _offset;

	private Vector3 _beginPos;

	private BoxCollider2D _myCollider;

	private float _minY;

	private bool _hasComplete;
}
}
