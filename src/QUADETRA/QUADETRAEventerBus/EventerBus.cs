using System.Collections.Generic;

namespace QUADETRA.QUADETRAEventerBus
{
    /// <summary>
    /// Keeps one process-wide list of EventerHandler components and delivers each fired IEventer to
    /// all of them in registration order.
    /// </summary>
    public class EventerBus
    {
        private static EventerBus instance;
        private readonly List<EventerHandler> handlers = new List<EventerHandler>();

        public static EventerBus Instance
        {
            get
            {
                if (instance == null)
                    instance = new EventerBus();
                return instance;
            }
        }

        public void Register(EventerHandler handler)
        {
            // Repeat registrations are ignored, so a handler receives each event only once.
            if (!handlers.Contains(handler))
                handlers.Add(handler);
        }

        public void Unregister(EventerHandler handler)
        {
            handlers.Remove(handler);
        }

        public void FireEventer(IEventer eventer)
        {
            // Handlers whose Unity objects were destroyed compare as false and are dropped before
            // delivery.
            handlers.RemoveAll(handler => !handler);
            // Handlers fire further events and enable or disable handlers while this runs.
            foreach (var handler in handlers.ToArray())
            {
                // Looping over a snapshot lets the list change during delivery. The Contains check
                // skips handlers unregistered mid-loop, and handlers added mid-loop wait for the
                // next event.
                if (handler && handlers.Contains(handler))
                    handler.HandleEventer(eventer);
            }
        }
    }
}
