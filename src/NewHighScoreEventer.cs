/*
 * Bus event typed NewHighScore that carries no data of its own.
 */
using System;
using QUADETRA.QUADETRAEventerBus;
using UnityEngine;

public class NewHighScoreEventer : IEventer
{
    public EventerType Type
    {
        get { return EventerType.NewHighScore; }
    }
}
