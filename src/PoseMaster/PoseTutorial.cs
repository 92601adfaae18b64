/*
 * Tutorial version of a draggable pose object: all mouse input is ignored while
 * Game.hasMoveTutorial is set, and when the move-tutorial-done signal arrives the idle animation
 * replays and a tap hand appears. Dragging clamps Y between a screen-derived floor and the current
 * Y, while success is judged by X alone. A release within 0.001 of the target's X hides the hand,
 * disables the collider and snaps the object over 0.3 seconds. Each use of the Animator, collider
 * and hand is null-checked, so a missing piece is skipped rather than failing.
 */
using System.Collections.Generic;
using Com.IxneLix.AudioBankTemplate;
using DG.Tweening;
using IxneLixKingsEng24h;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace PoseMaster
{
public class PoseTutorial : MonoBehaviour
{
    public bool Complete
    {
        get
        {
            return this._hasComplete;
        }
    }

	public int TruePose
    {
        get
        {
            return this._truePose;
        }
    }
    public int CurrentPos
    {
        get
        {
            return this._currentPose;
        }
    }

    private void Awake()
    {
        this._myAnim = base.GetComponent<Animator>();
        this._myCollider = base.GetComponent<BoxCollider2D>();
        this._beginPos = base.transform.position;

        float minSuggestY = Config.SetupYScreen(4.5f, 7.7f);
        // The drag floor is half a unit above the Y returned by Config.SetupYScreen for these
        // arguments.
        this._minY = minSuggestY + 0.5f;
    }

	private void OnEnable()
    {
		SignalManager.AddListener(Const.POSE_TUTORIAL_CHANGE_POSE, this.HandleChangePose);
		SignalManager.AddListener(Const.POSE_TUTORIAL_MOVE_TUTORIAL_DONE, this.HandleMoveTutorialDone);
	}

	private void OnDestroy()
    {
		SignalManager.RemoveListener(Const.POSE_TUTORIAL_CHANGE_POSE, this.HandleChangePose);
		SignalManager.RemoveListener(Const.POSE_TUTORIAL_MOVE_TUTORIAL_DONE, this.HandleMoveTutorialDone);
	}

	private void EndGame()
    {
        if (this._handTap != null)
        {
			this._handTap.gameObject.SetActive(false);
        }
	}

	private void OnMouseDown()
    {
        if (Game.hasMoveTutorial)
        {
            return;
        }
        if (this._myCollider != null)
        {
			this._myCollider.enabled = true;
        }
		this._hasComplete = false;
		Vector3 position = Vector3.zero;
		if (Camera.main)
        {
			position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			position.z = 0;
		}
		this._offset = position - base.transform.position;
        // Throttle: after a press at 3.0, the Tick trigger fires again only for presses after 3.2.
        if (Time.time > this._timeClick)
        {
			this._timeClick = Time.time + 0.2f;
            if (this._myAnim != null)
		    {
		    	this._myAnim.SetTrigger("Tick");
            }
		}
	}

	private void OnMouseDrag()
    {
        if (Game.hasMoveTutorial)
        {
            return;
        }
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
		// X follows the pointer freely while Y can only hold or drop; with a floor of 5.0 and a
		// current y of 6.0, a requested 6.5 becomes 6.0 and a requested 4.0 becomes 5.0.
		vector.y = Mathf.Clamp(vector.y, this._minY, base.transform.position.y);

		base.transform.position = vector;
	}

	private void OnMouseUp()
    {
        if (Game.hasMoveTutorial)
        {
            return;
        }
        if (Game.hasChangePos || this._hasComplete)
        {
			return;
		}
		// Example: with a target x of 2.0, releasing at 2.0005 succeeds, while releasing at 2.01
		// only plays Idle.
		if (Mathf.Abs(base.transform.position.x - this._rightPosition.position.x) > 0.001f)
		{
            if (this._myAnim != null)
            {
                this._myAnim.SetTrigger("Idle");
            }
		}
		else
        {
            if (this._myCollider != null)
            {
				this._myCollider.enabled = false;
            }
            if (this._handTap != null)
            {
				this._handTap.gameObject.SetActive(false);
            }
			base.transform.DOMove(this._rightPosition.position, 0.3f, false).OnComplete(delegate()
            {
				if (this._myAnim != null)
				{
					this._myAnim.SetTrigger("Tik");
                }
				this.DOKill(false);
			});
			// This is set immediately, so input during the snap tween is ignored.
			this._hasComplete = true;
		}
	}

	private void OnChangePose()
    {
		// Only the start position and floor are refreshed here; the collider's enabled state is
		// left untouched.
		this._beginPos = base.transform.position;

		float minSuggestY = Config.SetupYScreen(4.5f, 7.7f);
		this._minY = minSuggestY + 0.5f;
	}

	private void OnMoveTutorialDone()
    {
		if (this._myAnim != null)
        {
			this._myAnim.SetTrigger("Idle");
        }
		if (this._handTap != null)
        {
			this._handTap.gameObject.SetActive(true);
        }
	}

	private void HandleChangePose(Component sender, object param)
    {
		this.OnChangePose();
	}

	private void HandleMoveTutorialDone(Component sender, object param)
    {
		this.OnMoveTutorialDone();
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

	[SerializeField]
	private Transform _handTap;

	private float _timeClick;

	private Animator _myAnim;

	private Vector3 _offset;

	private Vector3 _beginPos;

	private bool _hasComplete;

	private BoxCollider2D _myCollider;

	private float _minY;
}
}
