/*
 * Exercises the startup of the full game scene: remote config read from the file named by
 * FIREBASE_REMOTE_CONFIG_FILE, the loading screen and home menu, the connection checker with its
 * error panel, and the settings toggles kept in PlayerPrefs. The SceneTest constructor resets the
 * host and clears that variable before each test, so a test that sets it affects only itself. The
 * settings test resets the host again with clearPrefs false to show that a fresh start reads the
 * saved toggle states back.
 */
using System;
using System.IO;
using Apple;
using Firebase.RemoteConfig;
using MoreMountains.NiceVibrations;
using PoseMaster;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Xunit;

namespace PoseMaster.Tests
{
    public class StartTests : SceneTest
    {
        /// <summary>
        /// The file sets force_update to true. After 0.3 s the progress bar is full, but scene 0
        /// has not been called and the menu is hidden. By 0.8 s the fetch has succeeded, the value
        /// reads true and the menu is open, and one more frame starts the logo's idle animation.
        /// </summary>
        [Fact]
        public void RemoteConfigIsFetchedAndActivatedOnlyAfterSceneZeroThenTheMenuOpens()
        {
            // A temp file holds the JSON that the config fetch reads.
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "{ \"force_update\": true }");
            Environment.SetEnvironmentVariable("FIREBASE_REMOTE_CONFIG_FILE", file);
            var scene = Example.GameScene.Load();
            Host.Run(0.3f);
            Assert.False(scene.Loading.HasCallScene0);
            Assert.Equal(1f, Of<Image>(scene.Loading, "_imgProgress").fillAmount);
            Assert.False(scene.Home.gameObject.activeSelf);
            Host.Run(0.5f);
            var config = FirebaseRemoteConfig.DefaultInstance;
            Assert.Equal(LastFetchStatus.Success, config.Info.LastFetchStatus);
            Assert.True(config.GetValue("force_update").BooleanValue);
            Assert.True(scene.Home.gameObject.activeSelf);
            Host.Frame();
            Assert.Equal("idle", Of<Spine.Unity.SkeletonGraphic>(scene.Home, "_skelLogo").AnimationState.GetCurrent(0).Animation);
        }

        /// <summary>
        /// A path that does not exist makes the fetch report Failure, yet the menu still opens
        /// within Menu's 1.5 s.
        /// </summary>
        [Fact]
        public void WithoutAConfigFileTheFetchFailsAndTheMenuStillOpens()
        {
            Environment.SetEnvironmentVariable("FIREBASE_REMOTE_CONFIG_FILE", "/nonexistent/remote-config.json");
            var scene = Menu();
            Assert.Equal(LastFetchStatus.Failure, FirebaseRemoteConfig.DefaultInstance.Info.LastFetchStatus);
            Assert.True(scene.Home.gameObject.activeSelf);
        }

        /// <summary>
        /// Setting reachability to NotReachable shows the error panel on the next frame, and
        /// carrier data hides it again. A second AutoDetectConnection is then added, and the wifi
        /// button is checked against the bridge's counter.
        /// </summary>
        [Fact]
        public void TheErrorPanelFollowsTheConnectionAndASecondCheckerGoes()
        {
            var scene = Menu();
            Application.internetReachability = NetworkReachability.NotReachable;
            Host.Frame();
            Assert.True(scene.PanelError.activeSelf);
            Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
            Host.Frame();
            Assert.False(scene.PanelError.activeSelf);

            Dalvidor.AutoDetectConnection second = null;
            Host.Load(() => second = Host.Add<Dalvidor.AutoDetectConnection>(Host.Obj("Second")));
            Host.Frame();
            // A destroyed Unity object converts to false, so the second checker is gone and the
            // scene's own one stays the Instance.
            Assert.False(second);
            Assert.Same(scene.Connection, Dalvidor.AutoDetectConnection.Instance);
            // The count is read before the click so the check stays relative to any earlier
            // openings.
            int opened = AppleBridge.WifiSettingsOpened;
            scene.Connection.OnClickOpenWifi();
            Assert.Equal(opened + 1, AppleBridge.WifiSettingsOpened);
        }

        /// <summary>
        /// Turning sound, music and vibrate off changes the sound button's sprite, stores 0 for all
        /// three prefs, mutes background audio and leaves no clip set when NewLevel is played.
        /// </summary>
        [Fact]
        public void SettingsToggleShowAndSaveTheirStatesAndANewStartReadsThem()
        {
            // Cleared at the start so the later list comparison sees only requests made in this
            // test.
            MMVibrationManager.Requested.Clear();
            var scene = Menu();
            scene.Sound.OnPlayVibrate();
            Host.Click(scene.BtnSetting.gameObject);
            Assert.True(scene.Settings.activeSelf);
            foreach (var button in new[] { scene.BtnSound, scene.BtnMusic, scene.BtnVibrate }) Host.Click(button.gameObject);
            Assert.Equal("BtnSound off", scene.BtnSound.GetComponent<Image>().sprite.name);
            Assert.Equal((0, 0, 0), (PlayerPrefs.GetInt("_soundOn"), PlayerPrefs.GetInt("_musicOn"), PlayerPrefs.GetInt("_vibrateOn")));
            Assert.True(Of<AudioSource>(scene.Sound, "_audioBG").mute);
            scene.Sound.OnPlaySound(SoundType.NewLevel);
            Assert.Null(LastSound(scene));
            Host.Click(scene.BtnCloseSetting.gameObject);
            Host.Run(0.4f);
            Assert.False(scene.Settings.activeSelf);

            // PlayerPrefs survive this reset, so the new Menu reads the saved off states: the
            // music and vibrate buttons show off and background audio starts muted.
            Host.Reset(clearPrefs: false);
            scene = Menu();
            Assert.Equal("BtnMusic off", scene.BtnMusic.GetComponent<Image>().sprite.name);
            Assert.Equal("BtnVibrate off", scene.BtnVibrate.GetComponent<Image>().sprite.name);
            Assert.True(Of<AudioSource>(scene.Sound, "_audioBG").mute);
            scene.Sound.OnPlayVibrate();
            Assert.Equal(new[] { HapticTypes.MediumImpact }, MMVibrationManager.Requested);
            Host.Click(scene.BtnSetting.gameObject);
            // Sound and music are turned back on while vibrate stays off. NewLevel then plays on
            // the common source.
            Host.Click(scene.BtnSound.gameObject);
            Host.Click(scene.BtnMusic.gameObject);
            Assert.False(Of<AudioSource>(scene.Sound, "_audioBG").mute);
            Assert.Equal("BtnSound on", scene.BtnSound.GetComponent<Image>().sprite.name);
            scene.Sound.OnPlaySound(SoundType.NewLevel);
            Assert.Equal("NewLevel", LastSound(scene));
            Assert.True(Of<AudioSource>(scene.Sound, "_audioCommon").isPlaying);
        }
    }
}
