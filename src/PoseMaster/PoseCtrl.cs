/*
 * Lets the player drag an object downward toward a target: a drop at the target's exact height
 * snaps it there, swaps its sprite to the correct pose and posts OnCheckComplete. Each drag step
 * clamps Y between a screen-derived floor and the object's current Y, so the object can sink or
 * hold but never rise. Signals re-arm the collider for the next pose, replay the idle animation as
 * a suggestion, or block input at game end. CurPose, TruePose and Complete expose this state,
 * which PartCtrl reads every frame.
 */
using System.Collections.Generic;
using Com.IxneLix.AudioBankTemplate;
using DG.Tweening;
using IxneLixKingsEng24h;
using Observer;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace PoseMaster
{
public class PoseCtrl : MonoBehaviour
{
    public bool Complete
    {
        get
        {
            return this._hasComplete;
        }
    }

    public int CurPose
    {
        get
        {
            return this._currentPose;
        }
    }
	public int TruePose
    {
        get
        {
            return this._truePose;
        }
    }

    private void Awake()
    {
        this._myAnim = base.GetComponent<Animator>();
        this._myCollider = base.GetComponent<BoxCollider2D>();
        this._beginPos = base.transform.position;

        float minSuggestY = Config.SetupYScreen(4.5f, 7.7f);
        // The drag floor is half a unit above the Y that Config.SetupYScreen returns for these
        // arguments.
        this._minY = minSuggestY + 0.5f;
    }

	private void OnEnable()
	{
		SignalManager.AddListener(Const.POSE_CTRL_CHANGE_POSE, this.HandleChangePose);
		SignalManager.AddListener(Const.POSE_CTRL_SHOW_SUGGEST, this.HandleShowSuggest);
		SignalManager.AddListener(Const.POSE_CTRL_UNUSED, this.HandleUnusedSignal);
		SignalManager.AddListener(Const.POSE_CTRL_END_GAME, this.HandleEndGame);
	}

	private void OnDestroy()
	{
		SignalManager.RemoveListener(Const.POSE_CTRL_CHANGE_POSE, this.HandleChangePose);
		SignalManager.RemoveListener(Const.POSE_CTRL_SHOW_SUGGEST, this.HandleShowSuggest);
		SignalManager.RemoveListener(Const.POSE_CTRL_UNUSED, this.HandleUnusedSignal);
		SignalManager.RemoveListener(Const.POSE_CTRL_END_GAME, this.HandleEndGame);
	}

	private void EndGame()
	{
		this._myCollider.enabled = false;
	}

	private void OnMouseDown()
	{
		this._hasComplete = false;
		this._hasDrag = false;
		Vector3 position = Vector3.zero;
		if (Camera.main)
		{
			position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			position.z = 0;
		}
		// Keeping the grab offset stops the object from jumping so that its pivot sits under the
		// pointer.
		this._offset = position - base.transform.position;
		if (Time.time > this._timeClick)
		{
			this._timeClick = Time.time + 0.2f;
			this._myAnim.SetTrigger("Tick");
		}
	}

	private void OnMouseDrag()
	{
		if (Game.hasChangePos || this._hasComplete)
		{
			return;
		}
		Vector3 position = Vector3.zero;
		if (Camera.main)
		{
			position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			position.z = 0;
		}
		Vector3 vector = position - this._offset;
		// Example: with a floor of 5.0 and a current y of 6.0, a pointer asking for 6.5 leaves y
		// at 6.0, and one asking for 4.0 gives 5.0.
		vector.y = Mathf.Clamp(vector.y, this._minY, base.transform.position.y);

		base.transform.position = vector;
	}

	private void OnMouseUp()
	{
		if (Game.hasChangePos || this._hasComplete)
		{
			return;
		}
		// A release more than 0.001 units off the target's height only plays Idle and leaves the
		// object where it was dropped.
		if (Mathf.Abs(base.transform.position.y - this._rightPosition.position.y) > 0.001f)
		{
			this._myAnim.SetTrigger("Idle");
			return;
		}
		this._myCollider.enabled = false;
		this._currentPose = this._truePose;
		// _truePose doubles as the index into _listPose, so the list needs more than _truePose
		// entries.
		this._sprPose.sprite = this._listPose[this._currentPose];
		base.transform.DOMove(this._rightPosition.position, 0.3f, false).OnComplete(delegate()
		{
			this._myAnim.SetTrigger("Tik");
		});
		// This is set before the 0.3 second tween ends, so drags and releases during the snap are
		// ignored.
		this._hasComplete = true;
		this.PostEvent(EventID.OnCheckComplete);
	}

	private void OnChangePose()
	{
		this._beginPos = base.transform.position;

		float minSuggestY = Config.SetupYScreen(4.5f, 7.7f);
		this._minY = minSuggestY + 0.5f;
		this._myCollider.enabled = true;
	}

	private void OnShowSuggest()
	{
		if (!this._hasComplete)
		{
			this._myAnim.SetTrigger("Idle");
		}
	}

	private void HandleChangePose(Component sender, object param)
	{
		this.OnChangePose();
	}

	private void HandleShowSuggest(Component sender, object param)
	{
		this.OnShowSuggest();
	}

	private void HandleUnusedSignal(Component sender, object param)
	{
	}

	private void HandleEndGame(Component sender, object param)
	{
		this.EndGame();
	}

	[SerializeField]
	private List<Sprite> _listPose;

	[SerializeField]
	private SpriteRenderer _sprPose;

	[SerializeField]
	private int _truePose;

	[SerializeField]
	private int _currentPose;

	[SerializeField]
	private Transform _rightPosition;

	private float _timeClick;

	private Animator _myAnim;

	private Vector3 _offset;

	private Vector3 _beginPos;

	private bool _hasComplete;

	private bool _hasDrag;

	private BoxCollider2D _myCollider;

	private float _minY;
}
}
