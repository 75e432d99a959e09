// Stands in for Unity's UnityEngine.AndroidJavaClass: the Java class is the loaded .NET type of the same full name.
using System;

namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            foreach (System.Reflection.Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = asm.GetType(className);
                if (type != null) break;
            }
        }
    }
}
