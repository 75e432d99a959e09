// Stands in for Unity's UnityEngine.TextAsset: the raw contents of a file under Resources.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;

        internal TextAsset(byte[] data) { this.data = data; }

        public byte[] bytes { get { return data; } }
        public string text { get { return WWW.Decode(data); } }
    }
}
