// Stand-in for UnityEngine.Debug: writes to the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object _message) => Console.WriteLine(_message);

        public static void LogError(object _message) => Console.WriteLine($"Error: {_message}");

        public static void LogException(Exception _exception) => Console.WriteLine($"Exception: {_exception}");
    }
}
