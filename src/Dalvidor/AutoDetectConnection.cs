using System;
using MoreMountains.NiceVibrations;
using PoseMaster;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Dalvidor
{
    public class AutoDetectConnection : MonoBehaviour
    {
        private static AutoDetectConnection _instance;
        public static AutoDetectConnection Instance {
            get { return _instance; }
        }
        [SerializeField] private GameObject _panelError;

        private bool _hasOffline;
        // Use this for initialization
        private void Start()
        {
            if (_instance == null)
                _instance = this;
            else
                Destroy(gameObject);
            DontDestroyOnLoad(gameObject);
        }

        // Update is called once per frame
        void Update()
        {
            bool offline = Application.internetReachability == NetworkReachability.NotReachable;
            if (_hasOffline != offline)
            {
                OnRemote(offline);
            }
        }

        public void OnClickOpenWifi()
        {
#if UNITY_ANDROID
            try{  

            AndroidJavaClass ajcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

            AndroidJavaObject ajUnityActivity = ajcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaObject ajIntent = new AndroidJavaObject("android.content.Intent");

            ajIntent.Call<AndroidJavaObject>("setAction", new AndroidJavaClass("android.provider.Settings").GetStatic<string>("ACTION_WIFI_SETTINGS"));

            ajUnityActivity.Call("startActivity", ajIntent); 
            }catch(Exception ex){
                Debug.LogError("exception:" + ex.ToString());
            }
#else
            Apple.AppleBridge.GotoWifiSettings();
#endif
        }
        public void OnRemote(bool off) {
            _hasOffline = off;
            _panelError.SetActive(off);
        }
    }
}
