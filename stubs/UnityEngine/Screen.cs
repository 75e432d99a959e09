// Stands in for Unity's UnityEngine.Screen: a fixed 960x640 screen.
namespace UnityEngine
{
    public sealed class Screen
    {
        public static int width { get { return 960; } }
        public static int height { get { return 640; } }
        public static int sleepTimeout { get; set; }
    }
}
