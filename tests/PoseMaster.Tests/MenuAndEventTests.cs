/*
 * Tests the example's menus and three event helpers. Menu creates a fresh object named after the
 * menu type during a host load and returns the component added to it. Pass then clicks a GUI
 * button by its label, runs one GUI pass of the menu and returns the text of its last response.
 * Text fields are filled by label with Host.Type before the pass that reads them.
 */
using System;
using System.IO;
using Com.IxneLix.AudioBankTemplate;
using Facebook.Unity;
using Facebook.Unity.Example;
using Observer;
using SolitaireCore;
using UnityEngine;
using UnityHost;
using Xunit;

namespace PoseMaster.Tests
{
    public class MenuAndEventTests : SceneTest
    {
        static T Menu<T>() where T : MenuBase
        {
            T menu = null;
            Host.Load(() => menu = Host.Add<T>(Host.Obj(typeof(T).Name)));
            return menu;
        }

        /// <summary>
        /// The click is set before Gui runs the menu's GUI pass that handles it; LastResponse is a
        /// non-public instance property of MenuBase, so reflection reads it.
        /// </summary>
        static string Pass(MenuBase menu, string button)
        {
            Host.ClickGui(button);
            Host.Gui(menu);
            return (string)typeof(MenuBase).GetProperty("LastResponse", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(menu);
        }

        [Fact]
        public void PayBuysTheTypedProductAfterBothLogIns()
        {
            var pay = Menu<Pay>();
            Host.Type("Product: ", "coins_100");
            Assert.Contains("Success", Pass(pay, "Pay - Default"));
            Assert.Equal("coins_100", FB.Mobile.LastPurchaseProduct);
        }

        [Fact]
        public void EachSubscriptionButtonCallsWithItsOwnFieldAndShowsTheAnswer()
        {
            var menu = Menu<Subscription>();
            Host.Type("productId", "monthly");
            Host.Type("cancel productId", "yearly");
            Host.Gui(menu);
            Assert.Contains("{\"products\":[]}", Pass(menu, "Get Subscribable Catalog"));
            // Purchase uses the productId field, monthly, and cancel uses its own field, yearly,
            // which has no subscription and so gives an error.
            Assert.Equal("Cancelled Response:\n{\"product_id\":\"monthly\"}", Pass(menu, "Purchase Subscription"));
            Assert.Contains("{\"data\":[]}", Pass(menu, "Get Subscriptions"));
            Assert.Equal("Error Response:\nNo subscription to cancel: yearly", Pass(menu, "Cancel Subscription"));
        }

        [Fact]
        public void TournamentsKeepTheFirstIdOfTheFileAndNoResponseShowsNullResponse()
        {
            var menu = Menu<TournamentsMenu>();
            // The file path comes from this process-wide variable, so it is cleared before the
            // empty case and again right after use, leaving later tests unaffected.
            Environment.SetEnvironmentVariable("FB_TOURNAMENTS_FILE", null);
            Assert.Equal("Null Response\n", Pass(menu, "Get Tournaments"));
            var file = Path.GetTempFileName();
            // Of the two ids written, the menu keeps the first.
            File.WriteAllText(file, "{ \"data\": [ { \"id\": \"t-1\" }, { \"id\": \"t-2\" } ] }");
            Environment.SetEnvironmentVariable("FB_TOURNAMENTS_FILE", file);
            Pass(menu, "Get Tournaments");
            Environment.SetEnvironmentVariable("FB_TOURNAMENTS_FILE", null);
            Assert.Equal("t-1", Of<string>(menu, "tournamentID"));
        }

        [Fact]
        public void TheDispatchersCallTheirListenersUntilTheyAreRemoved()
        {
            var sender = Host.Add<LogScroller>(Host.Obj("Sender"));
            object got = null;
            Action<Component, object> listener = (s, param) => got = param;
            sender.RegisterListener(EventID.OnChangePose, listener);
            sender.PostEvent(EventID.OnChangePose, 7);
            sender.RemoveListener(EventID.OnChangePose, listener);
            // This post after removal goes unheard, so got keeps 7.
            sender.PostEvent(EventID.OnChangePose, 8);
            Assert.Equal(7, got);

            SolitaireCore.EventDispatcher.Callback callback = (s, param) => got = (s, param);
            SolitaireCore.EventDispatcher.AddListener(GameEvent.BOOM_EFFECT, callback);
            SolitaireCore.EventDispatcher.post(sender, GameEvent.BOOM_EFFECT, 9);
            SolitaireCore.EventDispatcher.RemoveListener(GameEvent.BOOM_EFFECT, callback);
            SolitaireCore.EventDispatcher.post(sender, GameEvent.BOOM_EFFECT, 10);
            // ValueTuples of different element types never compare equal, so the casts make the
            // expected value a (Component, object) pair like the one the callback stores.
            Assert.Equal(((Component)sender, (object)9), got);

            SignalManager.SignalHandler handler = (s, param) => got = param;
            SignalManager.AddListener(Const.POSE_CTRL_UNUSED, handler);
            SignalManager.Dispatch(Const.POSE_CTRL_UNUSED, sender, 11);
            SignalManager.RemoveListener(Const.POSE_CTRL_UNUSED, handler);
            SignalManager.Dispatch(Const.POSE_CTRL_UNUSED, sender, 12);
            Assert.Equal(11, got);
        }

        [Fact]
        public void CommonWarningLogsOnlyWhenItsConditionIsFalse()
        {
            var log = Logged(() =>
            {
                Common.Warning(true, "kept quiet");
                Common.Warning(false, "count is 0");
            });
            // Only the false condition writes, as Warning: plus the message and a newline.
            Assert.Equal("Warning: count is 0" + Environment.NewLine, log);
        }
    }
}
