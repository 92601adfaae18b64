/*
 * Runs the home screen: Start wires the four buttons, clones the level-item template once per
 * GameMgr.Instance.LevelCount, binds each clone to its zero-based index, then hides the template.
 * OnEnable sets each item's sprite and tick from GameMgr.Instance.LevelCleared. Start calls
 * OnEnable itself because Unity runs OnEnable before Start on first activation, while _allLevels
 * is still empty. Playing always goes through PlayGameRoutine, which hides the level list and
 * waits a frame before calling GameMgr.OnPlay. The settings panel is shown with the Animator
 * trigger "Show", and hidden with "Hide" followed by deactivation 0.3 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Spine.Unity;

namespace PoseMaster
{

    [Il2CppDummyDll.Token(Token = "0x2000061")]
    public class HomeCtrl : MonoBehaviour
    {
        [Il2CppDummyDll.Token(Token = "0x40001B2")]
        [Il2CppDummyDll.FieldOffset(Offset = "0xC")]
        [SerializeField]
        UIButton _btnSetting;

        [Il2CppDummyDll.Token(Token = "0x40001B3")]
        [Il2CppDummyDll.FieldOffset(Offset = "0x10")]
        [SerializeField]
        UIButton _btnPlay;

        [Il2CppDummyDll.Token(Token = "0x40001B4")]
        [Il2CppDummyDll.FieldOffset(Offset = "0x14")]
        [SerializeField]
        UIButton _btnLevelList;

        [Il2CppDummyDll.Token(Token = "0x40001B5")]
        [Il2CppDummyDll.FieldOffset(Offset = "0x18")]
        [SerializeField]
        Animator _animSetting;

        [Il2CppDummyDll.Token(Token = "0x40001B6")]
        [Il2CppDummyDll.FieldOffset(Offset = "0x1C")]
        [SerializeField]
        UIButton _btnCloseSetting;

        [Il2CppDummyDll.Token(Token = "0x40001B7")]
        [Il2CppDummyDll.FieldOffset(Offset = "0x20")]
        [SerializeField]
        ItemLevel _prfLevel;

        [Il2CppDummyDll.Token(Token = "0x40001B8")]
        [Il2CppDummyDll.FieldOffset(Offset = "0x24")]
        [SerializeField]
        Sprite _levelCleared;

        [Il2CppDummyDll.Token(Token = "0x40001B9")]
        [Il2CppDummyDll.FieldOffset(Offset = "0x28")]
        [SerializeField]
        Sprite _levelCurrent;

        [Il2CppDummyDll.Token(Token = "0x40001BA")]
        [Il2CppDummyDll.FieldOffset(Offset = "0x2C")]
        [SerializeField]
        Sprite _levelLocked;

        [Il2CppDummyDll.Token(Token = "0x40001BB")]
        [Il2CppDummyDll.FieldOffset(Offset = "0x30")]
        [SerializeField]
        GameObject _pnLevelList;

        [Il2CppDummyDll.Token(Token = "0x40001BC")]
        [Il2CppDummyDll.FieldOffset(Offset = "0x34")]
        [SerializeField]
        SkeletonGraphic _skelLogo;

        [Il2CppDummyDll.Token(Token = "0x40001BD")]
        [Il2CppDummyDll.FieldOffset(Offset = "0x38")]
        List<ItemLevel> _allLevels = new List<ItemLevel>();

        [Il2CppDummyDll.Token(Token = "0x600025D")]
        [Il2CppDummyDll.Address(RVA = "0x3C1FC0", Offset = "0x3C1FC0", VA = "0x3C1FC0")]
        void Start()
        {
            _btnPlay.Init();
            _btnPlay.AddListener(OnClickPlay);
            _btnSetting.Init();
            _btnSetting.AddListener(OnClickSetting);
            _btnLevelList.Init();
            _btnLevelList.AddListener(OnClickLevelList);
            _btnCloseSetting.Init();
            _btnCloseSetting.AddListener(OnClickHideSetting);
            for (int i = 0; i < GameMgr.Instance.LevelCount; i++)
            {
                // Copies i so each listener captures its own index; the for variable is shared by
                // all iterations, so lambdas capturing i directly would all see LevelCount once
                // the loop ends.
                int lv = i;
                // Clones share the template's parent, so they sit next to it in the same
                // container.
                var item = Instantiate(_prfLevel, _prfLevel.transform.parent);
                // Labels are one-based: index 0 shows "1".
                item.TxtLevel.text = (lv + 1).ToString();
                item.BtnPlay.Init();
                item.BtnPlay.AddListener(() => OnClickPlayLevel(lv));
                _allLevels.Add(item);
            }
            // The template is hidden only after every clone has been made, so clones copy its
            // active state at cloning time.
            _prfLevel.gameObject.SetActive(false);
            // Any completed animation on the logo switches track 0 to the looping "idle"
            // animation.
            _skelLogo.AnimationState.Complete += OnLogoComplete;
            OnEnable();
        }

        [Il2CppDummyDll.Token(Token = "0x600025E")]
        [Il2CppDummyDll.Address(RVA = "0x3C2200", Offset = "0x3C2200", VA = "0x3C2200")]
        void OnEnable()
        {
            for (int i = 0; i < _allLevels.Count; i++)
            {
                int cleared = GameMgr.Instance.LevelCleared;
                // With LevelCleared = 2, items 0 and 1 get the cleared sprite, item 2 gets the
                // current sprite, and items 3 and up get the locked sprite.
                _allLevels[i].ImgBG.sprite = i < cleared ? _levelCleared : i == cleared ? _levelCurrent : _levelLocked;
                // Only levels below LevelCleared show the tick, so the current level stays
                // unticked.
                _allLevels[i].TickDone.SetActive(i < cleared);
            }
        }

        [Il2CppDummyDll.Token(Token = "0x600025F")]
        [Il2CppDummyDll.Address(RVA = "0x3C2914", Offset = "0x3C2914", VA = "0x3C2914")]
        void OnClickPlayLevel(int lv)
        {
            // Indices up to LevelCleared are playable. With LevelCleared = 2, taps on items 0 to 2
            // pass and item 3 is ignored.
            if (lv > GameMgr.Instance.LevelCleared) return;
            GameMgr.Instance.OnLoadLevel(lv);
            // The level is handed to GameMgr first, and then play starts through the same routine
            // as the Play button.
            OnClickPlay();
        }

        [Il2CppDummyDll.Token(Token = "0x6000260")]
        [Il2CppDummyDll.Address(RVA = "0x3C2B84", Offset = "0x3C2B84", VA = "0x3C2B84")]
        void OnClickSetting()
        {
            // Activates the object before setting the trigger, since an Animator on an inactive
            // object does not run.
            _animSetting.gameObject.SetActive(true);
            _animSetting.SetTrigger("Show");
        }

        [Il2CppDummyDll.Token(Token = "0x6000261")]
        [Il2CppDummyDll.Address(RVA = "0x3C2C28", Offset = "0x3C2C28", VA = "0x3C2C28")]
        void OnClickPlay()
        {
            StartCoroutine(PlayGameRoutine());
        }

        [Il2CppDummyDll.Token(Token = "0x6000262")]
        [Il2CppDummyDll.Address(RVA = "0x3C2E0C", Offset = "0x3C2E0C", VA = "0x3C2E0C")]
        void OnClickLevelList()
        {
            _pnLevelList.SetActive(true);
        }

        [Il2CppDummyDll.Token(Token = "0x6000263")]
        [Il2CppDummyDll.Address(RVA = "0x3C2E34", Offset = "0x3C2E34", VA = "0x3C2E34")]
        void OnClickHideSetting()
        {
            StartCoroutine(HideSettingRoutine());
        }

        [Il2CppDummyDll.Token(Token = "0x6000265")]
        [Il2CppDummyDll.Address(RVA = "0x3C3000", Offset = "0x3C3000", VA = "0x3C3000")]
        void OnLogoComplete(Spine.TrackEntry t)
        {
            _skelLogo.AnimationState.SetAnimation(0, "idle", true);
        }

        [Il2CppDummyDll.Token(Token = "0x6000266")]
        [Il2CppDummyDll.Address(RVA = "0x3C2D64", Offset = "0x3C2D64", VA = "0x3C2D64")]
        IEnumerator PlayGameRoutine()
        {
            _pnLevelList.SetActive(false);
            // Waits one frame after hiding the level list before GameMgr.OnPlay runs.
            yield return null;
            GameMgr.Instance.OnPlay();
        }

        [Il2CppDummyDll.Token(Token = "0x6000267")]
        [Il2CppDummyDll.Address(RVA = "0x3C2EB4", Offset = "0x3C2EB4", VA = "0x3C2EB4")]
        IEnumerator HideSettingRoutine()
        {
            _animSetting.SetTrigger("Hide");
            // The 0.3 s wait gives the "Hide" transition time before the object is deactivated;
            // deactivating at once would cut it off.
            yield return new WaitForSeconds(0.3f);
            _animSetting.gameObject.SetActive(false);
        }
    }
}
