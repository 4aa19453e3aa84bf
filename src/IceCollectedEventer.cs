/*
 * Bus event typed IceCollected that carries no data of its own.
 */
using System;
using QUADETRA.QUADETRAEventerBus;

using UnityEngine;

public class IceCollectedEventer : IEventer
{
    public EventerType Type
    {
        get { return EventerType.IceCollected; }
    }
}
