/*
 * Lets the player draw a short horizontal bar that follows the pointer: a LineRenderer shows it,
 * an EdgeCollider2D tagged Platform gives it physics, and the LineDetector is moved along and told
 * about each segment. Update drives everything each frame, starting a stroke outside a blocked
 * vertical band, updating it while the button is held, and on release clearing it and posting
 * TIMEUP_SHIP with 60. COMPLETE and END_GAME stop any stroke and block new ones. Instance returns
 * the DrawLine whose Awake ran last.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Evvezo.Core;
using SolitaireCore;
using UnityEngine;

namespace PoseMaster
{
	public class DrawLine : MonoBehaviour
	{
		public static DrawLine Instance
		{
			get
			{
				return DrawLine._instance;
			}
		}

		private void Awake()
		{
			DrawLine._instance = this;
			this._isDraw = false;
		}

		private void Start()
		{
			// If the object has no LineRenderer, one is built on a child named Line with width
			// 0.5, sorting order 10 on FadeLayer, and the detector's colour as start colour.
			this.lineRenderer = base.GetComponent<LineRenderer>();
			if (this.lineRenderer == null)
			{
				GameObject lineObject = new GameObject("Line");
				lineObject.transform.SetParent(base.transform);
				lineObject.transform.localPosition = Vector3.zero;
				this.lineRenderer = lineObject.AddComponent<LineRenderer>();
				this.lineRenderer.sortingLayerID = SortingLayer.NameToID("FadeLayer");
				this.lineRenderer.sortingOrder = 10;
				this.lineRenderer.material = new Material(Shader.Find("Sprites/Default"));
				this.lineRenderer.startWidth = 0.5f;
				this.lineRenderer.endWidth = 0.5f;
				this.lineRenderer.startColor = this._lineDetector._lineColor;
			}
			// The edge collider is always created as a separate child; its points mirror the drawn
			// segment.
			this.edgeCollider = new GameObject("EdgeCollider").AddComponent<EdgeCollider2D>();
			this.edgeCollider.transform.SetParent(base.transform);
			this.edgeCollider.tag = "Platform";
			this._levelComplete = false;
		}

		private void OnEnable()
		{
			EventDispatcher.AddListener(GameEvent.COMPLETE, this.OnComplete);
			EventDispatcher.AddListener(GameEvent.END_GAME, this.OnEndGame);
		}

		private void OnDestroy()
		{
			EventDispatcher.RemoveListener(GameEvent.COMPLETE, this.OnComplete);
			EventDispatcher.RemoveListener(GameEvent.END_GAME, this.OnEndGame);
		}

		private void EndGame()
		{
			this.OnDestroy();
		}

		private void Update()
		{
			if (Camera.main != null)
			{
				Vector3 vector = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				vector.z = 1f;
				// The pointer is held at y >= -4 and kept 0.5 units inside
				// GameConfigs.HALF_SCREEN_WIDTH on each side; the detector follows this point
				// every frame, even when nothing is being drawn.
				vector.y = Mathf.Clamp(vector.y, -4f, float.MaxValue);
				vector.x = Mathf.Clamp(vector.x, -GameConfigs.HALF_SCREEN_WIDTH + 0.5f, GameConfigs.HALF_SCREEN_WIDTH - 0.5f);
				this._lineDetector.transform.position = vector;
				if (!this._levelComplete)
				{
					// Down or held both count, so holding the button and then leaving the blocked
					// band starts a stroke without a new press.
					if ((Input.GetMouseButtonDown(0) || Input.GetMouseButton(0)) && !this._isDraw)
					{
						// Pointer y in (-2.4, 1.5] blocks starting a stroke; for example y = 0
						// returns from Update for this frame, also skipping UpdateLine.
						if (vector.y <= 1.5f && vector.y > -2.4f)
						{
							return;
						}
						this._isDraw = true;
						this._lineDetector.gameObject.SetActive(true);
						this.CreateLine();
					}
					else
					{
						// Release is only checked here, which is reached when a stroke is already
						// running or no button is down.
						if (Input.GetMouseButtonUp(0) && this._isDraw)
						{
							this._isDraw = false;
							this.ClearLine();
							// TIMEUP_SHIP is posted with 60f every time a stroke ends.
							EventDispatcher.post(this, GameEvent.TIMEUP_SHIP, 60f);
							this._lineDetector.gameObject.SetActive(false);
						}
					}
					if (this._isDraw)
					{
						this.UpdateLine(vector);
					}
				}
				else
				{
					if (this._isDraw)
					{
						this.ClearLine();
						this._isDraw = false;
					}
				}
			}
		}

		private void CreateLine()
		{
			// Both points start at zero; UpdateLine places them in the same frame because _isDraw
			// is already set.
			this.fingerPosition = new List<Vector2>
			{
				Vector2.zero,
				Vector2.zero
			};
			this.lineRenderer.positionCount = this.fingerPosition.Count;
			this.lineRenderer.SetPosition(0, this.fingerPosition[0]);
			this.lineRenderer.SetPosition(1, this.fingerPosition[1]);
			this.edgeCollider.points = this.fingerPosition.ToArray();
			// The stroke's time limit comes from the current level's maxSeconds string, parsed
			// with the invariant culture so a dot is the decimal separator; a non-numeric value
			// makes float.Parse throw.
			string maxStr = GameConfig.Instance.LevelDatas.GetJsonData(GameMgr.Instance.CurrentLevel.ToString())["maxSeconds"].str;
			float lineTime = float.Parse(maxStr, CultureInfo.InvariantCulture);
			this._lineDetector.CreateLine(lineTime);
		}

		private void UpdateLine(Vector2 fingerPos)
		{
			// The segment is 0.3 units wide and centred on the pointer: at x = 2 it spans 1.85 to
			// 2.15 at the same y.
			this.fingerPosition[0] = new Vector2(fingerPos.x - 0.15f, fingerPos.y);
			this.fingerPosition[1] = new Vector2(fingerPos.x + 0.15f, fingerPos.y);
			this.lineRenderer.SetPosition(0, this.fingerPosition[0]);
			this.lineRenderer.SetPosition(1, this.fingerPosition[1]);
			if (this.edgeCollider.points.Length > 0)
			{
				this.edgeCollider.points = null;
			}
			this.edgeCollider.points = this.fingerPosition.ToArray();
			this._lineDetector.UpdateLinePos(this.fingerPosition[0], this.fingerPosition[1]);
		}

		public void ClearLine()
		{
			// fingerPosition is null until the first CreateLine and empty after a clear, so extra
			// calls do nothing.
			if (this.fingerPosition != null && this.fingerPosition.Count > 0)
			{
				this.fingerPosition.Clear();
				this.lineRenderer.positionCount = 0;
				this.edgeCollider.points = null;
			}
		}

		public void SetComplete(bool complete)
		{
			// SetComplete(false) changes nothing.
			if (complete)
			{
				this.ClearLine();
				this._isDraw = false;
				this._levelComplete = true;
			}
		}

		private void OnComplete(Component sender, object param)
		{
			this.SetComplete(true);
		}

		private void OnEndGame(Component sender, object param)
		{
			this.ClearLine();
			// _isDraw stays set here; the next Update takes the completed branch, clears again and
			// resets it.
			this._levelComplete = true;
		}

		private static DrawLine _instance;

		public LineDetector _lineDetector;

		private LineRenderer lineRenderer;

		private EdgeCollider2D edgeCollider;

		private List<Vector2> fingerPosition;

		private bool _isDraw;

		private bool _levelComplete;
	}
}
