/*
 * Holds the game's audio banks: loading one puts its clip on the audio source, played at once if
 * asked.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.IxneLix.AudioBankTemplate
{
    public class AudioBankManager : MonoBehaviour
    {
        private static AudioBankManager _instance;
        public static AudioBankManager Instance => _instance;
        [SerializeField] private List<AudioClip> _banks;
        [SerializeField] private AudioSource _audioSource;

        private void Awake()
        {
            _instance = this;
        }

        public void LoadBank(int bank, bool playNow)
        {
            _audioSource.clip = _banks[bank];
            if (playNow) _audioSource.Play();
        }
    }
}
