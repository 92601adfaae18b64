using System.Collections.Generic;
using UnityEngine;

namespace PoseMaster
{
    public class SoundManager : MonoBehaviour
    {
        private static SoundManager _instance;
        public static SoundManager Instance
        {
            get
            {
                return _instance;
            }
        }
        public bool SoundOn => _soundOn;
        [SerializeField] private AudioSource _audioBG;
        [SerializeField] private AudioSource _audioCommon;
        [SerializeField] private List<Sound> _totalSound;
        [SerializeField] private UIButton _btnSound, _btnMusic, _btnVibrate;
        private bool _soundOn = false, _musicOn = false, _vibrateOn = false;

        private string _keySound = "MUTE_SOUND", _keyMusic = "MUTE_BG", _keyVibrate = "VIBRATE";

        private void Awake()
        {
            if (_instance == null)
                _instance = this;
            else
                Destroy(gameObject);
            DontDestroyOnLoad(gameObject);
        }
        // Start is called before the first frame update
        void Start()
        {
            _soundOn = PlayerPrefs.GetInt("_soundOn", 1) == 1;

            _musicOn = PlayerPrefs.GetInt("_musicOn", 1) == 1;

            _vibrateOn = PlayerPrefs.GetInt("_vibrateOn", 1) == 1;
            _btnSound?.Init();
            _btnSound?.AddListener(OnClickSound);
            _btnMusic?.Init();
            _btnMusic?.AddListener(OnClickMusic);
            _btnVibrate?.Init();
            _btnVibrate?.AddListener(OnClickVibrate);

            OnSetMusic(_musicOn);
            _btnSound?.OnSet(_soundOn);
            _btnVibrate?.OnSet(_vibrateOn);
        }

        public void OnPlaySound(SoundType type)
        {
            if (!_soundOn)
            {
                return;
            }
            var sound = _totalSound.Find(x => x.Type == type);
            _audioCommon.clip = sound.Audio;
            _audioCommon.Play();
        }
        private void OnClickSound()
        {
            _soundOn = !_soundOn;
            OnSetSound(_soundOn);
        }

        private void OnSetSound(bool active)
        {
            _btnSound?.OnSet(active);
            PlayerPrefs.SetInt(_keySound, active ? 1 : 0);
            PlayerPrefs.SetInt("_soundOn", active ? 1 : 0);
            if (!active)
            {
                _audioCommon.Stop();
            }
        }
        private void OnClickMusic()
        {
            _musicOn = !_musicOn;
            OnSetMusic(_musicOn);
        }

        private void OnSetMusic(bool active)
        {
            _btnMusic?.OnSet(active);
            PlayerPrefs.SetInt(_keyMusic, active ? 1 : 0);
            PlayerPrefs.SetInt("_musicOn", active ? 1 : 0);
            if (_audioBG)
            {
                _audioBG.mute = !active;
            }
        }

        private void OnClickVibrate()
        {
            _vibrateOn = !_vibrateOn;
            OnSetVibrate(_vibrateOn);
        }

        private void OnSetVibrate(bool active)
        {
            _btnVibrate?.OnSet(active);
            
            PlayerPrefs.SetInt(_keyVibrate, active ? 1 : 0);
            PlayerPrefs.SetInt("_vibrateOn", active ? 1 : 0);
            
        }

        public void OnPlayBG()
        {
            _audioBG.volume = 0.15f;
            if (!_musicOn)
            {
                _audioBG.mute = true;
            }
        }

        public void OnPlayVibrate()
        {
            if (_vibrateOn)
            {
#if UNITY_IOS
                MoreMountains.NiceVibrations.MMVibrationManager.Haptic(MoreMountains.NiceVibrations.HapticTypes.MediumImpact);
#elif UNITY_ANDROID
                Vibration.VibrateAndroid(30);
#endif
            }
        }
    }
}
