using System;
using System.Collections.Generic;

namespace QUADETRA.QUADETRAGifts
{
    /// <summary>
    /// Caches one GiftManager per gift id. Each is created on first request with the id's name and
    /// an interval read from DiamondsGiftInterval.
    /// </summary>
    public class GiftsFactory
    {
        public static TimeSpan DiamondsGiftInterval = TimeSpan.FromHours(6);

        private static readonly Dictionary<GiftsIdentifiers, GiftManager> managers = new Dictionary<GiftsIdentifiers, GiftManager>();

        public static GiftManager GetGiftManager(GiftsIdentifiers id)
        {
            GiftManager manager;
            if (!managers.TryGetValue(id, out manager))
            {
                // The interval is passed as a function, so a manager sees a later change to
                // DiamondsGiftInterval each time it calls it.
                manager = new GiftManager(id.ToString(), () => DiamondsGiftInterval);
                managers[id] = manager;
            }
            return manager;
        }
    }
}
