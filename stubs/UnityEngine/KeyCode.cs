// Stands in for Unity's UnityEngine.KeyCode (the keys the game reads; Unity's values).
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        R = 114,
        Home = 278,
        Menu = 319,
    }
}
