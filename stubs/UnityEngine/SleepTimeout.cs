// Stands in for Unity's UnityEngine.SleepTimeout.
namespace UnityEngine
{
    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}
