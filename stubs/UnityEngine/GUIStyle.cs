// Stands in for Unity's UnityEngine.GUIStyle (headless: holds the settings, draws nothing).
namespace UnityEngine
{
    public class GUIStyle
    {
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
    }
}
