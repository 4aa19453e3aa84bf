/*
 * Bus event typed DisappearJelly that carries no data of its own.
 */
using System;
using QUADETRA.QUADETRAEventerBus;
using UnityEngine;

public class DisappearJellyEventer : IEventer
{
    public EventerType Type
    {
        get { return EventerType.DisappearJelly; }
    }
}
