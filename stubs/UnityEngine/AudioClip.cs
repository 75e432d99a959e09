// Stands in for Unity's UnityEngine.AudioClip: a named clip, nothing is decoded or played.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        internal AudioClip() { }
    }
}
