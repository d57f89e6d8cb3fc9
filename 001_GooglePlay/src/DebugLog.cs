/*
 * Static wrappers over Unity's console log; Error with a Type prefixes the message with "Name: ".
 */
using System;

public class DebugLog
{
    public static void Error(object msg)
    {
        UnityEngine.Debug.LogError(msg);
    }

    public static void Error(Type type, object msg)
    {
        UnityEngine.Debug.LogError(type.Name + ": " + msg);
    }

    public static void Log(object msg)
    {
        UnityEngine.Debug.Log(msg);
    }
}
