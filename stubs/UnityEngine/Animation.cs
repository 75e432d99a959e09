// Stands in for Unity's UnityEngine.Animation: clips are not played headless.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public void CrossFade(string animation, float fadeLength) { }
    }
}
