/*
 * A button of the menus, clicked through its UI Button: listeners are added to its click, and a
 * toggle shows its on or off sprite.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace PoseMaster
{
    public class UIButton : MonoBehaviour
    {
        [SerializeField] private Image _imgIcon;
        [SerializeField] private Sprite _sprOn, _sprOff;
        private Button _button;

        private Button Button => _button ? _button : (_button = GetComponent<Button>());

        public bool interactable
        {
            get => Button.interactable;
            set => Button.interactable = value;
        }

        public void Init()
        {
            Button.onClick.RemoveAllListeners();
        }

        public void AddListener(UnityAction action)
        {
            Button.onClick.AddListener(action);
        }

        public void OnSet(bool on)
        {
            if (_imgIcon) _imgIcon.sprite = on ? _sprOn : _sprOff;
        }
    }
}
