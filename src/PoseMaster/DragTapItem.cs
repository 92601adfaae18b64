/*
 * Makes a sprite draggable with the mouse: pressing snaps it under the cursor, dragging follows
 * the pointer, and releasing tweens it back to where the press happened. Items flagged as the true
 * pose also fade in, answer hints and can post SHORT_TIME_GAME on a trigger contact. Global events
 * then lock, hide or fly away every listening item.
 */
using DG.Tweening;
using SolitaireCore;
using UnityEngine;

namespace PoseMaster
{
	public class DragTapItem : MonoBehaviour
	{
		private void Start()
		{
			this._myCollider = base.GetComponent<BoxCollider2D>();
			if (this._hasTruePose && this._truePose != null)
			{
				// Only the true-pose item fades its egg sprite toward white over 1.5 seconds;
				// other items keep their colour.
				this._sprEgg.DOColor(Color.white, 1.5f);
			}
			if (this._myCollider != null && Camera.main != null)
			{
				// _minY is the world Y at 80% of viewport height plus half the collider height; a
				// drag that brings the item's centre down to it is ended as if the button were
				// released.
				this._minY = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0.8f, 0f)).y + this._myCollider.size.y * 0.5f;
			}
		}

		private void OnEnable()
		{
			EventDispatcher.AddListener(GameEvent.HINT, this.OnHint);
			EventDispatcher.AddListener(GameEvent.SHORT_TIME_GAME, this.OnShortTimeGame);
			EventDispatcher.AddListener(GameEvent.BOOM_EFFECT, this.OnBoomEffect);
			EventDispatcher.AddListener(GameEvent.COMPLETE, this.OnComplete);
			EventDispatcher.AddListener(GameEvent.END_GAME, this.OnEndGame);
		}

		private void OnDestroy()
		{
			EventDispatcher.RemoveListener(GameEvent.HINT, this.OnHint);
			EventDispatcher.RemoveListener(GameEvent.SHORT_TIME_GAME, this.OnShortTimeGame);
			EventDispatcher.RemoveListener(GameEvent.BOOM_EFFECT, this.OnBoomEffect);
			EventDispatcher.RemoveListener(GameEvent.COMPLETE, this.OnComplete);
			EventDispatcher.RemoveListener(GameEvent.END_GAME, this.OnEndGame);
		}

		private void EndGame()
		{
			// Calls the Unity callback directly so the event listeners are removed while the
			// object still exists.
			this.OnDestroy();
		}

		private void OnMouseDown()
		{
			if (this._hasComplete)
			{
				return;
			}
			if (this._hasTruePose && this._truePose != null)
			{
				SoundManager.Instance.OnPlaySound(SoundType.PoseTouch);
			}
			else
			{
				SoundManager.Instance.OnPlaySound(SoundType.Shocked);
			}
			// The item jumps onto the cursor, keeping its own z; this point becomes _beginPos, the
			// place OnMouseUp returns to.
			Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			position.z = base.transform.position.z;
			base.transform.position = position;
			this._beginPos = base.transform.position;
			this._timeClick = Time.time;
			Vector3 vector = base.transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// Because the item was just moved onto the cursor, vector has zero x and y, so _offset
			// works out to (0, -0.75, 0): during the drag the item sits 0.75 units below the
			// pointer.
			this._offset = new Vector3(vector.x, vector.y - 0.75f, 0f);
			this._hasDrag = true;
			// Stops any running return or hint tween on the transform so it does not fight the
			// drag.
			DOTween.Kill(base.transform);
		}

		private void OnMouseDrag()
		{
			if (this._hasComplete)
			{
				return;
			}
			if (this._hasDrag)
			{
				base.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition) + this._offset;
				if (base.transform.position.y <= this._minY)
				{
					// Clearing _hasDrag first stops later frames of this drag from moving the item
					// once it has been sent back.
					this._hasDrag = false;
					this.OnMouseUp();
				}
			}
		}

		private void OnMouseUp()
		{
			if (this._hasComplete)
			{
				return;
			}
			this._hasDrag = false;
			// Returns over 0.25 seconds to the press point; the completion callback is empty.
			base.transform.DOMove(this._beginPos, 0.25f, false).OnComplete(delegate()
			{
			});
		}

		private void OnTriggerEnter2D(Collider2D collision)
		{
			if (this._hasComplete)
			{
				return;
			}
			if (this._hasTruePose && this._truePose != null)
			{
				// Only a contact more than 10 seconds after the last click posts SHORT_TIME_GAME;
				// the timer is reset first, so further contacts within the next 10 seconds post
				// nothing. Every listening item, this one included, then locks itself in
				// OnShortTimeGame.
				if (Time.time - this._timeClick > 10f)
				{
					this._timeClick = Time.time;
					EventDispatcher.post(this, GameEvent.SHORT_TIME_GAME, 0f);
				}
			}
		}

		private void OnHint(Component sender, object param)
		{
			if (this._hasTruePose && this._truePose != null && !this._hasComplete)
			{
				// Moves the true-pose item to the fixed point (0, 1.55, 0) over half a second.
				base.transform.DOMove(new Vector3(0f, 1.55f, 0f), 0.5f, false);
			}
		}

		private void OnShortTimeGame(Component sender, object param)
		{
			this._timeClick = 0f;
			this._hasDrag = false;
			// Setting _hasComplete makes the mouse and trigger handlers return at once, so the
			// item can no longer be moved.
			this._hasComplete = true;
		}

		private void OnBoomEffect(Component sender, object param)
		{
			base.gameObject.SetActive(false);
		}

		private void OnComplete(Component sender, object param)
		{
			// Disabling the collider stops mouse events and triggers before the item flies up to y
			// = 20 over 2.5 seconds.
			this._myCollider.enabled = false;
			base.transform.DOMove(new Vector3(0f, 20f, 0f), 2.5f, false);
		}

		private void OnEndGame(Component sender, object param)
		{
			this._hasComplete = true;
			// Kills running tweens so the item stays where it is.
			DOTween.Kill(base.transform);
		}

		[SerializeField]
		private SpriteRenderer _sprEgg;

		[SerializeField]
		private Sprite _truePose;

		private float _timeClick;

		private Vector3 _offset;

		private Vector3 _beginPos;

		private bool _hasDrag;

		[SerializeField]
		private bool _hasTruePose;

		private BoxCollider2D _myCollider;

		private float _minY;

		private bool _hasComplete;
	}
}
