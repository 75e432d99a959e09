// Stands in for Unity's UnityEngine.Time: advanced by UnityEngine.Engine one step per frame.
namespace UnityEngine
{
    public sealed class Time
    {
        internal static double now, real;
        internal static float delta;
        internal static float scale = 1f;

        public static float time { get { return (float)now; } }
        public static float deltaTime { get { return delta; } }
        public static float timeScale { get { return scale; } set { scale = value; } }
        public static float realtimeSinceStartup { get { return (float)real; } }
    }
}
