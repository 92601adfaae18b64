/*
 * A level prefab's component: its ID, prefab and background, its clock, the level that Continue
 * goes to, its Spine character and its hint panel; plus the event kinds.
 */
using System;
using Com.IxneLix.AudioBankTemplate;
using Observer;
using SolitaireCore;
using Spine.Unity;
using UnityEngine;

public class Level : MonoBehaviour
{
    public string ID;
    public GameObject Prf;
    public Sprite BG;

    [SerializeField] private int _timeLimit = 20;
    public long _timeRemain;
    public long TimeCount;
    public int levelUnlock;
    public SceneSpine SceneSpine;
    public Transform parentSpineTransform;
    public PanelHint _pnHint;
    public int _countHint;

    // The level's whole clock, in ticks: GameMgr counts the time played against it, and what is
    // left of it is kept in _timeRemain.
    public long TimeRemain
    {
        get => TimeSpan.FromSeconds(_timeLimit).Ticks;
        set => _timeRemain = value;
    }

    public void ShowTimeOut()
    {
        EndGame();
        this.PostEvent(EventID.TimeOut);
    }

    public void ShowComplete()
    {
        EndGame();
        SolitaireCore.EventDispatcher.post(this, GameEvent.COMPLETE, null);
    }

    public void SkipLevel()
    {
        this.PostEvent(EventID.SkipLevel);
    }

    // The end of the level, won or timed out, reaches the pieces that listen for it.
    private void EndGame()
    {
        SignalManager.Dispatch(Const.POSE_CTRL_END_GAME, this, null);
        SignalManager.Dispatch(Const.POSE_DRAG_END_GAME, this, null);
        SolitaireCore.EventDispatcher.post(this, GameEvent.END_GAME, null);
    }
}

[Serializable]
public class SceneSpine
{
    public SkeletonGraphic skeletonGraphic;
    public SkeletonAnimation skeletonAnimation;
}

// The level's hint panel: each hint shows it, counts it and sends the suggestion to the pieces.
public class PanelHint : MonoBehaviour
{
    [SerializeField] private Level _level;

    public void Hint()
    {
        gameObject.SetActive(true);
        _level._countHint++;
        this.PostEvent(EventID.OnShowSuggest);
        SolitaireCore.EventDispatcher.post(this, GameEvent.HINT, null);
        SignalManager.Dispatch(Const.POSE_CTRL_SHOW_SUGGEST, this, null);
        SignalManager.Dispatch(Const.POSE_DRAG_SHOW_SUGGEST, this, null);
        SignalManager.Dispatch(Const.OT_OBJECT_HINT, this, null);
    }
}

public enum EventID
{
    None = 0,
    OnShowSuggest, TimeOut,
    OnCheckComplete, OnChangePose, SkipLevel
}
