/*
 * MonoBehaviour that only exposes a LogScroller reference for assignment in the Inspector.
 */
using UnityEngine;

public class UIState : MonoBehaviour {
    public LogScroller logScroller;
}
