/*
 * Checks the tutorial components of the first levels: an intro hand that moves over draggable
 * pieces, a hand placed on a level pose, a tap tutorial, and a pose chooser. Each test builds its
 * objects in Host.Load, advances the host by frames or seconds, then inspects active flags,
 * positions, collider states and sprite names. The Pose helper makes a level-1 style PoseCtrl
 * starting at y 8 with its floor at the Right transform at y 5. SceneTest's Solve drags it toward
 * the origin so it stops there and completes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

namespace PoseMaster.Tests
{
    public class TutorialTests : SceneTest
    {
        /// <summary>
        /// Gives a bare collider at a world point, without the animator that Piece adds.
        /// </summary>
        static BoxCollider2D Collider(string name, Vector3 at)
        {
            var go = Host.Obj(name);
            go.transform.position = at;
            return Host.Add<BoxCollider2D>(go);
        }

        // A pose of level 1's kind, made complete by the player's drag to its floor.
        static PoseCtrl Pose(out GameObject go)
        {
            go = Piece("Pose", new Vector3(0, 8));
            var right = Host.Obj("Right");
            right.transform.position = new Vector3(0, 5);
            return Host.Add<PoseCtrl>(go, "_listPose", new List<Sprite> { Host.Sprite("a") }, "_sprPose", Host.Add<SpriteRenderer>(go), "_rightPosition", right.transform);
        }

        /// <summary>
        /// After 1 s the hand is visible with x between 0.5 and 3, around the pieces at x 1 and 3,
        /// and both colliders are off. After 2.2 s the hand hides and the colliders are on again.
        /// </summary>
        [Fact]
        public void IntroHandShowsTheDragOverThePiecesThenHandsThemBack()
        {
            Transform hand = null;
            List<BoxCollider2D> pieces = null;
            Host.Load(() =>
            {
                hand = Host.Obj("Hand", active: false).transform;
                pieces = new List<BoxCollider2D> { Collider("A", new Vector3(1, 1)), Collider("B", new Vector3(3, 1)) };
                Host.Add<IntroHand>(Host.Obj("Intro"), "_transHand", hand, "_dragObj", pieces);
            });
            Host.Run(1f);
            Assert.True(hand.gameObject.activeSelf);
            Assert.True(pieces.All(p => !p.enabled));
            Assert.InRange(hand.position.x, 0.5f, 3f);
            Host.Run(1.2f);
            Assert.False(hand.gameObject.activeSelf);
            Assert.True(pieces.All(p => p.enabled));
        }

        /// <summary>
        /// The tutorial's first child is its hand, placed at the pose's position. Once Solve
        /// completes the pose, the next frame destroys the hand, so the Unity bool check reads
        /// false.
        /// </summary>
        [Fact]
        public void TutorialLevel0ShowsTheHandOverItsPoseUntilThePoseIsDone()
        {
            PoseCtrl pose = null;
            TutorialLevel0 tutorial = null;
            Host.Load(() =>
            {
                Camera();
                pose = Pose(out var go);
                tutorial = Host.Add<TutorialLevel0>(Host.Obj("Tutorial"), "_prfHandTap", Host.Prefab("HandTap"), "_poseCtrl", go.GetComponent<BoxCollider2D>());
            });
            Host.Frame();
            var hand = tutorial.transform.GetChild(0);
            Assert.Equal(pose.transform.position.ToString(), hand.position.ToString());
            Solve(pose);
            Host.Frame();
            Assert.False(hand);
        }

        /// <summary>
        /// The hand shows on the first frame and hides when the tutorial object is tapped. It shows
        /// again after 3.1 s and hides as soon as the pose is solved.
        /// </summary>
        [Fact]
        public void TapTutHidesTheHandOnATapShowsItAgainAfterThreeSecondsAndEndsWithThePose()
        {
            PoseCtrl pose = null;
            GameObject hand = null, tut = null;
            Host.Load(() =>
            {
                Camera();
                pose = Pose(out _);
                hand = Host.Obj("Hand", active: false);
                tut = Collider("TapTut", new Vector3(0, -3)).gameObject;
                Host.Add<TapTut>(tut, "_handTap", hand, "_pose", pose);
            });
            Host.Frame();
            Assert.True(hand.activeSelf);
            Host.Press(tut, new Vector3(0, -3));
            Assert.False(hand.activeSelf);
            Host.Run(3.1f);
            Assert.True(hand.activeSelf);
            Solve(pose);
            Assert.False(hand.activeSelf);
        }

        /// <summary>
        /// With _timeChangePose 0.5 and right pose index 2, the sprite is p1 after 0.55 s, and a
        /// tap fires the wrong animator once. Another 0.5 s reaches p2, where a tap fires the right
        /// animator. One more second still shows p2, so the stepping has stopped.
        /// </summary>
        [Fact]
        public void TapChosePoseStepsThroughItsPosesUntilTheRightOneIsTapped()
        {
            SpriteRenderer sprite = null;
            Animator right = null, wrong = null;
            Host.Load(() =>
            {
                Camera();
                var go = Collider("Chose", Vector3.zero).gameObject;
                sprite = Host.Add<SpriteRenderer>(go);
                right = Host.Add<Animator>(Host.Obj("Right"));
                wrong = Host.Add<Animator>(Host.Obj("Wrong"));
                Host.Add<TapChosePose>(go, "_sprPose", sprite, "_listPose", new List<Sprite> { Host.Sprite("p0"), Host.Sprite("p1"), Host.Sprite("p2") },
                    "_rightPose", 2, "_timeChangePose", 0.5f, "_animRight", right, "_animWrong", wrong);
            });
            Host.Run(0.55f);
            Assert.Equal("p1", sprite.sprite.name);
            Host.Press(sprite.gameObject, Vector3.zero);
            Assert.Single(wrong.Triggers);
            Host.Run(0.5f);
            Assert.Equal("p2", sprite.sprite.name);
            Host.Press(sprite.gameObject, Vector3.zero);
            Assert.Single(right.Triggers);
            Host.Run(1f);
            Assert.Equal("p2", sprite.sprite.name);
        }
    }
}
