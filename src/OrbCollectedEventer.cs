/*
 * Bus event typed OrbCollected that carries no data of its own.
 */
using System;
using QUADETRA.QUADETRAEventerBus;
using UnityEngine;

public class OrbCollectedEventer : IEventer
{
    public EventerType Type
    {
        get { return EventerType.OrbCollected; }
    }
}
