/*
 * Tests local notifications in the started game and on their data types. Booting on Android
 * registers the channel; the pause and resume commands stand for going to the background and
 * coming back, which schedule the notifications whose conditions pass and then cancel them. Other
 * tests check the configured maximum, the session counters, the platform filter and the events
 * raised at boot, and build conditions and fire times from ScriptableObjects or JSON to test them
 * without booting. Static state such as NotificationStatistics and event handlers is set before
 * the boot that reads it, and handlers are removed again in finally.
 */
using System;
using System.IO;
using Modules.Notifications.Scripts.Data;
using Raldetra.LocalNotifications.Data.Conditions;
using Raldetra.LocalNotifications.Data.NotificationData;
using Raldetra.LocalNotifications.Data.Structures;
using Raldetra.LocalNotifications.Enums;
using Raldetra.LocalNotifications.Extensions;
using Unity.Notifications.Android;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class NotificationsTests
    {
        /// <summary>
        /// The method waits for the startup waiters' log line, by which point the notification
        /// setup at boot has run in these tests.
        /// </summary>
        private static void BootToMenu(TestGame game, RuntimePlatform platform = RuntimePlatform.Android)
        {
            game.Boot(platform);
            Assert.True(game.RunUntil(() => game.Logged("Startup waiters ready")));
        }

        /// <summary>
        /// Runs a debug command and discards its output.
        /// </summary>
        private static void Command(string line) => Start.Commands.Execute(line, TextWriter.Null);

        [Fact]
        public void GoingToTheBackgroundSchedulesTheNotificationsThatPassAndComingBackCancelsThem()
        {
            using var game = new TestGame();
            BootToMenu(game);
            Assert.True(game.Logged("[AndroidNotifications] channel 'channel_id' (Default Channel, High) registered"));

            Command("pause");
            Assert.True(game.Logged("\"Welcome, sneaky one!\" / \"Your first hideout is waiting. Come back and take out the guards.\""));
            Assert.True(game.Logged("\"The guards changed shifts\""));
            Assert.True(game.Logged("\"We miss you \""));
            // The weekend notification is not among those scheduled on this pause.
            Assert.False(game.Logged("Weekend heist"));

            Command("resume");
            // Resume cancels, by title, the notifications scheduled on pause.
            Assert.True(game.Logged("[AndroidNotifications] cancelled \"Welcome, sneaky one!\""));
            Assert.True(game.Logged("[AndroidNotifications] cancelled \"We miss you \""));
        }

        [Fact]
        public void NoMoreThanTheConfiguredMaximumIsScheduled()
        {
            using var game = new TestGame();
            // The config asset is replaced before boot, with a maximum of 3 and a next-scheduling
            // count of 1.
            game.SetAsset("NotificationConfig", "{\"$type\":\"Raldetra.LocalNotifications.Data.Configs.NotificationConfig\",\"m_isNotificationsEnabled\":true,"
                + "\"m_androidMaxRegisteredNotification\":3,\"m_useNextScheduling\":true,\"m_nextSchedulingCount\":1}");
            BootToMenu(game);

            Command("pause");
            // With this config the pause schedules exactly 2, fewer than the maximum of 3.
            Assert.Equal(2, game.Log.FindAll(line => line.StartsWith("[AndroidNotifications] scheduled")).Count);
        }

        [Fact]
        public void SessionsAreCountedAcrossStarts()
        {
            using var game = new TestGame();
            // The counters are preset before boot, and one boot takes them to 5 and 3; with the
            // last played date set to now, the daily count goes on instead of starting again.
            NotificationStatistics.SessionsCount = 4;
            NotificationStatistics.DailySessionsCount = 2;
            CustomPlayerPrefs.SetDateTime("NS_last_played_date", DateTime.UtcNow);
            BootToMenu(game);

            Assert.Equal(5, NotificationStatistics.SessionsCount);
            Assert.Equal(3, NotificationStatistics.DailySessionsCount);
        }

        [Fact]
        public void NothingRunsOffTheTargetPlatforms()
        {
            using var game = new TestGame();
            // On iPhone the Android notifications log nothing at all.
            BootToMenu(game, RuntimePlatform.IPhonePlayer);
            Assert.False(game.Logged("[AndroidNotifications]"));
        }

        [Fact]
        public void TheAccessStatusAndTheOpeningFromANotificationRaiseTheirEvents()
        {
            using var game = new TestGame();
            SubscriptionStatus? status = null;
            bool opened = false;
            Action<SubscriptionStatus> onStatus = s => status = s;
            Action onOpen = () => opened = true;
            NotificationEvents.OnAccessStatusChecked += onStatus;
            NotificationEvents.OnOpenFromNotification += onOpen;
            // A non-null last intent makes the boot act as if the game were opened from a
            // notification; finally sets it back to null.
            AndroidNotificationCenter.LastNotificationIntent = new AndroidNotificationIntentData();
            try
            {
                BootToMenu(game);

                // The boot reports the access status as Yes and marks it as checked.
                Assert.Equal(SubscriptionStatus.Yes, status);
                Assert.True(opened);
                Assert.True(NotificationStatistics.IsAllowStatusChecked);
            }
            finally
            {
                NotificationEvents.OnAccessStatusChecked -= onStatus;
                NotificationEvents.OnOpenFromNotification -= onOpen;
                AndroidNotificationCenter.LastNotificationIntent = null;
            }
        }

        [Fact]
        public void TextsAreFormattedFromTheJsonEntriesWithThePlayersName()
        {
            using var game = new TestGame();
            // The name is set before the assets load; the come-back title ends with it, while the
            // welcome title has no name in it.
            CustomNotificationsData.Username = "Alex";

            var welcome = (NotificationData)AssetDatabase.Load("NotificationWelcome", typeof(NotificationData));
            Assert.Equal("Welcome, sneaky one!", welcome.Title);
            var comeBack = (NotificationData)AssetDatabase.Load("NotificationComeBack", typeof(NotificationData));
            Assert.Equal("We miss you Alex", comeBack.Title);
            Assert.Equal("The guards are asleep. Nobody will see you sneak in.", comeBack.SubTitle);
        }

        /// <summary>
        /// Builds a DefaultNotificationData whose fire time takes only the weekday, hour and minute
        /// of time, written in through JSON; the date itself is not stored.
        /// </summary>
        private static NotificationData NotificationAt(DateTime time) =>
            Overwrite(ScriptableObject.CreateInstance<DefaultNotificationData>(),
                $"{{\"m_fireTimeData\":{{\"m_day\":{(int)time.DayOfWeek},\"m_hours\":{time.Hour},\"m_minutes\":{time.Minute}}}}}");

        /// <summary>
        /// FromJsonOverwrite sets only the fields named in the JSON and leaves the rest of target
        /// as it was.
        /// </summary>
        private static T Overwrite<T>(T target, string json)
        {
            JsonUtility.FromJsonOverwrite(json, target);
            return target;
        }

        [Fact]
        public void TheFirstSessionAndTheFirstSessionOfTheDayAreTold()
        {
            using var game = new TestGame();
            var first = ScriptableObject.CreateInstance<FirstSessionCondition>();
            var firstDaily = ScriptableObject.CreateInstance<FirstDailySessionCondition>();
            // The fire time is tomorrow's weekday at the current hour and minute.
            var notification = NotificationAt(DateTime.Now.AddDays(1));
            NotificationStatistics.EnterSessionDateTime = DateTime.Now;

            NotificationStatistics.SessionsCount = 1;
            NotificationStatistics.DailySessionsCount = 1;
            // With both counts at 1 both conditions allow sending; at 2 neither does.
            Assert.True(first.IsCanSendNotification(notification));
            Assert.True(firstDaily.IsCanSendNotification(notification));

            NotificationStatistics.SessionsCount = 2;
            NotificationStatistics.DailySessionsCount = 2;
            Assert.False(first.IsCanSendNotification(notification));
            Assert.False(firstDaily.IsCanSendNotification(notification));
        }

        [Fact]
        public void NothingIsSentInTheNightHoursNorToAPlayerWhoHasPlayed()
        {
            using var game = new TestGame();
            // The quiet hours run from 22:00 to 08:00, across midnight.
            var night = Overwrite(ScriptableObject.CreateInstance<NightModeCondition>(),
                "{\"m_notSendingFrom\":{\"hours\":22,\"minutes\":0},\"m_notSendingTo\":{\"hours\":8,\"minutes\":0}}");
            var tomorrow = DateTime.Today.AddDays(1);
            // Tomorrow at 23:00 and at 03:00 falls inside the quiet hours; 15:00 does not.
            Assert.False(night.IsCanSendNotification(NotificationAt(tomorrow.AddHours(23))));
            Assert.False(night.IsCanSendNotification(NotificationAt(tomorrow.AddHours(3))));
            Assert.True(night.IsCanSendNotification(NotificationAt(tomorrow.AddHours(15))));

            var didntPlay = ScriptableObject.CreateInstance<DidntPlayedCondition>();
            Assert.True(didntPlay.IsCanSendNotification(NotificationAt(tomorrow)));
            // Once the score key holds a value, here 120, the player counts as having played and
            // the condition blocks sending.
            PlayerPrefs.SetInt(NotificationEvents.PLAYER_PREFS_SCORE_NAME, 120);
            Assert.False(didntPlay.IsCanSendNotification(NotificationAt(tomorrow)));
        }

        [Fact]
        public void TheFireTimeIsTheNextSuchWeekdayHourAndMinute()
        {
            // This test needs no TestGame; every expected value is computed from DateTime.Now.
            var now = DateTime.Now;
            var soon = now.AddMinutes(90);
            // With AnyDay, the fire time is the date, hour and minute of soon, which is 90 minutes
            // ahead.
            var anyDay = JsonUtility.FromJson<FireTimeData>($"{{\"m_day\":\"AnyDay\",\"m_hours\":{soon.Hour},\"m_minutes\":{soon.Minute}}}");
            Assert.Equal(soon.Date.AddHours(soon.Hour).AddMinutes(soon.Minute), anyDay.FireTime);

            var inThreeDays = now.Date.AddDays(3).AddHours(10).AddMinutes(15);
            // A weekday three days ahead gives that date at 10:15.
            var weekday = JsonUtility.FromJson<FireTimeData>($"{{\"m_day\":{(int)inThreeDays.DayOfWeek},\"m_hours\":10,\"m_minutes\":15}}");
            Assert.Equal(inThreeDays, weekday.FireTime);

            // Midnight today has already passed, so a fire time on today's weekday at 00:00 moves
            // to the same weekday one week later.
            var pastToday = JsonUtility.FromJson<FireTimeData>($"{{\"m_day\":{(int)now.DayOfWeek},\"m_hours\":0,\"m_minutes\":0}}");
            Assert.Equal(now.Date.AddDays(7), pastToday.FireTime);
        }
    }
}
