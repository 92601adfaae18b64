/*
 * The loading screen: once its loading time has passed it has called scene 0 (HasCallScene0), and
 * RemoteConfigCtrl then tells it when to open the menu.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace PoseMaster
{
    public class LoadingController : MonoBehaviour
    {
        private static LoadingController _instance;
        public static LoadingController Instance => _instance;
        [SerializeField] private GameObject _pnLoading;
        [SerializeField] private GameObject _pnMenu;
        [SerializeField] private Image _imgProgress;
        [SerializeField] private float _timeLoading = 1f;

        public bool HasCallScene0 { get; private set; }

        private void Awake()
        {
            _instance = this;
        }

        private IEnumerator Start()
        {
            _pnMenu.SetActive(false);
            yield return new WaitForSeconds(_timeLoading);
            _imgProgress.fillAmount = 0.5f;
            HasCallScene0 = true;
        }

        public void AfterLoadBundle()
        {
            _imgProgress.fillAmount = 0.8f;
        }

        public void JumpToMenuDirectly()
        {
            _imgProgress.fillAmount = 1f;
            _pnLoading.SetActive(false);
            _pnMenu.SetActive(true);
        }
    }
}
