/*
 * GameMgr's progress: the level being played and the saved progress, and the wiring that starts
 * a level from the home menu, loses it at its time-out and wins it once it is solved.
 */
using Observer;
using UnityEngine;

namespace PoseMaster
{
    public partial class GameMgr
    {
        public int CurrentLevel => _currentLevel;
        public int LevelCount => _prfLevels.Count;

        // How many levels are cleared, saved under _levelKey: the next one is the current level.
        public int LevelCleared => PlayerPrefs.GetInt(_levelKey);

        private void OnEnable()
        {
            this.RegisterListener(EventID.TimeOut, OnTimeOut);
        }

        private void OnDisable()
        {
            this.RemoveListener(EventID.TimeOut, OnTimeOut);
        }

        private void OnTimeOut(Component sender, object param)
        {
            OnLose();
        }

        // Play on the home menu: the home hides and the splash's loading bar runs; the clock starts
        // once it has run to its end.
        public void OnPlay()
        {
            OnHideHome();
            OnPlaySplash();
        }

        public void OnLevelComplete()
        {
            _levelStart = false;
            StartCoroutine(IEShowComplete());
        }

        private void UpdateScore()
        {
            if (_currentLevel >= LevelCleared) PlayerPrefs.SetInt(_levelKey, _currentLevel + 1);
            _btnNext.interactable = true;
            ShowRate();
        }
    }
}
