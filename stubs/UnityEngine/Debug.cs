// Stands in for Unity's UnityEngine.Debug: log lines go to standard output.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { System.Console.WriteLine(message); }
        public static void LogWarning(object message) { System.Console.WriteLine(message); }
    }
}
