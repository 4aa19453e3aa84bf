/*
 * Bus event typed OrbDestroyed that carries no data of its own.
 */
using System;
using QUADETRA.QUADETRAEventerBus;
using UnityEngine;

public class OrbDestroyedEventer : IEventer
{
    public EventerType Type
    {
        get { return EventerType.OrbDestroyed; }
    }
}
