// Stands in for Unity's UnityEngine.Texture.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }
}
