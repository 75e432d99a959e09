// Stands in for Unity's UnityEngine.HideInInspector: marks a public field the editor doesn't show.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
