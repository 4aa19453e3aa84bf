/*
 * Bus event typed PacManModeEnd that carries no data of its own.
 */
using System;
using QUADETRA.QUADETRAEventerBus;
using UnityEngine;

public class PacManModeEndEventer : IEventer
{
    public EventerType Type
    {
        get { return EventerType.PacManModeEnd; }
    }
}
