/*
 * Event handler whose HandleEventer ignores every event it receives.
 */
using QUADETRA.QUADETRAEventerBus;

public class HandleEventerScript : EventerHandler {

    public override void HandleEventer(IEventer eventer)
    {
	}
}
