// Stand-in for UnityEngine.Debug: log lines go to the console; drawing calls do nothing.
using System;

namespace UnityEngine {
    public static class Debug {
        public static void Log(object message) => Console.WriteLine(Text(message));
        public static void LogWarning(object message) => Console.WriteLine("[Warning] " + Text(message));
        public static void LogError(object message) => Console.WriteLine("[Error] " + Text(message));

        public static void DrawLine(Vector3 start, Vector3 end) { }

        static string Text(object message) => message?.ToString() ?? "Null";
    }
}
