// The start: loads the game's scene and plays it as a player would, printing one line a step, read
// from the scripts' own state. Remote config comes from the file that FIREBASE_REMOTE_CONFIG_FILE
// names.
using System;
using Example;
using Firebase.RemoteConfig;
using PoseMaster;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;

var scene = GameScene.Load();
var config = FirebaseRemoteConfig.DefaultInstance;
// 1.5 s outlasts the 0.5 s loading time set in GameScene, so the menu check comes after loading
// has had time to finish.
Host.Run(1.5f);
Console.WriteLine($"Menu open: {scene.Home.gameObject.activeSelf}; remote config {config.Info.LastFetchStatus}, force_update = {config.GetValue("force_update").BooleanValue}");

// Fetched once and read again after each step, since its text changes as the level clock runs.
var timeRemain = Host.Get<Text>(scene.Game, "_txtTimeRemain");
Host.Click(scene.BtnPlay.gameObject);
Host.Run(2f, true);
Console.WriteLine($"Play: level {scene.Game.CurrentLevel + 1} started, {timeRemain.text} left");

Host.Click(scene.BtnHint.gameObject);
var pose = scene.Game.GetComponentInChildren<PoseCtrl>();
Console.WriteLine($"Hint: {scene.Game.GetComponentInChildren<Level>()._countHint} given, the pose shows {pose.GetComponent<Animator>().Triggers[^1]}");

Host.Press(pose.gameObject, pose.transform.position);
Host.Drag(pose.gameObject, new Vector3(0, 2));
Host.Release(pose.gameObject);
Console.WriteLine($"The player drags the pose down to its floor: complete = {pose.Complete}");

// 5.5 s gives the win sequence started by OnLevelComplete time to run before its screenshot and
// saved progress are read.
Host.Run(5.5f);
var shot = (Texture2D)Host.Get<RawImage>(scene.Game, "_rawScreenshot").texture;
Console.WriteLine($"Win: screenshot {shot.width}x{shot.height}, levels cleared = {scene.Game.LevelCleared}, next clickable = {scene.BtnNext.interactable}");

Host.Click(scene.BtnContinue.gameObject);
Host.Click(scene.BtnReplay.gameObject);
Host.Run(2f, true);
Console.WriteLine($"Continue: level {scene.Game.CurrentLevel + 1} started, {timeRemain.text} left; the player leaves it");
// Four more seconds with no input let the level clock run down, so the TimeOut event reaches
// GameMgr.OnTimeOut, which calls OnLose.
Host.Run(4f, true);
Console.WriteLine($"Loss: {timeRemain.text} left, time-out sound {Host.Get<AudioSource>(scene.Sound, "_audioCommon").clip.name}, level text {Host.Get<Text>(scene.Game, "_txtLevel").text}");
