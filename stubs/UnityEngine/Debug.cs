// Stand-in of the Unity 4 engine (UnityEngine): Debug, printing the game's log to standard output
// and handing each entry to the callback that Application.RegisterLogCallback set. Not Unity's code.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Debug
    {
        public static bool isDebugBuild
        {
            // Always true; Unity returns false in a player built without the development build
            // option.
            get { return true; }
        }

        public static void Log(object message)
        {
            Write(LogType.Log, message == null ? "Null" : message.ToString(), "");
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message == null ? "Null" : message.ToString(), "");
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message == null ? "Null" : message.ToString(), "");
        }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
        }

        /// <summary>
        /// Draws nothing; Unity shows the line in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }

        private static void Write(LogType type, string message, string stackTrace)
        {
            Console.WriteLine(type == LogType.Log ? message : type + ": " + message);
            if (type == LogType.Exception && stackTrace.Length > 0)
            {
                Console.WriteLine(stackTrace);
            }
            Application.LogCallback callback = Application.logCallback;
            if (callback != null)
            {
                callback(message, stackTrace, type);
            }
        }
    }
}
