/*
 * Bus event typed ChangeSpeed that carries no data of its own.
 */
using System;
using QUADETRA.QUADETRAEventerBus;
using UnityEngine;

public class ChangeSpeedEventer : IEventer
{
    public EventerType Type
    {
        get { return EventerType.ChangeSpeed; }
    }
}
