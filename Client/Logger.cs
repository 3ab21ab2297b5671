/*
 * Static wrapper over Unity's Debug console that drops a message unless EnableLog is true and the
 * call's severity is at or above Level. Debug and Info calls go to Debug.Log, while warnings and
 * errors go to their Unity counterparts; the Format variants pass a format string and arguments on
 * unchanged.
 */
using UnityEngine;

public class Logger
{
    //是否打开log
    public static bool EnableLog = false;

    //log等级
    public enum LogLevel
    {
        /// <summary>
        /// Values rise with severity, so the check Level &lt;= X lets X through; with the default
        /// Info, Debug calls are dropped while Info, Warning and Error pass.
        /// </summary>
        Debug = 0, Info, Warning, Error
    }

    public static LogLevel Level = LogLevel.Info;

    public static void Log(object message, UnityEngine.Object context = null)
    {
        if (EnableLog && Level <= LogLevel.Debug)
        {
            Debug.Log(message, context);
        }
    }

    public static void LogInfo(object message, UnityEngine.Object context = null)
    {
        if (EnableLog && Level <= LogLevel.Info)
        {
            Debug.Log(message, context);
        }
    }

    public static void LogError(object message, UnityEngine.Object context = null)
    {
        if (EnableLog && Level <= LogLevel.Error)
        {
            Debug.LogError(message, context);
        }
    }

    public static void LogWarning(object message, UnityEngine.Object context = null)
    {
        if (EnableLog && Level <= LogLevel.Warning)
        {
            Debug.LogWarning(message, context);
        }
    }

    public static void LogFormat(string message, params object[] context)
    {
        if (EnableLog && Level <= LogLevel.Debug)
        {
            Debug.LogFormat(message, context);
        }
    }

    public static void LogInfoFormat(string message, params object[] context)
    {
        if (EnableLog && Level <= LogLevel.Info)
        {
            Debug.LogFormat(message, context);
        }
    }

    public static void LogErrorFormat(string format, params object[] context)
    {
        // Error is the highest value, so errors print at any Level once EnableLog is true.
        if (EnableLog && Level <= LogLevel.Error)
        {
            Debug.LogErrorFormat(format, context);
        }
    }

    public static void LogWarningFormat(string format, params object[] context)
    {
        if (EnableLog && Level <= LogLevel.Warning)
        {
            Debug.LogWarningFormat(format, context);
        }
    }
}
