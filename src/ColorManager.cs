using System.Collections.Generic;
using UnityEngine;
using QUADETRA.QUADETRAEventerBus;

/// <summary>
/// The game's palette. The five jelly colours are handed out from a queue, so the jellies on screen
/// never share one; a jelly's colour also picks the boss dance (see PiruetManager.GetDanceType).
/// </summary>
public class ColorManager : EventerHandler
{
    // Snake, Circular (the blue one), Stripes, Edges, Borders.
    public static Color32[] JellyColors = new Color32[]
    {
        new Color32(255, 94, 148, 255),
        new Color32(64, 156, 255, 255),
        new Color32(124, 214, 84, 255),
        new Color32(255, 166, 48, 255),
        new Color32(168, 100, 240, 255)
    };

    public static Color White = new Color(1f, 1f, 1f, 1f);
    public static Color Transparent = new Color(1f, 1f, 1f, 0f);
    public static Color Teal = new Color32(88, 195, 189, 255);
    public static Color Yellow = new Color32(255, 214, 0, 255);
    public static Color Blue = new Color32(41, 121, 255, 255);
    public static Color MonsterColor = new Color32(255, 72, 72, 255);
    public static Color CollectableColor = White;

    private static Color32 CurrentColor = Teal;
    private static Queue<int> FreeColors = new Queue<int>();
    private static int BossOffset;

    public static void InitQueue()
    {
        BossOffset = 0;
        FillQueue();
    }

    // Lines the ids up from the running boss offset, so the fifth jelly taken, the boss, gets
    // (offset + 4) mod 5.
    private static void FillQueue()
    {
        FreeColors.Clear();
        for (int i = 0; i < JellyColors.Length; i++)
        {
            FreeColors.Enqueue((BossOffset + i) % JellyColors.Length);
        }
    }

    public static int GetNextJellyColor()
    {
        int colorId = FreeColors.Dequeue();
        CurrentColor = JellyColors[colorId];
        return colorId;
    }

    public static void JellyDestroyed(int colorId)
    {
        // The last jelly of a full kill is already lined up again by FillQueue.
        if (!FreeColors.Contains(colorId))
        {
            FreeColors.Enqueue(colorId);
        }
    }

    public static Color32 GetJellyColor(int colorId)
    {
        return JellyColors[colorId];
    }

    public static Color32 GetJellyColorPale(int colorId)
    {
        return Pale(JellyColors[colorId]);
    }

    private static Color32 Pale(Color32 color)
    {
        return new Color32((byte)((color.r + 255) / 2), (byte)((color.g + 255) / 2), (byte)((color.b + 255) / 2), 255);
    }

    public static Color32 GetColor()
    {
        return CurrentColor;
    }

    public static void ChangeColor(Color32 color)
    {
        CurrentColor = color;
        EventerBus.Instance.FireEventer(new ColorChangedEventer(color, Pale(color)));
    }

    public override void HandleEventer(IEventer eventer)
    {
        if (eventer.Type == EventerType.AllEnemiesKilled)
        {
            BossOffset += ((AllEnemiesKilledEventer)eventer).BossOffset;
            FillQueue();
        }
    }
}
