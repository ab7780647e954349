// Stand-in for Bugly, the crash reporting service: it prints each call.
using System;

public enum LogSeverity
{
    LogError,
}

public static class BuglyAgent
{
    public static void ConfigDebugMode(bool enable)
    {
        Console.WriteLine("Bugly ConfigDebugMode(" + enable + ")");
    }

    /// <summary>
    /// Only prints; the real Bugly agent registers the app with its crash service.
    /// </summary>
    public static void InitWithAppId(string appId)
    {
        Console.WriteLine("Bugly InitWithAppId(" + appId + ")");
    }

    public static void EnableExceptionHandler()
    {
        Console.WriteLine("Bugly EnableExceptionHandler()");
    }

    public static void ConfigAutoReportLogLevel(LogSeverity level)
    {
        Console.WriteLine("Bugly ConfigAutoReportLogLevel(" + level + ")");
    }
}
