/*
 * Bus event typed AchievementReached that carries no data of its own.
 */
using System;
using QUADETRA.QUADETRAEventerBus;
using UnityEngine;

public class AchievementReachedEventer : IEventer
{
    public EventerType Type
    {
        get { return EventerType.AchievementReached; }
    }
}
