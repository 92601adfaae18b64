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
        List<ItemLevel> _allLevels;

        [Il2CppDummyDll.Token(Token = "0x600025D")]
        [Il2CppDummyDll.Address(RVA = "0x3C1FC0", Offset = "0x3C1FC0", VA = "0x3C1FC0")]
        void Start()
        {
        }

        [Il2CppDummyDll.Token(Token = "0x600025E")]
        [Il2CppDummyDll.Address(RVA = "0x3C2200", Offset = "0x3C2200", VA = "0x3C2200")]
        void OnEnable()
        {
        }

        [Il2CppDummyDll.Token(Token = "0x600025F")]
        [Il2CppDummyDll.Address(RVA = "0x3C2914", Offset = "0x3C2914", VA = "0x3C2914")]
        void OnClickPlayLevel(int lv)
        {
        }

        [Il2CppDummyDll.Token(Token = "0x6000260")]
        [Il2CppDummyDll.Address(RVA = "0x3C2B84", Offset = "0x3C2B84", VA = "0x3C2B84")]
        void OnClickSetting()
        {
        }

        [Il2CppDummyDll.Token(Token = "0x6000261")]
        [Il2CppDummyDll.Address(RVA = "0x3C2C28", Offset = "0x3C2C28", VA = "0x3C2C28")]
        void OnClickPlay()
        {
        }

        [Il2CppDummyDll.Token(Token = "0x6000262")]
        [Il2CppDummyDll.Address(RVA = "0x3C2E0C", Offset = "0x3C2E0C", VA = "0x3C2E0C")]
        void OnClickLevelList()
        {
        }

        [Il2CppDummyDll.Token(Token = "0x6000263")]
        [Il2CppDummyDll.Address(RVA = "0x3C2E34", Offset = "0x3C2E34", VA = "0x3C2E34")]
        void OnClickHideSetting()
        {
        }

        [Il2CppDummyDll.Token(Token = "0x6000265")]
        [Il2CppDummyDll.Address(RVA = "0x3C3000", Offset = "0x3C3000", VA = "0x3C3000")]
        void OnLogoComplete(Spine.TrackEntry t)
        {
        }

        [Il2CppDummyDll.Token(Token = "0x6000266")]
        [Il2CppDummyDll.Address(RVA = "0x3C2D64", Offset = "0x3C2D64", VA = "0x3C2D64")]
        IEnumerator PlayGameRoutine()
        {
            return null;
        }

        [Il2CppDummyDll.Token(Token = "0x6000267")]
        [Il2CppDummyDll.Address(RVA = "0x3C2EB4", Offset = "0x3C2EB4", VA = "0x3C2EB4")]
        IEnumerator HideSettingRoutine()
        {
            return null;
        }
    }
}
