/*
 * Bus event typed DiamondCollected that carries no data of its own.
 */
using System;
using QUADETRA.QUADETRAEventerBus;
using UnityEngine;

public class DiamondCollectedEventer : IEventer
{
    public EventerType Type
    {
        get { return EventerType.DiamondCollected; }
    }
}
