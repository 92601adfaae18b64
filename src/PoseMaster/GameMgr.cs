/*
 * Runs a level-based Unity game from one singleton MonoBehaviour. It creates one level prefab at a
 * time under itself, restores that level's saved timer and click progress from PlayerPrefs, and
 * runs a wall-clock countdown in Update while _levelStart is set. Going home or replaying saves or
 * clears that progress, then shows a loading panel; its bar is driven by IELoading, which chains
 * into IEStartLevel to restart the clock. Completion runs IEShowComplete, which plays effects and
 * captures a screenshot by rendering the main camera into a temporary RenderTexture and padding
 * the result onto a 1440×1440 canvas. Counters of launches, losses and clicks trigger interstitial
 * and rewarded ads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

namespace PoseMaster
{
    public partial class GameMgr : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake and read through Instance; if a second GameMgr wakes later, it
        /// replaces the first.
        /// </summary>
        private static GameMgr _instance;

        public static GameMgr Instance => _instance;
        /// <summary>
        /// Level prefabs indexed by level number; _currentLevel always indexes into this list.
        /// </summary>
        [SerializeField] private List<Level> _prfLevels;

        [SerializeField] private Image _imgBG;
        [SerializeField] private List<Sprite> _allBG;

        [SerializeField] private Text _txtLevel;

        [SerializeField] private TextMeshProUGUI _txtLevelStart;

        [SerializeField] private UIButton _btnNext;

        [SerializeField] private RawImage _rawScreenshot;

        [SerializeField] private ParticleSystem _fxConfety;

        [SerializeField] private Animator _animEndGame;

        [SerializeField] private GameObject _pnLoading;
        [SerializeField] private Image _imgLoadingBar;

        [SerializeField] private GameObject _pnHome;

        [SerializeField] private List<ParticleSystem> _fxDirection;

        [SerializeField] private Text _txtTimeRemain;
        [SerializeField] private Image _imgSliceTimeRemain;
        [SerializeField] private Animator _animOutTime;

        [SerializeField] private GameObject _pnRate;
        [SerializeField] private Animator _animSplash;
        [SerializeField] private VideoPlayer _videoSplash;

        private string _levelKey = "LEVEL_KEY";
        private int _currentLevel = 1;
        private int _countPlay = 0;
        private int _countClick = 0;
        private GameObject _objLevel;
        /// <summary>
        /// Wall-clock moment the current stretch of play began; Update measures elapsed seconds
        /// from here.
        /// </summary>
        private DateTime _timeBeginLevel;
        private Vector3 _heartPos;
        /// <summary>
        /// Total seconds played on this level: seconds saved from earlier sessions plus seconds
        /// since _timeBeginLevel.
        /// </summary>
        private float _timePlay;
        /// <summary>
        /// Seconds already played in earlier sessions, loaded from PlayerPrefs so the timer resumes
        /// rather than restarting.
        /// </summary>
        private float _fixTimePlay;
        /// <summary>
        /// Gates the countdown in Update and the hint and skip actions; cleared on load, timeout
        /// and return home, set only by IEStartLevel.
        /// </summary>
        private bool _levelStart;
        private int _levelRate;
        private bool _videoReady;
        private void Awake()
        {
            _instance = this;
            
            // Prepare loads the clip ahead of Play, and prepareCompleted reports the finish to
            // OnVideoReady.
            _videoSplash.prepareCompleted += OnVideoReady;
            _videoSplash.Prepare();
        }

        private void Start()
        {
            _pnLoading.SetActive(false);
            _btnNext.interactable = false;
            // Clamps to the last valid prefab index; with 10 prefabs and LevelCleared of 15, index
            // 9 is loaded.
            _currentLevel = Math.Min(LevelCleared, _prfLevels.Count - 1);
            OnLoadLevel(_currentLevel);
            _rawScreenshot.gameObject.SetActive(false);
            _timeBeginLevel = DateTime.Now;
            _heartPos = new Vector3(99, -1756, 0);
            _animSplash.gameObject.SetActive(false);
            _fxConfety.gameObject.SetActive(false);
            _animEndGame.gameObject.SetActive(false);

            // Counts launches in PlayerPrefs. The key defaults to 0, so stored values go 0→1→2→3,
            // and the fourth Start shows the interstitial and resets the count to 0.
            var countPlay = PlayerPrefs.GetInt("CountPlay");
            if (countPlay == 3)
            {
                MaxSdk.ShowInterstitial("YOUR_INTERSTITIAL_AD_UNIT_ID");
                PlayerPrefs.SetInt("CountPlay", 0);
            }
            else
            {
                PlayerPrefs.SetInt("CountPlay", countPlay + 1);
            }
        }

        private void OnVideoReady(VideoPlayer readyPlayer)
        {
            _videoReady = true;
        }

        /// <summary>
        /// Fills the loading bar along a curve of elapsed time until it passes a random target
        /// between 0.9 and 1.05. Because fillAmount is clamped to 1, an overshoot simply shows a
        /// full bar. It then hides the splash and loading panel and waits on IEStartLevel, so the
        /// clock starts only after loading ends.
        /// </summary>
        private IEnumerator IELoading()
        {
            float curTime = 0;
            float curValue = 0;
            float targetValue = UnityEngine.Random.Range(.9f, 1.05f);

            while (curValue < targetValue)
            {
                curTime += Time.deltaTime;
                // The curve value is scaled by 1.7, and the loop exits on the first frame this
                // scaled value reaches the target.
                curValue = LineMaths.CalculateLine_5Percent(curTime) * 1.7f;
                _imgLoadingBar.fillAmount = curValue;
                yield return null;
            }
            
            _animSplash.gameObject.SetActive(false);
            _pnLoading.SetActive(false);
            yield return IEStartLevel();
        }

        private void Update()
        {
            if (_levelStart)
            {
                // Uses DateTime.Now rather than Time.deltaTime, so Time.timeScale does not affect
                // the count.
                _timePlay = _fixTimePlay + (float)(DateTime.Now - _timeBeginLevel).TotalSeconds;
                var level = _objLevel.GetComponent<Level>();
                // Converts the level's TimeRemain tick count to whole seconds, truncated, as the
                // limit _timePlay is compared against.
                int totalTime = (int)TimeSpan.FromTicks(level.TimeRemain).TotalSeconds;
    
                // Fraction of time left for the radial bar; 30 s played against a limit of 120
                // gives 0.75.
                _imgSliceTimeRemain.fillAmount = 1 - _timePlay / totalTime;
                
                // On timeout it stops the clock, plays the fail sound, shows the timeout and marks
                // both stored times as -1, then returns so the text and pulse code below does not
                // run this frame.
                if (_timePlay >= totalTime)
                {
                    _pnRate.SetActive(false);
                    _levelStart = false;
                    SoundManager.Instance.OnPlaySound(SoundType.LevelFail);
                    _prfLevels[_currentLevel].ShowTimeOut();
                    level._timeRemain = -1;
                    _txtTimeRemain.text = "00:00";
                    level.TimeRemain = -1;
                    level.TimeCount = -1;
                    return;
                }
                
                // Writes remaining and elapsed time back to the level as ticks, the form
                // OnBackToHome saves as strings.
                level.TimeRemain = TimeSpan.FromSeconds(totalTime - _timePlay).Ticks;
                level.TimeCount = TimeSpan.FromSeconds(_timePlay).Ticks;
                _txtTimeRemain.text = TimeSpan.FromSeconds(totalTime - _timePlay).ToString(@"mm\:ss");
                // In the last 10 seconds the timer text's Animation loops. Otherwise it is stopped
                // and its scale set back to one, since a stopped animation can leave the text at a
                // mid-pulse scale.
                if (totalTime - _timePlay <= 10)
                {
                    if(!_txtTimeRemain.GetComponent<Animation>().isPlaying)
                        _txtTimeRemain.GetComponent<Animation>().Play();
                }
                else
                {
                    if(_txtTimeRemain.GetComponent<Animation>().isPlaying)
                        _txtTimeRemain.GetComponent<Animation>().Stop();
                    _txtTimeRemain.transform.localScale = Vector3.one;
                }
            }
        }

        /// <summary>
        /// Steps to the next prefab and wraps around; with 5 prefabs, index 4 moves to 0.
        /// </summary>
        public void OnLoadLevel()
        {
            _currentLevel++;
            if (_currentLevel >= this._prfLevels.Count)
            {
                _currentLevel = 0;
            }
            OnLoadLevel(_currentLevel);
        }

        public void OnContinue()
        {
            _pnRate.SetActive(true);
            // The current prefab's levelUnlock value decides which level loads next.
            _currentLevel = _prfLevels[_currentLevel].levelUnlock;
            _heartPos = Vector3.zero;
            OnLoadLevel(_currentLevel);
        }

        /// <summary>
        /// Clears completion visuals, destroys the previous level instance and creates prefab lv
        /// under this transform. It then overlays any saved TimeRemain and TimeCount, the saved
        /// play seconds and the saved click count.
        /// </summary>
        public void OnLoadLevel(int lv)
        {
            _levelStart = false;
            _rawScreenshot.gameObject.SetActive(false);
            _fxConfety.gameObject.SetActive(false);
            _animEndGame.gameObject.SetActive(false);
            if (_objLevel !=null) Destroy(_objLevel);
            Debug.Log(_prfLevels[lv].gameObject.name);
            _objLevel = Instantiate(_prfLevels[lv].gameObject, this.transform);
            // A missing key returns "NULL", which fails long.TryParse, so the prefab's own
            // TimeRemain is kept.
            if (long.TryParse(PlayerPrefs.GetString(LevelMgr.GetKeyTimeRemain(lv), "NULL"), out var timeRemain))
                _objLevel.GetComponent<Level>().TimeRemain = timeRemain;
            if (long.TryParse(PlayerPrefs.GetString(LevelMgr.GetKeyTimeCount(lv), "NULL"), out var timeCount))
                _objLevel.GetComponent<Level>().TimeCount = timeCount;
            _fixTimePlay = PlayerPrefs.GetInt(LevelMgr.GetKeyTimePlayer(lv));
            _countClick = PlayerPrefs.GetInt(LevelMgr.GetKeyCountClick(lv));
            _currentLevel = lv;
            // Both calls return at once here, because _levelStart was cleared at the top of this
            // method.
            OnClickSkipLevel();
            OnClickHintLevel();
            // The int overload of Random.Range excludes its maximum, so the index stays within
            // _allBG.
            int indexBg = UnityEngine.Random.Range(0, _allBG.Count);
            _imgBG.sprite = _allBG[indexBg];
        }

        public void OnShowComplete()
        {
            StartCoroutine(RecordFrame());
        }

        /// <summary>
        /// Waiting for end of frame lets the current frame finish rendering before the camera is
        /// redrawn and read back. The spine character is moved beside the level-start text at the
        /// Next button and looped on "hint-evil" for the shot, then put back afterwards.
        /// </summary>
        private IEnumerator RecordFrame()
        {
            yield return new WaitForEndOfFrame();
            GameObject objPlayer;
            Vector3 posPlayer;
            var level = _objLevel.GetComponent<Level>();
            
            // Handles a UI SkeletonGraphic or a world SkeletonAnimation; objPlayer and posPlayer
            // remember the parent and position to restore.
            if(level.SceneSpine.skeletonGraphic != null)
            {
                objPlayer = level.SceneSpine.skeletonGraphic.transform.parent.gameObject;
                posPlayer = level.SceneSpine.skeletonGraphic.transform.position;
                level.SceneSpine.skeletonGraphic.transform.parent.SetParent(_txtLevelStart.transform.parent);
                level.SceneSpine.skeletonGraphic.transform.parent.position = _btnNext.transform.position;
                level.SceneSpine.skeletonGraphic.startingAnimation = "hint-evil";
                level.SceneSpine.skeletonGraphic.AnimationState.SetAnimation(0, "hint-evil", true);
            }
            else
            {
                objPlayer = level.SceneSpine.skeletonAnimation.transform.parent.gameObject;
                posPlayer = level.SceneSpine.skeletonAnimation.transform.position;
                level.SceneSpine.skeletonAnimation.transform.parent.SetParent(_txtLevelStart.transform.parent);
                level.SceneSpine.skeletonAnimation.transform.parent.position = _btnNext.transform.position;
                level.SceneSpine.skeletonAnimation.startingAnimation = "hint-evil";
                level.SceneSpine.skeletonAnimation.AnimationState.SetAnimation(0, "hint-evil", true);
            }

            var upRect = _rawScreenshot.gameObject.transform.parent.parent.GetComponent<RectTransform>();
            var tmpPreviousRect = RectTransformUtility.CalculateRelativeRectTransformBounds(upRect).size;
            // Scales the bounds width of upRect to 1600 and applies the same factor to its height.
            // A bounds width of 800 gives a factor of 2, so a rect height of 1200 becomes
            // 1600×2400.
            var tmpScale = new Vector2(1600f / tmpPreviousRect.x, 1600f / tmpPreviousRect.x);
            _rawScreenshot.rectTransform.sizeDelta =
                new Vector2(1600f, upRect.rect.height * tmpScale.x);
            // Top-centre anchors and pivot make localPosition an offset from the parent's top
            // edge.
            _rawScreenshot.rectTransform.anchorMin = _rawScreenshot.rectTransform.anchorMax = _rawScreenshot.rectTransform.pivot = new Vector2(.5f, 1f);
            _rawScreenshot.rectTransform.localPosition =
                new Vector3(0f, -(upRect.rect.y - upRect.sizeDelta.y) * tmpScale.x, 0f);
            _rawScreenshot.rectTransform.localScale = Vector3.one;

            // Sized to the screenshot rect, with a 24-bit depth buffer.
            var tmpTexture = new RenderTexture((int)_rawScreenshot.rectTransform.rect.width, (int)_rawScreenshot.rectTransform.rect.height, 24);
            var previousTargetTexture = Camera.main.targetTexture;
            Camera.main.targetTexture = tmpTexture;
            Camera.main.Render();

            // ReadPixels reads from RenderTexture.active, so the temporary texture is made active
            // and the previous one restored afterwards.
            var tmpTextureBackup = RenderTexture.active;
            RenderTexture.active = tmpTexture;
            
            var tmpCapture = new Texture2D(tmpTexture.width, tmpTexture.height, TextureFormat.RGBA32, false);
            tmpCapture.ReadPixels(new Rect(0, 0, tmpTexture.width, tmpTexture.height), 0, 0);
            // Fits the capture onto a 1440×1440 canvas; see ResizeCanvas for how it is aligned and
            // cropped.
            var pixels = ResizeCanvas(tmpCapture.GetPixels32(), tmpCapture.width, tmpCapture.height, 1440, 1440);
            var tmpResult = new Texture2D(1440, 1440, TextureFormat.RGBA32, false);
            tmpResult.SetPixels32(pixels);
            tmpResult.Apply();

            RenderTexture.active = tmpTextureBackup;
            Camera.main.targetTexture = previousTargetTexture;
            // Both temporaries are destroyed only after their pixels have been copied into
            // tmpResult.
            Destroy(tmpTexture);
            Destroy(tmpCapture);

            // Sets the starting animation back to idle before the character returns to the level's
            // spine parent at its saved position.
            if(level.SceneSpine.skeletonGraphic != null) level.SceneSpine.skeletonGraphic.startingAnimation ="idle";
            else level.SceneSpine.skeletonAnimation.startingAnimation ="idle";
            objPlayer.transform.SetParent(level.parentSpineTransform);
            objPlayer.transform.position = posPlayer;
            _rawScreenshot.gameObject.SetActive(true);
            _rawScreenshot.rectTransform.anchorMin =_rawScreenshot.rectTransform.anchorMax = _rawScreenshot.rectTransform.pivot =  Vector2.up;
            _rawScreenshot.rectTransform.localPosition = Vector2.zero;
            // The previous screenshot texture is released before the new one is assigned.
            Destroy(_rawScreenshot.texture);
            _rawScreenshot.texture = tmpResult;
        }

        /// <summary>
        /// Copies the source onto a new canvas, centred horizontally and aligned to the top edge.
        /// Rows index from the bottom, so offsetY = height − oldHeight places the last source row
        /// at the top. Pixels falling outside are dropped, and uncovered pixels stay transparent
        /// black. Example: 1600×2400 into 1440×1440 gives offsetX −80 and offsetY −960, keeping
        /// columns 80–1519 and the top 1440 rows.
        /// </summary>
        private static Color32[] ResizeCanvas(IList<Color32> pixels, int oldWidth, int oldHeight, int width, int height)
        {
            var tmpResult = new Color32[width * height];
            var offsetX = (width - oldWidth) / 2;
            var offsetY = height - oldHeight;
            for (var i = 0; i < oldHeight; i++)
            {
                for(var j = 0; j < oldWidth; j++)
                {
                    var x = j + offsetX;
                    var y = i + offsetY;
                    if (x < 0 || x >= width || y < 0 || y >= height) continue;
                    tmpResult[y * width + x] = pixels[i * oldWidth + j];
                }
            }
            return tmpResult;
        }

        private void OnClickNext()
        {
            // Displays the 1-based level number.
            _txtLevel.text = $"LEVEL {_currentLevel + 1}";            
            _btnNext.interactable = false;
        }

        public void OnClickHintLevel()
        {
            // Ignored until IEStartLevel has started the level.
            if (!_levelStart) return;
            _objLevel.GetComponent<Level>()._pnHint.Hint();
        }

        public void OnClickSkipLevel()
        {
            if (!_levelStart) return;
            _objLevel.GetComponent<Level>().SkipLevel();
        }

        public void OnCountClick()
        {
            _countClick++;
            // The rewarded ad fires only when the count equals exactly 20. It fires again only
            // after the counter is reset or reloaded below 20.
            if (_countClick == 20)
            {
                MaxSdk.ShowRewardedAd("YOUR_REWARDED_AD_UNIT_ID");
            }
        }

        /// <summary>
        /// Saves the level's times as tick strings, its play seconds truncated to int and its click
        /// count under level-specific keys, then logs analytics. It then loads the level LevelMgr
        /// maps to and shows the loading panel, whose coroutine later restarts the clock.
        /// </summary>
        public void OnBackToHome()
        {
            _levelStart = false;
            
            PlayerPrefs.SetString(LevelMgr.GetKeyTimeRemain(_currentLevel), _objLevel.GetComponent<Level>().TimeRemain.ToString());
            PlayerPrefs.SetString(LevelMgr.GetKeyTimeCount(_currentLevel), _objLevel.GetComponent<Level>().TimeCount.ToString());
            PlayerPrefs.SetInt(LevelMgr.GetKeyTimePlayer(_currentLevel), (int)_timePlay);
            PlayerPrefs.SetInt(LevelMgr.GetKeyCountClick(_currentLevel), _countClick);

            AnalyticsMgr.LogLevelScene("level_scene", LevelMgr.GetKeyLevelByLevelCurrent(_currentLevel), _levelRate, _countClick, (int)_timePlay, _objLevel.GetComponent<Level>()._countHint);
            
            _pnRate.SetActive(false);
            _pnHome.SetActive(false);
            _currentLevel = LevelMgr.GetLevelByLevelCurrent(_currentLevel);
            OnLoadLevel(_currentLevel);
            _txtLevelStart.text = $"Ready?      Swipe right!\n To beat level {_currentLevel + 1}";
            
            if (long.TryParse(PlayerPrefs.GetString(LevelMgr.GetKeyTimeRemain(_currentLevel), "NULL"), out var timeRemain))
                _objLevel.GetComponent<Level>().TimeRemain = timeRemain;
            if (long.TryParse(PlayerPrefs.GetString(LevelMgr.GetKeyTimeCount(_currentLevel), "NULL"), out var timeCount))
                _objLevel.GetComponent<Level>().TimeCount = timeCount;
            _fixTimePlay = PlayerPrefs.GetInt(LevelMgr.GetKeyTimePlayer(_currentLevel));
            _countClick = PlayerPrefs.GetInt(LevelMgr.GetKeyCountClick(_currentLevel));
            
            _pnLoading.SetActive(true);
            _imgLoadingBar.fillAmount = 0;
            StartCoroutine(IELoading());
            _videoSplash.Play();
        }

        public void CacheHeartPos(Vector3 pos)
        {
            _heartPos = pos;
        }

        /// <summary>
        /// Shows an interstitial on every second loss. _countPlay is not saved, so the count
        /// restarts each session.
        /// </summary>
        private void OnShowLose()
        {
            _pnRate.SetActive(false);
            _countPlay++;

            // Elapsed time is written to TimeCount only when seconds from an earlier session were
            // restored.
            if (_fixTimePlay > 0)
            {
                _objLevel.GetComponent<Level>().TimeCount = TimeSpan.FromSeconds(_timePlay).Ticks;
            }
            
            if (_countPlay == 2)
            {
                _countPlay = 0;  
                MaxSdk.ShowInterstitial("YOUR_INTERSTITIAL_AD_UNIT_ID");
            }
            OnClickNext();
        }

        public void OnSetLvRate(int lv)
        {
            _levelRate = lv;
        }
        
        public void OnResetCount()
        {
            _countClick = 0;
        }
        
        public void OnReplay()
        {
            // Lets the loading image receive raycasts, so it catches touches over the level while
            // loading.
            _pnLoading.transform.GetChild(0).GetComponent<Image>().raycastTarget = true;
            var p = LevelMgr.GetLevelByLevelCurrent(_currentLevel);
            _timePlay = 0;
            _fixTimePlay = 0;
            _countClick = 0;
            // The timer text shows the prefab's full TimeRemain, since the saved remaining time is
            // deleted below.
            _txtTimeRemain.text = TimeSpan.FromTicks(_prfLevels[p].TimeRemain).ToString(@"mm\:ss");
            
            PlayerPrefs.SetInt(LevelMgr.GetKeyTimePlayer(p), (int)_timePlay);
            PlayerPrefs.SetInt(LevelMgr.GetKeyCountClick(p), _countClick);
            PlayerPrefs.DeleteKey(LevelMgr.GetKeyTimeCount(p));
            PlayerPrefs.DeleteKey(LevelMgr.GetKeyTimeRemain(p));
            // Save writes the zeroed values and deletions to disk before the level reloads.
            PlayerPrefs.Save();
            OnLoadLevel(p);
            _pnLoading.SetActive(true);
            _imgLoadingBar.fillAmount = 0;
            StartCoroutine(IELoading());
            _videoSplash.Play();
        }

        private void OnLose()
        {
            _pnRate.SetActive(false);
            OnShowLose();
        }

        private void ShowRate()
        {
            _pnRate.SetActive(true);
        }

        /// <summary>
        /// The 0.1 s pause comes first, and _timeBeginLevel is reset after it, so loading time is
        /// not counted as play.
        /// </summary>
        private IEnumerator IEStartLevel()
        {
            yield return new WaitForSeconds(0.1f);
            _levelStart = true;
            _timeBeginLevel = DateTime.Now;
            OnClickNext();
        }
        
        private void OnPlaySplash()
        {
            _videoSplash.gameObject.SetActive(true);
            // Chooses 1.5× speed if under 4 seconds of the clip remain from the current position,
            // otherwise 0.8×. This uses the old position before time is rewound to 0.
            _videoSplash.playbackSpeed = _videoSplash.length - _videoSplash.time < 4 ? 1.5f : 0.8f;
            _videoSplash.time = 0;
            _pnLoading.SetActive(true);
            StartCoroutine(IELoading());
        }

        private void OnHideHome()
        {
            print(_heartPos);
            _pnHome.GetComponent<Animator>().SetTrigger("OUT");
        }
        
        /// <summary>
        /// Runs a timed sequence: at about 0.5 s the sound and confetti play, at 1.0 s home is
        /// hidden, at 1.5 s the screenshot starts, and at 4.5 s the end-game animator appears and
        /// UpdateScore runs.
        /// </summary>
        private IEnumerator IEShowComplete()
        {
            yield return new WaitForSeconds(.5f);
            SoundManager.Instance.OnPlaySound(SoundType.LevelComplete);
            _fxConfety.gameObject.SetActive(true);
            // Stop with StopEmittingAndClear empties any earlier particles, so Play restarts the
            // burst from nothing.
            _fxConfety.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
            _fxConfety.Play();
            _prfLevels[_currentLevel].ShowComplete();
            yield return new WaitForSeconds(.5f);
            _pnHome.SetActive(false);
            yield return new WaitForSeconds(.5f);
            OnShowComplete();
            yield return new WaitForSeconds(3f);
            _animEndGame.gameObject.SetActive(true);
            UpdateScore();
        }
    }
}
