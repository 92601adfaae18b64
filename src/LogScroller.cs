/*
 * The log view that UIState exposes to the Inspector; nothing calls it.
 */
using UnityEngine;

public class LogScroller : MonoBehaviour {
}
