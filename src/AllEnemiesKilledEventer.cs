/*
 * Bus event typed AllEnemiesKilled that carries one public integer, BossOffset, set by the
 * constructor for subscribers to read.
 */
using System;
using QUADETRA.QUADETRAEventerBus;
using UnityEngine;

public class AllEnemiesKilledEventer : IEventer
{
    public int BossOffset;

    public AllEnemiesKilledEventer(int offset)
    {
        BossOffset = offset;    
    }

    public EventerType Type
    {
        get { return EventerType.AllEnemiesKilled; }
    }
}
