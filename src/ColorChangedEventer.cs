/*
 * Bus event typed ColorChanged that carries the new regular and pale Color32 values, both set by
 * the constructor.
 */
using System;
using QUADETRA.QUADETRAEventerBus;
using UnityEngine;

public class ColorChangedEventer : IEventer
{
    public Color32 ChangedColor;
    public Color32 ChangedColorPale;

    public ColorChangedEventer(Color32 ColorRegular, Color32 ColorPale)
    {
       ChangedColor = ColorRegular;
       ChangedColorPale = ColorPale;
    }
    public EventerType Type
    {
        get { return EventerType.ColorChanged; }
    }
}
