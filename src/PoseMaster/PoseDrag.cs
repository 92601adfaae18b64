/*
 * Moves this object's parent up and down by drag toward a target local position, with X locked and
 * Y kept between a screen-derived floor and zero. A drop within 0.001 of the target's height snaps
 * the parent there, raises the sprite's sorting order and calls the virtual OnSetRightPose, which
 * clears _hasRightPose. From then on every mouse handler and the suggestion handler refuse to act,
 * so a correct pose happens only once. Awake also asks AudioBankManager, when present, to load
 * bank 3.
 */
using Com.IxneLix.AudioBankTemplate;
using DG.Tweening;
using IxneLixKingsEng24h;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace PoseMaster
{
public class PoseDrag : MonoBehaviour
{
	private void Awake()
	{
        if (AudioBankManager.Instance) AudioBankManager.Instance.LoadBank(3, false);
        this._myAnim = base.GetComponent<Animator>();
		this._myCollider = base.GetComponent<BoxCollider2D>();
        if (base.transform.parent) this._beginPos = base.transform.parent.localPosition;

        float minSuggestY = Config.SetupYScreen(-1.95f, 0f);
        this._minY = minSuggestY + 0.5f;
    }

	private void OnEnable()
	{
		SignalManager.AddListener(Const.POSE_DRAG_CHANGE_POSE, this.HandleChangePose);
		SignalManager.AddListener(Const.POSE_DRAG_SHOW_SUGGEST, this.HandleShowSuggest);
		SignalManager.AddListener(Const.POSE_DRAG_UNUSED, this.HandleUnusedSignal);
		SignalManager.AddListener(Const.POSE_DRAG_END_GAME, this.HandleEndGame);
	}

	private void OnDestroy()
	{
		SignalManager.RemoveListener(Const.POSE_DRAG_CHANGE_POSE, this.HandleChangePose);
		SignalManager.RemoveListener(Const.POSE_DRAG_SHOW_SUGGEST, this.HandleShowSuggest);
		SignalManager.RemoveListener(Const.POSE_DRAG_UNUSED, this.HandleUnusedSignal);
		SignalManager.RemoveListener(Const.POSE_DRAG_END_GAME, this.HandleEndGame);
	}

	private void EndGame()
	{
		this._myCollider.enabled = false;
	}

	private void OnMouseDown()
	{
        // Input is accepted only when the Animator, sprite renderer and target are assigned and
        // before the correct pose has been reached.
        if (!this._myAnim || !this._sprPose || !this._rightPosition || !this._hasRightPose) return;
		this._hasComplete = false;
		Vector3 position = Vector3.zero;
		if (Camera.main)
		{
			position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			position.z = 0;
		}
		this._offset = position - base.transform.parent.localPosition;
	}

	private void OnMouseDrag()
	{
        if (Game.hasChangePos || this._hasComplete || !this._sprPose || !this._rightPosition || !this._hasRightPose) return;
        Vector3 position = Vector3.zero;
		if (Camera.main)
		{
			position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			position.z = 0;
		}
		Vector3 vector = position - this._offset;
		// Keeping the parent's current x restricts the drag to the vertical axis.
		vector.x = base.transform.parent.localPosition.x;
		// Example: with a floor of -1.2, a pointer asking for 0.4 gives 0, and one asking for -2
		// gives -1.2.
		vector.y = Mathf.Clamp(vector.y, this._minY, 0);

		base.transform.parent.localPosition = vector;
	}

	private void OnMouseUp()
	{
		if (Game.hasChangePos || this._hasComplete || !this._sprPose || !this._rightPosition || !this._hasRightPose) return;
		if (Mathf.Abs(base.transform.parent.localPosition.y - this._rightPosition.localPosition.y) > 0.001f)
		{
			this._myAnim.SetTrigger("Idle");
		}
		else
		{
			this._myCollider.enabled = false;
			// A sorting order of 500 draws the sprite over renderers ordered lower in the same
			// layer.
			this._sprPose.sortingOrder = 500;
			base.transform.parent.DOLocalMove(this._rightPosition.localPosition, 0.3f, false).OnComplete(delegate()
			{
				this._myAnim.SetTrigger("Tik");
				// Once the snap completes, any other tweens still on the parent are stopped
				// without completing.
				base.transform.parent.DOKill(false);
			});
			// This is called at drop time, before the tween ends, so subclass effects start
			// together with the snap.
			this.OnSetRightPose();
			this._hasComplete = true;
		}
	}

	private void OnChangePose()
	{
        // After a completed drop the collider stays off, since this early return skips the
        // re-enable.
        if (this._hasComplete || !this._sprPose || !this._rightPosition) return;
        this._beginPos = base.transform.parent.localPosition;

		float minSuggestY = Config.SetupYScreen(-1.95f, 0f);
		this._minY = minSuggestY + 0.5f;
		this._myCollider.enabled = true;
	}

	public virtual void OnSetRightPose()
	{
		this._hasRightPose = false;
	}

	protected virtual void OnShowSuggest()
	{
        if (!this._hasComplete && this._sprPose && this._rightPosition && this._hasRightPose)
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
	private SpriteRenderer _sprPose;

	[SerializeField]
	private Transform _rightPosition;

	[SerializeField]
	private Sprite _rightPose;

	private Animator _myAnim;

	private Vector3 _offset;

	private Vector3 _beginPos;

	private bool _hasComplete;

	private bool _hasRightPose = true;

	private BoxCollider2D _myCollider;

	private float _minY;
}
}
