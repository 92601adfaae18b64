// The game's scene as the editor would hold it: its objects, the game's scripts on them and their
// serialized fields, with blank placeholder sprites and clips. The tests load it too.
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvidor;
using PoseMaster;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Video;
using static UnityHost.Host;

namespace Example
{
    /// <summary>
    /// Builds the scene through UnityHost.Host and keeps in public fields the objects that Program
    /// and the tests drive or read, so they need no search by name.
    /// </summary>
    public class GameScene
    {
        public GameMgr Game;
        public HomeCtrl Home;
        public SoundManager Sound;
        public AutoDetectConnection Connection;
        public LoadingController Loading;
        public Level PoseLevel, LineLevel;
        public GameObject Settings, LevelList, PanelError;
        public UIButton BtnPlay, BtnSetting, BtnLevelList, BtnCloseSetting, BtnSound, BtnMusic, BtnVibrate, BtnNext;
        public Button BtnHint, BtnSkip, BtnHome, BtnReplay, BtnContinue;

        /// <summary>
        /// Build runs through Host.Load, so the public fields stay null until Host.Load has called
        /// it.
        /// </summary>
        public static GameScene Load()
        {
            var scene = new GameScene();
            UnityHost.Host.Load(scene.Build);
            return scene;
        }

        /// <summary>
        /// Panels the game shows later (Home, LevelList, Settings, PanelError, each level's hint)
        /// pass active false and start hidden.
        /// </summary>
        static GameObject UI(string name, GameObject parent, bool active = true) => Obj(name, parent, true, active);

        /// <summary>
        /// Names run from 0: Sprites("pose", 3) gives pose0, pose1 and pose2, so a serialized index
        /// such as _truePose 2 picks pose2.
        /// </summary>
        static List<Sprite> Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => Sprite(name + i)).ToList();

        /// <summary>
        /// The Button goes on first because UIButton fetches it with GetComponent when first used;
        /// the Image added here becomes _imgIcon, which OnSet switches between the sprites named
        /// "&lt;name&gt; on" and "&lt;name&gt; off".
        /// </summary>
        static UIButton UIBtn(string name, GameObject parent)
        {
            var go = UI(name, parent);
            Add<Button>(go);
            return Add<UIButton>(go, "_imgIcon", Add<Image>(go), "_sprOn", Sprite(name + " on"), "_sprOff", Sprite(name + " off"));
        }

        /// <summary>
        /// The click handler is bound here, at build time, straight to the given method.
        /// </summary>
        static Button Btn(string name, GameObject parent, UnityAction onClick)
        {
            var button = Add<Button>(UI(name, parent));
            button.onClick.AddListener(onClick);
            return button;
        }

        void Build()
        {
            var camera = Obj("Main Camera");
            // Camera.main finds the camera by this tag, and GameConfigs.HALF_SCREEN_WIDTH reads
            // Camera.main.
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0, 0, -10);
            // With orthographicSize 10, half the view is 10 units high, so on a 1080x1920 screen
            // HALF_SCREEN_WIDTH is 10 * 1080 / 1920 = 5.625.
            Add<Camera>(camera, "orthographicSize", 10f, "backgroundColor", new Color(0.2f, 0.6f, 0.9f));
            var canvas = UI("Canvas", null);

            // Home starts hidden; LoadingController.JumpToMenuDirectly shows it as _pnMenu once
            // loading ends.
            var home = UI("Home", canvas, false);
            Add<Animator>(home);
            BtnPlay = UIBtn("BtnPlay", home);
            BtnSetting = UIBtn("BtnSetting", home);
            BtnLevelList = UIBtn("BtnLevelList", home);
            LevelList = UI("LevelList", home, false);
            // One ItemLevel button under Content serves as HomeCtrl's _prfLevel template; the
            // Image that UIBtn put on it is ItemLevel's ImgBG, and its tick starts hidden.
            var item = UIBtn("ItemLevel", UI("Content", LevelList));
            Settings = UI("Settings", canvas, false);
            BtnCloseSetting = UIBtn("BtnCloseSetting", Settings);
            // The Settings panel's Animator is HomeCtrl's _animSetting, and the logo's
            // SkeletonGraphic starts on its intro animation.
            Home = Add<HomeCtrl>(home, "_btnSetting", BtnSetting, "_btnPlay", BtnPlay, "_btnLevelList", BtnLevelList,
                "_animSetting", Add<Animator>(Settings), "_btnCloseSetting", BtnCloseSetting, "_levelCleared", Sprite("cleared"),
                "_levelCurrent", Sprite("current"), "_levelLocked", Sprite("locked"), "_pnLevelList", LevelList,
                "_prfLevel", Add<ItemLevel>(item.gameObject, "BtnPlay", item, "TxtLevel", Add<TextMeshProUGUI>(UI("Txt", item.gameObject)),
                    "ImgBG", item.GetComponent<Image>(), "TickDone", UI("Tick", item.gameObject, false)),
                "_skelLogo", Add<SkeletonGraphic>(UI("Logo", home), "startingAnimation", "intro"));

            var sound = Obj("Sound");
            // _totalSound holds one Sound per SoundType value, its ID and clip both named after
            // the value; the sound, music and vibrate toggles sit on the Settings panel and are
            // stored in fields as they are passed.
            Sound = Add<SoundManager>(sound, "_audioBG", Add<AudioSource>(Obj("Music", sound)), "_audioCommon", Add<AudioSource>(Obj("Sfx", sound)),
                "_totalSound", Enum.GetValues<SoundType>().Select(t => new Sound { ID = t.ToString(), Type = t, Audio = Clip(t.ToString()) }).ToList(),
                "_btnSound", BtnSound = UIBtn("BtnSound", Settings), "_btnMusic", BtnMusic = UIBtn("BtnMusic", Settings),
                "_btnVibrate", BtnVibrate = UIBtn("BtnVibrate", Settings));

            var loading = UI("Loading", canvas);
            var loadingPanel = UI("LoadingPanel", loading);
            // A loading time of 0.5 s, not the default 1 s, means that half a second in, the bar
            // reads 0.5 and HasCallScene0 turns true.
            Loading = Add<LoadingController>(loading, "_pnLoading", loadingPanel, "_pnMenu", home,
                "_imgProgress", Add<Image>(UI("Progress", loadingPanel)), "_timeLoading", 0.5f);
            Add<RemoteConfigCtrl>(loading);
            Connection = Add<AutoDetectConnection>(Obj("Connection"), "_panelError", PanelError = UI("PanelError", canvas, false));

            var game = Obj("Game");
            var hud = UI("Hud", canvas);
            var shot = UI("Screenshot", canvas);
            ((RectTransform)shot.transform).sizeDelta = new Vector2(1080, 1080);
            var levelLoading = UI("LevelLoading", canvas);
            // The time-remaining text carries an Animation of its own; Program reads this Text to
            // print the time left.
            var txtTimeRemain = Add<Text>(UI("TxtTimeRemain", hud));
            Add<Animation>(txtTimeRemain.gameObject);
            // The order of _prfLevels sets the level numbers: LevelMgr.GetLevelByLevelCurrent maps
            // level n to itself, so index 0 is the pose level, 1 the line level, and LevelCount is
            // 2. _fxDirection is left empty and the splash video is 5 s long.
            Game = Add<GameMgr>(game, "_prfLevels", new List<Level> { PoseLevelPrefab(), LineLevelPrefab() },
                "_imgBG", Add<Image>(UI("BG", canvas)), "_allBG", Sprites("bg", 2), "_txtLevel", Add<Text>(UI("TxtLevel", hud)),
                "_txtLevelStart", Add<TextMeshProUGUI>(UI("TxtLevelStart", hud)), "_btnNext", BtnNext = UIBtn("BtnNext", hud),
                "_rawScreenshot", Add<RawImage>(UI("Raw", UI("Frame", shot))), "_fxConfety", Add<ParticleSystem>(UI("FxConfety", canvas)),
                "_animEndGame", Add<Animator>(UI("EndGame", canvas)), "_pnLoading", levelLoading,
                "_imgLoadingBar", Add<Image>(UI("Bar", levelLoading)), "_pnHome", home, "_fxDirection", new List<ParticleSystem>(),
                "_txtTimeRemain", txtTimeRemain, "_imgSliceTimeRemain", Add<Image>(UI("SliceTimeRemain", hud)),
                "_animOutTime", Add<Animator>(UI("OutTime", hud)), "_pnRate", UI("Rate", canvas),
                "_animSplash", Add<Animator>(UI("Splash", canvas)), "_videoSplash", Add<VideoPlayer>(UI("Video", canvas), "length", 5.0));
            // These come after Game is set, since binding Game.OnClickHintLevel while Game is null
            // throws a NullReferenceException.
            BtnHint = Btn("BtnHint", hud, Game.OnClickHintLevel);
            BtnSkip = Btn("BtnSkip", hud, Game.OnClickSkipLevel);
            BtnHome = Btn("BtnHome", hud, Game.OnBackToHome);
            BtnReplay = Btn("BtnReplay", hud, Game.OnReplay);
            BtnContinue = Btn("BtnContinue", hud, Game.OnContinue);
        }

        // Level 1: a pose to drag down to its floor, won when its LevelCtrl finds every pose done.
        Level PoseLevelPrefab()
        {
            var prefab = Prefab("Level1");
            var pose = Obj("Pose", prefab);
            // The pose starts at y 8 and its RightPosition at y 5, 3 units lower, inside the
            // Level1 prefab.
            pose.transform.localPosition = new Vector3(0, 8);
            Add<Animator>(pose);
            Add<BoxCollider2D>(pose);
            var rightPosition = Obj("RightPosition", prefab);
            rightPosition.transform.localPosition = new Vector3(0, 5);
            // With three sprites, the pose starts on pose0 (_currentPose 0) and is right on pose2
            // (_truePose 2); PartCtrl's _truPose uses the same 2.
            var poseCtrl = Add<PoseCtrl>(pose, "_listPose", Sprites("pose", 3), "_sprPose", Add<SpriteRenderer>(Obj("Sprite", pose)),
                "_truePose", 2, "_currentPose", 0, "_rightPosition", rightPosition.transform);
            Add<PartCtrl>(prefab, "_posCtrl", poseCtrl, "_part", Obj("Part", prefab, active: false), "_truPose", 2);
            Add<LevelCtrl>(prefab, "_objHeart", Obj("Heart", prefab, active: false));
            // Level 1 gets a 20 s limit, levelUnlock 1 and a SkeletonGraphic player; the result is
            // also kept in PoseLevel.
            return PoseLevel = LevelOf(prefab, 20, 1, new SceneSpine { skeletonGraphic = Add<SkeletonGraphic>(Obj("Skeleton", Obj("Player", prefab))) });
        }

        // Level 2: a line to draw where the tutorial line lies, across y 4.
        Level LineLevelPrefab()
        {
            var prefab = Prefab("Level2");
            var handTut = Obj("HandTut", prefab, active: false);
            // The tutorial line starts disabled inside the hidden HandTut and spans 2 units, from
            // x -1 to x 1.
            var tutorialLine = Add<LineRenderer>(Obj("TutorialLine", handTut), "enabled", false);
            tutorialLine.positionCount = 2;
            tutorialLine.SetPosition(0, new Vector3(-1, 4));
            tutorialLine.SetPosition(1, new Vector3(1, 4));
            var draw = Obj("DrawLine", prefab);
            var detector = Obj("Detector", draw);
            Add<EdgeCollider2D>(detector);
            var drawLine = Add<DrawLine>(draw);
            // DrawLine and LineDetector refer to each other: DrawLine is added first so it can be
            // passed as _drawCtrl, and its public _lineDetector field is then set from the result.
            drawLine._lineDetector = Add<LineDetector>(detector, "_drawCtrl", drawLine, "_handTut", handTut);
            // Level 2 gets a 3 s limit, levelUnlock 0 and a SkeletonAnimation player in place of a
            // SkeletonGraphic.
            return LineLevel = LevelOf(prefab, 3, 0, new SceneSpine { skeletonAnimation = Add<SkeletonAnimation>(Obj("Skeleton", Obj("Player", prefab))) });
        }

        /// <summary>
        /// Adds the hidden hint panel and the Level component to the prefab; ID and BG sprite are
        /// named after the prefab, so Level1's BG sprite is "Level1".
        /// </summary>
        static Level LevelOf(GameObject prefab, int timeLimit, int levelUnlock, SceneSpine spine)
        {
            var hint = Add<PanelHint>(Obj("Hint", prefab, active: false));
            var level = Add<Level>(prefab, "ID", prefab.name, "Prf", prefab, "BG", Sprite(prefab.name), "_timeLimit", timeLimit,
                "levelUnlock", levelUnlock, "SceneSpine", spine, "parentSpineTransform", prefab.transform, "_pnHint", hint);
            // The hint panel had to exist before the Level to be passed as _pnHint, so its
            // reference back to the level can only be set now.
            Set(hint, "_level", level);
            return level;
        }
    }
}
