// The Android device bridge: AndroidNative's AndroidMessage, the ProductExistsPlug app check, and native dialogs (NativeDialog).
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidMessage
{
    public static AndroidMessage Create(string title, string message)
    {
        // Only writes to the console and returns an empty message, whereas the AndroidNative
        // plugin shows a native popup on the device.
        Console.WriteLine("Message: " + title + ": " + message);
        return new AndroidMessage();
    }
}

public class ProductExistsPlug
{
    static readonly HashSet<string> installed = new HashSet<string>();

    static ProductExistsPlug()
    {
        Engine.OnReset += installed.Clear;
    }

    public static void Install(string packageName)
    {
        installed.Add(packageName);
    }

    public static bool CheckIsGameExist(string packageName)
    {
        return installed.Contains(packageName);
    }
}

public static class NativeDialog
{
    static Action<int> onClosed;

    public static string Current { get; private set; }

    static NativeDialog()
    {
        Engine.OnReset += () => { Current = null; onClosed = null; };
    }

    public static void Show(string title, string message, string[] buttons, Action<int> onClosed)
    {
        Console.WriteLine("Dialog: " + title + ": " + message + " [" + string.Join("] [", buttons) + "]");
        Current = title;
        NativeDialog.onClosed = onClosed;
    }

    public static void Answer(int button)
    {
        if (Current == null)
            return;
        Console.WriteLine("Dialog answered: " + button);
        Action<int> closed = onClosed;
        Current = null;
        onClosed = null;
        if (closed != null) closed(button);
    }
}
