/*
 * Bus event typed DanceStopped that carries an IsPacMan flag, set from the constructor argument.
 */
using System;
using QUADETRA.QUADETRAEventerBus;
using UnityEngine;

public class DanceStoppedEventer : IEventer
{
    public bool IsPacMan { get; set; }

    public DanceStoppedEventer(bool pacman)
    {
        IsPacMan = pacman;
    }

    public EventerType Type
    {
        get { return EventerType.DanceStopped; }
    }
}
