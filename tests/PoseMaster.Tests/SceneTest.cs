using System;
using System.Collections.Generic;
using System.IO;
using Example;
using PoseMaster;
using UnityEngine;
using UnityHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PoseMaster.Tests
{
    // Each test starts from an empty engine; the game's scene comes from the example's start.
    public abstract class SceneTest
    {
        protected SceneTest()
        {
            Host.Reset();
            Environment.SetEnvironmentVariable("FIREBASE_REMOTE_CONFIG_FILE", null);
        }

        // The scene loaded and run until the loading screen has opened the menu.
        protected static GameScene Menu()
        {
            var scene = GameScene.Load();
            Host.Run(1.5f);
            return scene;
        }

        // Play on the home menu, run until the loading bar has ended and the clock runs.
        protected static GameScene Playing()
        {
            var scene = Menu();
            Host.Click(scene.BtnPlay.gameObject);
            Host.Run(1.5f);
            return scene;
        }

        // Level 2 (the draw-line level) started from the level list, level 1 being cleared.
        protected static GameScene PlayingLevel2()
        {
            PlayerPrefs.SetInt("LEVEL_KEY", 1);
            var scene = Menu();
            Host.Click(scene.BtnLevelList.gameObject);
            Host.Click(Items(scene)[1].BtnPlay.gameObject);
            Host.Run(1.5f);
            return scene;
        }

        protected static List<ItemLevel> Items(GameScene scene) => Host.Get<List<ItemLevel>>(scene.Home, "_allLevels");

        protected static T Of<T>(object script, string field) => Host.Get<T>(script, field);

        protected static string TimeText(GameScene scene) => Of<UnityEngine.UI.Text>(scene.Game, "_txtTimeRemain").text;

        protected static string LastSound(GameScene scene) => Of<AudioSource>(scene.Sound, "_audioCommon").clip?.name;

        // A piece the player can touch: an animator and a collider at a world point.
        protected static GameObject Piece(string name, Vector3 at, GameObject parent = null)
        {
            var piece = Host.Obj(name, parent);
            piece.transform.position = at;
            Host.Add<Animator>(piece);
            Host.Add<BoxCollider2D>(piece);
            return piece;
        }

        // A pose of level 1's kind dragged by the player down to its floor.
        protected static void Solve(PoseCtrl pose)
        {
            Host.Press(pose.gameObject, pose.transform.position);
            Host.Drag(pose.gameObject, Vector3.zero);
            Host.Release(pose.gameObject);
        }

        // What the engine logs while the steps run.
        protected static string Logged(Action steps)
        {
            var console = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            steps();
            Console.SetOut(console);
            return log.ToString();
        }

        protected static GameObject Camera()
        {
            var camera = Host.Obj("Main Camera");
            camera.tag = "MainCamera";
            Host.Add<Camera>(camera, "orthographicSize", 10f);
            return camera;
        }
    }
}
