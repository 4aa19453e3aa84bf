/*
 * Bus event typed Tutorial that carries no data of its own.
 */
using System;
using QUADETRA.QUADETRAEventerBus;
using UnityEngine;

public class TutorialEventer : IEventer
{
    public EventerType Type
    {
        get { return EventerType.Tutorial; }
    }
}
