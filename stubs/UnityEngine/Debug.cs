// Stand-in for Unity's UnityEngine.Debug: the log goes to standard output (or Engine.LogWriter).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Logs go to Engine.LogWriter or standard output; LogException also keeps each exception in
    /// Engine.Exceptions.
    /// </summary>
    public static class Debug
    {
        static void Write(string text) => (Engine.LogWriter ?? Console.Out).WriteLine(text);

        public static void Log(object message) => Write(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Write("Warning: " + message);
        public static void LogError(object message) => Write("Error: " + message);
        public static void LogException(Exception exception)
        {
            Engine.Exceptions.Add(exception);
            Write("Exception: " + exception);
        }
    }
}
