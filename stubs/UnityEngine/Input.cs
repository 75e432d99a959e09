// Stands in for Unity's UnityEngine.Input: keys pressed through UnityEngine.Engine.PressKey.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), pending = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }
}
