// Stands in for Unity's UnityEngine.AndroidJavaObject: a JNI-like bridge by reflection onto a .NET object whose
// type plays the Java class. Missing methods do nothing and give the default value.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.FlattenHierarchy;

        internal object target;
        internal Type type;

        internal AndroidJavaObject() { }
        internal AndroidJavaObject(object o) { target = o; type = o.GetType(); }

        public void Call(string methodName, params object[] args) { Invoke(target, methodName, args); }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Convert<ReturnType>(Invoke(target, methodName, args)); }
        public void CallStatic(string methodName, params object[] args) { Invoke(null, methodName, args); }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (type == null) return default(FieldType);
            FieldInfo f = type.GetField(fieldName, Any);
            if (f != null && f.IsStatic) return Convert<FieldType>(f.GetValue(null));
            PropertyInfo p = type.GetProperty(fieldName, Any);
            if (p != null && p.GetMethod != null && p.GetMethod.IsStatic) return Convert<FieldType>(p.GetValue(null));
            return default(FieldType);
        }

        /// <summary>
        /// Releases nothing; in Unity this frees the Java reference.
        /// </summary>
        public void Dispose() { }

        object Invoke(object on, string name, object[] args)
        {
            if (type == null) return null;
            args = args ?? new object[0];
            object[] a = new object[args.Length];
            for (int i = 0; i < args.Length; i++) a[i] = args[i] is AndroidJavaObject j ? j.target : args[i];
            // The overload is the first one whose parameter types accept the arguments, not one
            // chosen by a Java signature built from them as in Unity.
            foreach (MethodInfo m in type.GetMethods(Any))
            {
                if (m.Name != name || (on == null && !m.IsStatic)) continue;
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length != a.Length) continue;
                bool fits = true;
                for (int i = 0; i < ps.Length && fits; i++)
                    fits = a[i] == null ? !ps[i].ParameterType.IsValueType : ps[i].ParameterType.IsInstanceOfType(a[i]);
                if (fits) return m.Invoke(m.IsStatic ? null : on, a);
            }
            return null;
        }

        static T Convert<T>(object v)
        {
            if (v == null) return default(T);
            if (typeof(T) == typeof(AndroidJavaObject) && !(v is AndroidJavaObject)) return (T)(object)new AndroidJavaObject(v);
            if (v is T t) return t;
            try { return (T)System.Convert.ChangeType(v, typeof(T)); }
            catch (InvalidCastException) { return default(T); }
        }
    }
}
