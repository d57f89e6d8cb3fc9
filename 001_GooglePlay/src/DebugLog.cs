using System;

public class DebugLog
{
    public static void Error(object msg) { }
    public static void Error(Type type, object msg) { }
    public static void Log(object msg) { }
}
