/*
 * Bus event typed WorldMelt that carries no data of its own.
 */
using System;
using QUADETRA.QUADETRAEventerBus;
using UnityEngine;

public class WorldMeltEventer : IEventer
{
    public EventerType Type
    {
        get { return EventerType.WorldMelt; }
    }
}
