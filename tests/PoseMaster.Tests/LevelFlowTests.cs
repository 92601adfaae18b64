/*
 * Drives the example game scene through the engine host, from the home menu into play, time outs,
 * hints, skips and wins. Each test builds its scene with the SceneTest helpers Menu, Playing or
 * PlayingLevel2 after the base constructor has reset the host. PlayerPrefs set before the load
 * choose the level, the played time and the ad counts. Results are read from private fields by
 * name with Of, from animator triggers and from the analytics log, and MaxSdk counts are read
 * first and compared as differences.
 */
using System.Linq;
using Firebase.Analytics;
using PoseMaster;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Xunit;

namespace PoseMaster.Tests
{
    public class LevelFlowTests : SceneTest
    {
        /// <summary>
        /// LineDetector's _handTut object: shown after Skip on the draw-line level, hidden after
        /// Continue.
        /// </summary>
        static GameObject HandTut(Example.GameScene scene) => Of<GameObject>(scene.Game.GetComponentInChildren<LineDetector>(), "_handTut");

        [Fact]
        public void PlayHidesHomeRunsTheLoadingBarAndStartsTheClock()
        {
            // 9 seconds stored as played on level 0, so the clock starts at 00:10 and reads 00:09
            // after 1.2 s more.
            PlayerPrefs.SetInt(LevelMgr.GetKeyTimePlayer(0), 9);
            var scene = Playing();
            Assert.Equal("OUT", scene.Home.GetComponent<Animator>().Triggers.Last());
            Assert.False(Of<GameObject>(scene.Game, "_pnLoading").activeSelf);
            Assert.True(Of<Image>(scene.Game, "_imgLoadingBar").fillAmount >= 0.9f);
            Assert.Equal("00:10", TimeText(scene));
            var pulse = Of<Text>(scene.Game, "_txtTimeRemain").GetComponent<Animation>();
            Assert.False(pulse.isPlaying);
            Host.Run(1.2f, true);
            Assert.Equal("00:09", TimeText(scene));
            Assert.True(pulse.isPlaying);
            Assert.InRange(Of<Image>(scene.Game, "_imgSliceTimeRemain").fillAmount, 0.45f, 0.5f);
        }

        [Fact]
        public void ALevelTimesOutAtItsLimitAndEverySecondLossAsksForAnAd()
        {
            // 18 seconds stored: 0.5 s of play leaves 00:01, and 1.7 s more runs out the clock.
            PlayerPrefs.SetInt(LevelMgr.GetKeyTimePlayer(0), 18);
            var scene = Playing();
            int ads = MaxSdk.InterstitialRequests;
            Host.Run(0.5f, true);
            Assert.Equal("00:01", TimeText(scene));
            Host.Run(1.7f, true);
            Assert.Equal("00:00", TimeText(scene));
            Assert.Equal("LevelFail", LastSound(scene));
            // The time out disables the pose's collider, so the pose can no longer be touched.
            Assert.False(scene.Game.GetComponentInChildren<PoseCtrl>().GetComponent<BoxCollider2D>().enabled);
            Assert.Equal(1, Of<int>(scene.Game, "_countPlay"));
            // This loss, counted as 1 in _countPlay, asks no interstitial by itself; one is asked
            // only once Home is clicked and the menu has run 1.5 s.
            Assert.Equal(ads, MaxSdk.InterstitialRequests);

            Host.Click(scene.BtnHome.gameObject);
            Host.Run(1.5f);
            Assert.Equal(ads + 1, MaxSdk.InterstitialRequests);
        }

        [Fact]
        public void TheFourthStartAndTheTwentiethClickAskForAds()
        {
            // Three starts stored, so this menu load is the fourth: it asks one interstitial and
            // sets CountPlay back to 0.
            PlayerPrefs.SetInt("CountPlay", 3);
            int interstitials = MaxSdk.InterstitialRequests, rewarded = MaxSdk.RewardedRequests;
            var scene = Menu();
            Assert.Equal(interstitials + 1, MaxSdk.InterstitialRequests);
            Assert.Equal(0, PlayerPrefs.GetInt("CountPlay"));
            // 19 clicks ask no rewarded ad; the 20th asks one.
            for (int i = 0; i < 19; i++) scene.Game.OnCountClick();
            Assert.Equal(rewarded, MaxSdk.RewardedRequests);
            scene.Game.OnCountClick();
            Assert.Equal(rewarded + 1, MaxSdk.RewardedRequests);
        }

        [Fact]
        public void AHintReachesThePiecesAndIsCountedWhenThePlayerGoesHome()
        {
            var scene = Playing();
            var pose = scene.Game.GetComponentInChildren<PoseCtrl>();
            Host.Click(scene.BtnHint.gameObject);
            Assert.Equal("Idle", pose.GetComponent<Animator>().Triggers.Last());
            // The hint panel opened is the one of the Level under the game, not PoseLevel's.
            Assert.True(scene.Game.GetComponentInChildren<Level>()._pnHint.gameObject.activeSelf);
            Assert.False(scene.PoseLevel._pnHint.gameObject.activeSelf);
            Host.Click(scene.BtnHome.gameObject);
            // Home logs level_scene last; level 0 is named level_1, and the hint count arrives as
            // a long, hence 1L.
            var levelScene = FirebaseAnalytics.LoggedEvents.Last();
            Assert.Equal("level_scene", levelScene.Name);
            Assert.Equal("level_1", levelScene.Parameters.Single(p => p.Name == "level").Value);
            Assert.Equal(1L, levelScene.Parameters.Single(p => p.Name == "hint").Value);
        }

        [Fact]
        public void SkipSolvesADrawLineLevelAndTheWinFollows()
        {
            var scene = PlayingLevel2();
            Host.Click(scene.BtnSkip.gameObject);
            Assert.True(HandTut(scene).activeSelf);
            // LevelCleared goes from the stored 1 to 2 once the skipped drawing has ended.
            Host.Run(5f);
            Assert.True(Of<Animator>(scene.Game, "_animEndGame").gameObject.activeSelf);
            Assert.Equal(2, scene.Game.LevelCleared);
        }

        [Fact]
        public void ALevelLoadedMidLevelIsNeitherSkippedNorHintedNorTimedAndStaysPlayable()
        {
            var scene = Playing();
            // Continue loads levelUnlock over level 0; 5 s later nothing is cleared, hinted or
            // shown, and _levelStart stays false.
            Host.Click(scene.BtnContinue.gameObject);
            Host.Run(5f);
            Assert.Equal(0, scene.Game.LevelCleared);
            Assert.Equal(0, scene.Game.GetComponentInChildren<Level>()._countHint);
            Assert.False(HandTut(scene).activeSelf);
            Assert.False(Of<bool>(scene.Game, "_levelStart"));
            // A press on empty space at (0, 4) starts a line of two points, so the level still
            // takes input.
            Host.Press(null, new Vector3(0, 4));
            Assert.Equal(2, scene.Game.GetComponentInChildren<LineRenderer>().positionCount);
        }

        [Fact]
        public void PlayStartsTheFirstLevelNotClearedOrTheLastOnceAllAre()
        {
            // LEVEL_KEY counts cleared levels: 1 starts index 1, the first not cleared; 2 leaves
            // none to play, so the last, index 1, starts.
            PlayerPrefs.SetInt("LEVEL_KEY", 1);
            Assert.Equal(1, Playing().Game.CurrentLevel);
            Host.Reset(false);
            PlayerPrefs.SetInt("LEVEL_KEY", 2);
            Assert.Equal(1, Playing().Game.CurrentLevel);
        }

        [Fact]
        public void ReplayAfterATimeOutStartsTheLevelAfresh()
        {
            PlayerPrefs.SetInt(LevelMgr.GetKeyTimePlayer(0), 19);
            var scene = Playing();
            Host.Run(1.2f, true);
            Assert.Equal("LevelFail", LastSound(scene));
            Host.Click(scene.BtnReplay.gameObject);
            Host.Run(1.5f);
            Solve(scene.Game.GetComponentInChildren<PoseCtrl>());
            Host.Run(5.5f);
            Assert.Equal(1, scene.Game.LevelCleared);
        }

        [Fact]
        public void SolvingALevelShowsTheWinTakesAScreenshotAndSavesTheProgress()
        {
            var scene = Playing();
            // A second after the solve the heart is at zero and the confetti plays; the shot and
            // the win panel come 4.5 s later.
            Solve(scene.Game.GetComponentInChildren<PoseCtrl>());
            Host.Run(1f);
            Assert.Equal(Vector3.zero.ToString(), Of<Vector3>(scene.Game, "_heartPos").ToString());
            Assert.True(Of<ParticleSystem>(scene.Game, "_fxConfety").isPlaying);
            Host.Run(4.5f);
            var shot = (Texture2D)Of<RawImage>(scene.Game, "_rawScreenshot").texture;
            Assert.Equal((1440, 1440), (shot.width, shot.height));
            // 720 * 1440 + 720 = 1,037,520 is row 720, column 720, the centre of the 1440 by 1440
            // shot.
            Assert.Equal(230, shot.GetPixels32()[720 * 1440 + 720].b);
            Assert.Equal("hint-evil", scene.Game.GetComponentInChildren<SkeletonGraphic>().AnimationState.GetCurrent(0).Animation);
            Assert.Null(scene.PoseLevel.SceneSpine.skeletonGraphic.AnimationState.GetCurrent(0));
            Assert.True(Of<Animator>(scene.Game, "_animEndGame").gameObject.activeSelf);
            Assert.True(scene.BtnNext.interactable);

            // Turning home off and on refreshes its list from the saved progress: level 1 cleared
            // and ticked, level 2 current.
            scene.Home.gameObject.SetActive(false);
            scene.Home.gameObject.SetActive(true);
            var items = Items(scene);
            Assert.Equal("cleared", items[0].ImgBG.sprite.name);
            Assert.True(items[0].TickDone.activeSelf);
            Assert.Equal("current", items[1].ImgBG.sprite.name);

            var first = shot;
            var log = Logged(() =>
            {
                Host.Click(scene.BtnReplay.gameObject);
                Assert.False(Of<RawImage>(scene.Game, "_rawScreenshot").gameObject.activeSelf);
                Assert.False(Of<Animator>(scene.Game, "_animEndGame").gameObject.activeSelf);
                Host.Run(1.5f);
                Solve(scene.Game.GetComponentInChildren<PoseCtrl>());
                Host.Run(5.5f);
            });
            shot = (Texture2D)Of<RawImage>(scene.Game, "_rawScreenshot").texture;
            // Rows 0, 720 and 1439 of column 720 are all blue 230 in the second shot too.
            Assert.All(new[] { 0, 720, 1439 }, row => Assert.Equal(230, shot.GetPixels32()[row * 1440 + 720].b));
            Assert.DoesNotContain("Error", log);
            // A UnityEngine.Object converts to false once destroyed, so the first screenshot
            // texture is gone after the second win.
            Assert.False(first);
        }

        [Fact]
        public void HomeSavesTheLevelAndComingBackResumesTheClock()
        {
            var scene = Playing();
            scene.Game.OnCountClick();
            Host.Run(1.1f, true);
            Host.Click(scene.BtnHome.gameObject);
            Assert.Equal(1, PlayerPrefs.GetInt(LevelMgr.GetKeyTimePlayer(0)));
            Assert.Equal(1, PlayerPrefs.GetInt(LevelMgr.GetKeyCountClick(0)));
            Host.Run(1.5f);
            Assert.Equal("00:18", TimeText(scene));

            Host.Click(scene.BtnReplay.gameObject);
            // Replay zeroes the played time and deletes the stored remaining time, so the clock
            // restarts at the full 00:20.
            Assert.Equal(0, PlayerPrefs.GetInt(LevelMgr.GetKeyTimePlayer(0)));
            Assert.False(PlayerPrefs.HasKey(LevelMgr.GetKeyTimeRemain(0)));
            Assert.Equal("00:20", TimeText(scene));

            Host.Click(scene.BtnContinue.gameObject);
            Assert.Equal(scene.PoseLevel.levelUnlock, scene.Game.CurrentLevel);
        }

        [Fact]
        public void ALockedLevelDoesNotStartAClearedOneDoes()
        {
            var scene = Menu();
            Host.Click(scene.BtnLevelList.gameObject);
            // With nothing cleared, level 2's button starts nothing: the level stays 0 and home
            // gets no trigger.
            Host.Click(Items(scene)[1].BtnPlay.gameObject);
            Host.Run(0.5f);
            Assert.Equal(0, scene.Game.CurrentLevel);
            Assert.Empty(scene.Home.GetComponent<Animator>().Triggers);

            // The lock is read at click time: LEVEL_KEY 2, set without reloading the menu, lets
            // the same button start index 1 and send home OUT.
            PlayerPrefs.SetInt("LEVEL_KEY", 2);
            Host.Click(Items(scene)[1].BtnPlay.gameObject);
            Host.Run(1.5f);
            Assert.Equal(1, scene.Game.CurrentLevel);
            Assert.Equal("OUT", scene.Home.GetComponent<Animator>().Triggers.Last());
        }
    }
}
