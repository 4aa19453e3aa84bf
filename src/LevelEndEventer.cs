/*
 * Bus event typed LevelEnd that carries no data of its own.
 */
using System;
using QUADETRA.QUADETRAEventerBus;
using UnityEngine;

public class LevelEndEventer : IEventer
{
    public EventerType Type
    {
        get { return EventerType.LevelEnd; }
    }
}
