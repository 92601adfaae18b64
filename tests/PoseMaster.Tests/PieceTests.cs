/*
 * Drives single game pieces through simulated presses, drags, releases, signals and elapsed host
 * time, then checks animator triggers, positions, colliders, sounds and private fields read by
 * name. Most tests build a small scene inside Host.Load from a camera and Piece objects, wiring
 * serialized fields by name. Two tests start from the full game scene instead, through Playing and
 * PlayingLevel2. The helpers at the top read the animator's recorded triggers, format a position
 * as 2D text, and build a SoundManager whose two clip names later assertions match.
 */
using System.Collections.Generic;
using System.Linq;
using Com.IxneLix.AudioBankTemplate;
using IxneLixKingsEng24h;
using Observer;
using SolitaireCore;
using UnityEngine;
using UnityHost;
using Xunit;

namespace PoseMaster.Tests
{
    public class PieceTests : SceneTest
    {
        /// <summary>
        /// Returns the trigger names the test Animator has recorded in order, so Last() is the most
        /// recently set one.
        /// </summary>
        static List<string> Triggers(Component c) => c.GetComponent<Animator>().Triggers;

        /// <summary>
        /// Casting to Vector2 drops z, so the text compares only x and y, formatted like "(3.00,
        /// 2.00)".
        /// </summary>
        static string At(GameObject go) => ((Vector2)go.transform.position).ToString();

        /// <summary>
        /// One shared effects source plus two sounds, so a check on that source's clip name,
        /// "touch" or "shocked", shows which SoundType last played.
        /// </summary>
        static SoundManager Sound() => Host.Add<SoundManager>(Host.Obj("Sound"), "_audioCommon", Host.Add<AudioSource>(Host.Obj("Sfx")),
            "_totalSound", new List<Sound> { new Sound { Type = SoundType.PoseTouch, Audio = Host.Clip("touch") }, new Sound { Type = SoundType.Shocked, Audio = Host.Clip("shocked") } });

        /// <summary>
        /// The right spot sits 1.45 below the piece. A drop at y -1 goes Idle, while the second
        /// drag from -1 toward -6 ends in Tik with the collider off and confetti playing.
        /// </summary>
        [Fact]
        public void PoseDragSnapsAtItsRightSpotAndGoesIdleElsewhere()
        {
            PoseDragLv16 pose = null;
            Host.Load(() =>
            {
                Camera();
                var right = Host.Obj("Right");
                // Right has no parent, so this local position is also its world position (0,
                // -1.45).
                right.transform.localPosition = new Vector3(0, -1.45f);
                var piece = Piece("Piece", Vector3.zero, Host.Obj("Holder"));
                pose = Host.Add<PoseDragLv16>(piece, "_sprPose", Host.Add<SpriteRenderer>(piece), "_rightPosition", right.transform,
                    "_fxConfety", Host.Add<ParticleSystem>(Host.Obj("Fx")));
            });
            Host.Press(pose.gameObject, Vector3.zero);
            Host.Drag(pose.gameObject, new Vector3(0, -1));
            Host.Release(pose.gameObject);
            // The drop at y -1 is 0.45 short of the right spot, which is not enough to snap.
            Assert.Equal("Idle", Triggers(pose).Last());
            Host.Press(pose.gameObject, new Vector3(0, -1));
            Host.Drag(pose.gameObject, new Vector3(0, -6));
            Host.Release(pose.gameObject);
            Host.Run(0.4f);
            Assert.Equal("Tik", Triggers(pose).Last());
            Assert.False(pose.GetComponent<BoxCollider2D>().enabled);
            Assert.True(Of<ParticleSystem>(pose, "_fxConfety").isPlaying);
        }

        /// <summary>
        /// Uses the level's own pose from the full scene, which starts at y 8 and has its floor at
        /// y 5.
        /// </summary>
        [Fact]
        public void PoseCtrlDragsDownToItsFloorAndCompletesThere()
        {
            var scene = Playing();
            var pose = scene.Game.GetComponentInChildren<PoseCtrl>();
            Host.Press(pose.gameObject, new Vector3(0, 8));
            Host.Drag(pose.gameObject, new Vector3(0, 9));
            // Dragging up from 8 to 9 leaves y at 8, so the pose does not rise above where it was
            // pressed.
            Assert.Equal(8f, pose.transform.position.y);
            Host.Drag(pose.gameObject, new Vector3(0, 6));
            Host.Release(pose.gameObject);
            Assert.Equal("Idle", Triggers(pose).Last());
            Assert.False(pose.Complete);
            Host.Press(pose.gameObject, new Vector3(0, 6));
            Host.Drag(pose.gameObject, new Vector3(0, 2));
            // The finger is at y 2 but the pose stops at its floor of 5 (checked to three
            // decimals), three below the press point.
            Assert.Equal(5f, pose.transform.position.y, 3);
            Host.Release(pose.gameObject);
            Host.Run(0.4f);
            Assert.True(pose.Complete);
            Assert.Equal(pose.TruePose, pose.CurPose);
            Assert.Equal("Tik", Triggers(pose).Last());
            // Completing the pose also activates the _part object on the scene's PartCtrl.
            Assert.True(Of<GameObject>(scene.Game.GetComponentInChildren<PartCtrl>(), "_part").activeSelf);
        }

        /// <summary>
        /// While Game.hasMoveTutorial is set, a drag leaves x at 0. Once it is cleared, the same
        /// drag toward x 2 completes the pose, hides the tap hand and places the piece exactly on
        /// the right transform at (2, 5).
        /// </summary>
        [Fact]
        public void PoseTutorialWaitsForTheMoveTutorialThenCompletesOnItsRightX()
        {
            PoseTutorial pose = null;
            Host.Load(() =>
            {
                Camera();
                var right = Host.Obj("Right");
                right.transform.position = new Vector3(2, 5);
                pose = Host.Add<PoseTutorial>(Piece("Piece", new Vector3(0, 8)), "_rightPosition", right.transform, "_handTap", Host.Obj("Hand").transform);
            });
            Game.hasMoveTutorial = true;
            Host.Press(pose.gameObject, new Vector3(0, 8));
            Host.Drag(pose.gameObject, new Vector3(2, 7));
            Assert.Equal(0f, pose.transform.position.x);
            Game.hasMoveTutorial = false;
            Host.Press(pose.gameObject, new Vector3(0, 8));
            Host.Drag(pose.gameObject, new Vector3(2, 7));
            Host.Release(pose.gameObject);
            Host.Run(0.4f);
            Assert.True(pose.Complete);
            Assert.False(Of<Transform>(pose, "_handTap").gameObject.activeSelf);
            // The position is compared as formatted text, so it matches to two decimals rather
            // than as exact floats.
            Assert.Equal(new Vector3(2, 5).ToString(), pose.transform.position.ToString());
        }

        /// <summary>
        /// The second press comes within the same tap window, so only one trigger is recorded. The
        /// two signals then replay the animation and show the hand.
        /// </summary>
        [Fact]
        public void OtObjectPlaysOncePerTapWindowAndAnswersHintAndHandTutorial()
        {
            OtObject ot = null;
            Host.Load(() => { Camera(); ot = Host.Add<OtObject>(Piece("Ot", Vector3.zero), "_handTut", Host.Obj("Hand", active: false).transform); });
            Host.Press(ot.gameObject, Vector3.zero);
            Host.Press(ot.gameObject, Vector3.zero);
            Assert.Single(Triggers(ot));
            Host.Run(0.25f);
            SignalManager.Dispatch(Const.OT_OBJECT_HINT, null, null);
            // Both entries are Anim1: one from the first press and one added by the hint signal
            // after 0.25 s.
            Assert.Equal(new[] { "Anim1", "Anim1" }, Triggers(ot));
            SignalManager.Dispatch(Const.OT_OBJECT_HAND_TUT, null, null);
            var hand = Of<Transform>(ot, "_handTut");
            Assert.True(hand.gameObject.activeSelf);
            Assert.Equal(new Vector3(-29.4f, -203.9f, -63f).ToString(), hand.localPosition.ToString());
        }

        /// <summary>
        /// The item follows the drag but goes back to (1, 1) on release until
        /// EventID.OnCheckComplete is posted. After that, a drop at (3, 2) stays. The destroyed
        /// Gone item keeps _hasComplete false.
        /// </summary>
        [Fact]
        public void DragItemSnapsBackUntilTheLevelChecksComplete()
        {
            GameObject item = null;
            DragItem gone = null;
            Host.Load(() => { Camera(); Sound(); item = Piece("Item", new Vector3(1, 1)); Host.Add<DragItem>(item); gone = Host.Add<DragItem>(Piece("Gone", new Vector3(5, 5))); });
            // One frame runs so both items are live before Gone is destroyed.
            Host.Frame();
            Object.Destroy(gone.gameObject);
            Host.Press(item, new Vector3(1, 1));
            Host.Drag(item, new Vector3(3, 2));
            Assert.Equal("(3.00, 2.00)", At(item));
            Host.Release(item);
            Assert.Equal("(1.00, 1.00)", At(item));
            // Fully qualified because the Observer and SolitaireCore namespaces both bring an
            // EventDispatcher into scope.
            Observer.EventDispatcher.PostEvent(EventID.OnCheckComplete, null);
            Host.Press(item, new Vector3(1, 1));
            Host.Drag(item, new Vector3(3, 2));
            Host.Release(item);
            Assert.Equal("(3.00, 2.00)", At(item));
            Assert.False(Of<bool>(gone, "_hasComplete"));
        }

        /// <summary>
        /// Tapping the item without the true pose plays shocked, and pressing the right one plays
        /// touch. HINT, COMPLETE and END_GAME are then posted in turn.
        /// </summary>
        [Fact]
        public void DragTapItemSoundsTweensBackTakesTheHintFliesAtCompleteAndStopsAtTheEnd()
        {
            SoundManager sound = null;
            GameObject right = null, other = null;
            Host.Load(() =>
            {
                Camera();
                sound = Sound();
                right = Piece("Right", new Vector3(2, 8));
                Host.Add<DragTapItem>(right, "_sprEgg", Host.Add<SpriteRenderer>(right), "_truePose", Host.Sprite("egg"), "_hasTruePose", true);
                other = Piece("Other", new Vector3(-2, 8));
                Host.Add<DragTapItem>(other, "_sprEgg", Host.Add<SpriteRenderer>(other));
            });
            Host.Frame();
            var sfx = Of<AudioSource>(sound, "_audioCommon");
            Host.Press(other, new Vector3(-2, 8));
            Host.Release(other);
            Assert.Equal("shocked", sfx.clip.name);
            Host.Press(right, new Vector3(2, 8));
            Assert.Equal("touch", sfx.clip.name);
            Host.Drag(right, new Vector3(2, 9.5f));
            // The finger moved 1.5 up but the item moved 0.75, half the drag, from 8 to 8.75.
            Assert.Equal(8.75f, right.transform.position.y, 3);
            Host.Release(right);
            Host.Run(0.3f);
            // Within 0.3 s of the release the item is back at its start height of 8.
            Assert.Equal(8f, right.transform.position.y, 3);

            SolitaireCore.EventDispatcher.post(null, GameEvent.HINT, null);
            Host.Run(0.6f);
            // Only the item with _hasTruePose moves to the hint point; the other stays at (-2, 8).
            Assert.Equal("(0.00, 1.55)", At(right));
            Assert.Equal("(-2.00, 8.00)", At(other));

            SolitaireCore.EventDispatcher.post(null, GameEvent.COMPLETE, null);
            Host.Run(0.5f);
            Assert.False(right.GetComponent<BoxCollider2D>().enabled);
            float y = right.transform.position.y;
            // After COMPLETE its collider is off and it has moved up from the hint point.
            Assert.True(y > 1.55f);
            SolitaireCore.EventDispatcher.post(null, GameEvent.END_GAME, null);
            Host.Run(0.5f);
            // Exact equality after another 0.5 s shows END_GAME stopped the movement.
            Assert.Equal(y, right.transform.position.y);
        }

        /// <summary>
        /// Menu() loads the full scene before the two bees are added, one at y 0 and one at y -9.
        /// </summary>
        [Fact]
        public void BeeFliesItsPathAndIsRemovedAtTheEdgeOrTheFloor()
        {
            Menu();
            BeeLevel12 bee = null, low = null;
            Host.Load(() =>
            {
                bee = Host.Add<BeeLevel12>(Piece("Bee", new Vector3(3, 0)), "_rightPosition", Host.Obj("Right").transform);
                low = Host.Add<BeeLevel12>(Piece("Low", new Vector3(3, -9)), "_rightPosition", Host.Obj("Right2").transform);
            });
            Host.Run(0.4f);
            // A UnityEngine.Object converts to false once destroyed, so the low bee has been
            // removed within 0.4 s.
            Assert.False(low);
            Assert.True(bee);
            Assert.True(bee.transform.position.x < 3f);
            // The surviving bee has moved left of x 3 with its Stt integer at 1, and it is gone
            // after 2 more seconds.
            Assert.Equal(1, bee.GetComponent<Animator>().Integers["Stt"]);
            Host.Run(2f);
            Assert.False(bee);
        }

        [Fact]
        public void DrawLineDrawsWithTheLevelsSecondsAndOnlyTheRightLineSolvesIt()
        {
            var scene = PlayingLevel2();
            var line = scene.Game.GetComponentInChildren<LineRenderer>();
            var detector = scene.Game.GetComponentInChildren<LineDetector>();
            int timeUps = 0;
            // Counts TIMEUP_SHIP posts so the tuple check can show exactly one followed the
            // timeout.
            SolitaireCore.EventDispatcher.AddListener(GameEvent.TIMEUP_SHIP, (sender, param) => timeUps++);
            // A press at the origin draws nothing: the line keeps zero points.
            Host.Press(null, Vector3.zero);
            Assert.Equal(0, line.positionCount);
            Host.Release(null);

            // A press at (3, 6) starts a two-point line and sets _timeDetect 1.5 s past Time.time,
            // checked to one decimal.
            Host.Press(null, new Vector3(3, 6));
            Assert.Equal(2, line.positionCount);
            Assert.Equal(1.5f, Of<float>(detector, "_timeDetect") - Time.time, 1);
            // Running 1.6 s passes that limit, so Shocked plays. The release then empties the
            // line, posts TIMEUP_SHIP once and deactivates the detector.
            Host.Run(1.6f);
            Assert.Equal("Shocked", LastSound(scene));
            Host.Release(null);
            Assert.Equal((0, 1), (line.positionCount, timeUps));
            Assert.False(detector.gameObject.activeSelf);

            // The hint button shows the hand and the tutorial line. A press at (0.2, 4) followed
            // by 7 s of host time then leaves LevelCleared at 2.
            Host.Click(scene.BtnHint.gameObject);
            Assert.True(Of<GameObject>(detector, "_handTut").activeSelf);
            Assert.True(Of<LineRenderer>(detector, "_lineTutorial").enabled);
            Host.Press(null, new Vector3(0.2f, 4));
            Host.Run(7f);
            Assert.Equal(2, scene.Game.LevelCleared);
        }
    }
}
