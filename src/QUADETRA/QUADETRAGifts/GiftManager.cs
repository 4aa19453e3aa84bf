/*
 * Tracks when one named gift can next be collected. The last collection time is kept in prefs
 * under a key built from the name; TimeLeftToGift measures from it, IsGiftReady tests that result,
 * and CollectGift stores the current time and then passes the interval on to the one-time notice.
 */
using System;
using QUADETRA.QUADETRAExtendedPlayerPrefs;

namespace QUADETRA.QUADETRAGifts
{
    /// <summary>
    /// A gift is ready once its interval has passed since the last collection (Unix seconds in
    /// prefs); a gift never collected is ready.
    /// </summary>
    public class GiftManager
    {
        private readonly string name;
        /// <summary>
        /// Called again on each use, so a changed interval applies at once.
        /// </summary>
        private readonly Func<TimeSpan> interval;

        public GiftManager(string name, Func<TimeSpan> interval)
        {
            this.name = name;
            this.interval = interval;
        }

        private string LastCollectedKey
        {
            get { return "Gift_" + name + "_LastCollected"; }
        }

        public bool IsGiftReady()
        {
            return TimeLeftToGift() <= TimeSpan.Zero;
        }

        public TimeSpan TimeLeftToGift()
        {
            var lastCollected = DateTimeOffset.FromUnixTimeSeconds(ExtendedPlayerPrefs.GetInt(LastCollectedKey, 0));
            // Example: collected at 12:00 with a 4-hour interval, checked at 13:00, leaves 3
            // hours; past the deadline, the result is clamped to zero.
            var left = lastCollected + interval() - DateTimeOffset.UtcNow;
            return left > TimeSpan.Zero ? left : TimeSpan.Zero;
        }

        public void CollectGift()
        {
            ExtendedPlayerPrefs.SetInt(LastCollectedKey, (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            // Flushed before the notice dialog is raised.
            ExtendedPlayerPrefs.Flush();
            GiftLocalNotificationExtension.GiftCollected(name, interval());
        }
    }
}
