using UnityEngine;

namespace QUADETRA.QUADETRAEventerBus
{
    /// <summary>
    /// Registered with the bus while enabled, so pooled and inactive objects get no events.
    /// </summary>
    public abstract class EventerHandler : MonoBehaviour
    {
        protected virtual void OnEnable()
        {
            EventerBus.Instance.Register(this);
        }

        protected virtual void OnDisable()
        {
            EventerBus.Instance.Unregister(this);
        }

        public abstract void HandleEventer(IEventer eventer);
    }
}
