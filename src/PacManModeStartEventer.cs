/*
 * Bus event typed PacManModeStart that carries no data of its own.
 */
using System;
using QUADETRA.QUADETRAEventerBus;
using UnityEngine;

public class PacManModeStartEventer : IEventer
{
    public EventerType Type
    {
        get { return EventerType.PacManModeStart; }
    }
}
