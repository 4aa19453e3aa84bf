/*
 * Bus event typed LevelStart that carries no data of its own.
 */
using System;
using QUADETRA.QUADETRAEventerBus;
using UnityEngine;

public class LevelStartEventer : IEventer
{
    public EventerType Type
    {
        get { return EventerType.LevelStart; }
    }
}
