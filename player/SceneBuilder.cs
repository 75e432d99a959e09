// Builds the game's scenes from the compact list in SceneList.cs: the objects a Unity scene would hold,
// their components, and blank objects for what the scene would have set in serialized fields.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    // Registers a builder for every scene of Scene_Type with the engine.
    public static void RegisterAll()
    {
        Parse();
        foreach (string name in Enum.GetNames(typeof(Scene_Type)))
        {
            string scene = name;
            if (!sceneRoots.ContainsKey(scene))
                throw new InvalidOperationException("no scene list for " + scene);
            Engine.RegisterScene(scene, delegate { Build(scene); });
        }
    }

    // ---- the list, parsed ----

    // scene -> root objects: name, component types, directives
    static readonly Dictionary<string, List<string[]>> sceneRoots = new Dictionary<string, List<string[]>>();
    // component class -> directives applied wherever the component is put in a scene
    static readonly Dictionary<string, string> classDirectives = new Dictionary<string, string>();

    static void Parse()
    {
        if (sceneRoots.Count > 0)
            return;
        List<string> lines = new List<string>();
        foreach (string raw in List.Split('\n'))
        {
            string line = raw.TrimEnd();
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("//"))
                continue;
            if (char.IsWhiteSpace(line[0]) && lines.Count > 0 && !line.TrimStart().StartsWith("["))
                lines[lines.Count - 1] += " " + line.Trim();
            else
                lines.Add(line.Trim());
        }
        string section = null;
        foreach (string line in lines)
        {
            if (line.StartsWith("["))
            {
                section = line.Trim('[', ']');
                if (section != "classes")
                    sceneRoots[section] = new List<string[]>();
                continue;
            }
            int bar = line.IndexOf('|');
            string head = bar < 0 ? line : line.Substring(0, bar);
            string dirs = bar < 0 ? "" : line.Substring(bar + 1);
            if (section == "classes")
            {
                classDirectives[head.Trim()] = dirs;
                continue;
            }
            int colon = head.IndexOf(':');
            string name = colon < 0 ? head.Trim() : head.Substring(0, colon).Trim();
            string types = colon < 0 ? "" : head.Substring(colon + 1).Trim();
            sceneRoots[section].Add(new string[] { name, types, dirs });
        }
    }

    // ---- building ----

    class Building
    {
        public Dictionary<string, GameObject> roots = new Dictionary<string, GameObject>();
        public GameObject prefabs;
        public HashSet<Component> filled = new HashSet<Component>();
    }

    static Building current;

    static void Build(string scene)
    {
        Building b = current = new Building();
        // Prefabs are assets, not scene objects: they wait under an inactive holder, so only their copies run.
        b.prefabs = new GameObject("(prefabs)");
        b.prefabs.SetActive(false);
        List<string[]> list = sceneRoots[scene];
        List<GameObject> made = new List<GameObject>();
        foreach (string[] r in list)
        {
            GameObject go = Root(r[0].TrimEnd('!'));
            foreach (string t in r[1].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                Add(go, FindType(t));
            made.Add(go);
        }
        for (int i = 0; i < list.Count; i++)
        {
            GameObject go = made[i];
            Component[] comps = Comps(go);
            Apply(go, comps, list[i][2], false);
            foreach (Component c in comps)
                Fill(c, 0);
            Apply(go, comps, list[i][2], true);
        }
        for (int i = 0; i < list.Count; i++)
            if (list[i][0].EndsWith("!"))
                made[i].SetActive(false);
        current = null;
    }

    static GameObject Root(string name)
    {
        GameObject go;
        if (!current.roots.TryGetValue(name, out go))
        {
            go = new GameObject(name);
            current.roots[name] = go;
        }
        return go;
    }

    static readonly string[] assemblies = { ", Game", ", Plugins", ", UnityEngine", "UnityEngine." };

    static Type FindType(string name)
    {
        foreach (string a in assemblies)
        {
            Type t = Type.GetType(a.StartsWith(",") ? name + a : a + name + ", UnityEngine");
            if (t != null)
                return t;
        }
        throw new InvalidOperationException("scene list: no type " + name);
    }

    // By type, through Unity's generic API.
    static readonly MethodInfo addComponent = typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes);
    static readonly MethodInfo getComponent = typeof(GameObject).GetMethod("GetComponent", Type.EmptyTypes);

    static Component AddComp(GameObject go, Type t)
    {
        return (Component)addComponent.MakeGenericMethod(t).Invoke(go, null);
    }

    static Component GetComp(GameObject go, Type t)
    {
        return (Component)getComponent.MakeGenericMethod(t).Invoke(go, null);
    }

    static Component[] Comps(GameObject go)
    {
        List<Component> list = new List<Component>();
        foreach (Component c in go.GetComponentsInChildren<Component>(true))
            if (c.gameObject == go && !(c is Transform))
                list.Add(c);
        return list.ToArray();
    }

    static bool IsGameType(Type t)
    {
        return t.Assembly.GetName().Name == "Game";
    }

    static Component Add(GameObject go, Type t)
    {
        if (t == typeof(Transform))
            return go.transform;
        Component c = GetComp(go, t);
        return c != null ? c : AddComp(go, t);
    }

    // The fields a Unity scene would have serialized: public instance fields, not readonly.
    static IEnumerable<FieldInfo> SerializedFields(Type t)
    {
        foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), true))
                yield return f;
    }

    // A game component as the scene would have it: the list's directives for its class, then a blank object
    // for every serialized reference still empty, then the list's values.
    static void Fill(Component c, int depth)
    {
        Type type = c.GetType();
        if (!IsGameType(type) || depth > 4 || !current.filled.Add(c))
            return;
        Component[] self = { c };
        List<string> dirs = new List<string>();
        for (Type t = type; t != null && IsGameType(t); t = t.BaseType)
        {
            string d;
            if (classDirectives.TryGetValue(t.Name, out d))
                dirs.Insert(0, d);
        }
        foreach (string d in dirs)
            Apply(c.gameObject, self, d, false);
        foreach (FieldInfo f in SerializedFields(type))
            if (IsGameType(f.DeclaringType) && (f.GetValue(c) == null || (f.GetValue(c) is UnityEngine.Object && (UnityEngine.Object)f.GetValue(c) == null)))
                f.SetValue(c, Blank(c.gameObject, f.Name, f.FieldType, depth));
        foreach (string d in dirs)
            Apply(c.gameObject, self, d, true);
    }

    // What Unity gives a serialized field the scene left empty: a blank object of the declared type
    // (a child named after the field), an empty array, string or list.
    static object Blank(GameObject owner, string name, Type t, int depth)
    {
        if (t == typeof(GameObject))
            return Child(owner, name);
        if (typeof(Component).IsAssignableFrom(t))
            return Made(Child(owner, name), t, depth);
        if (t.IsArray && Serializable(t.GetElementType()))
            return Array.CreateInstance(t.GetElementType(), 0);
        if (t == typeof(string))
            return "";
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]))
            return Activator.CreateInstance(t);
        if (t.IsClass && IsGameType(t) && t.IsSerializable && t.GetConstructor(Type.EmptyTypes) != null && !typeof(UnityEngine.Object).IsAssignableFrom(t))
            return Activator.CreateInstance(t);
        return null;
    }

    // What Unity serializes as the element of an array or list (not arrays or lists themselves).
    static bool Serializable(Type t)
    {
        return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(UnityEngine.Object).IsAssignableFrom(t)
            || (t.IsValueType && t.Namespace == "UnityEngine") || (!t.IsArray && !t.IsGenericType && t.IsSerializable);
    }

    // The component of type t on go, added (and filled) when missing.
    static Component Made(GameObject go, Type t, int depth)
    {
        if (t == typeof(Transform))
            return go.transform;
        if (t == typeof(Collider))
            t = typeof(BoxCollider);
        if (t.IsAbstract)
            return null;
        Component c = GetComp(go, t);
        if (c != null)
            return c;
        c = AddComp(go, t);
        // NGUI's buttons take touches through their collider.
        if (c is UIButton || c is UIButtonMessage)
            Made(go, typeof(BoxCollider), depth);
        Fill(c, depth + 1);
        return c;
    }

    static GameObject Child(GameObject parent, string name)
    {
        Transform t = parent.transform.FindChild(name);
        if (t != null)
            return t.gameObject;
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    // A path of children under go ("a/b/c", ".." the parent; "/Root/a" from a root of the scene); made when missing.
    static GameObject Path(GameObject go, string path)
    {
        if (path.StartsWith("/"))
        {
            path = path.Substring(1);
            int slash = path.IndexOf('/');
            go = Root(slash < 0 ? path : path.Substring(0, slash));
            path = slash < 0 ? "" : path.Substring(slash + 1);
        }
        foreach (string part in path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            go = part == ".." ? go.transform.parent.gameObject : Child(go, part);
        return go;
    }

    // Every object a path names; a part ending in '*' stands for every child whose name starts so.
    static List<GameObject> Paths(GameObject go, string path)
    {
        List<GameObject> found = new List<GameObject>();
        int star = path.IndexOf('*');
        if (star < 0)
        {
            found.Add(Path(go, path));
            return found;
        }
        int cut = path.LastIndexOf('/', star) + 1;
        int end = path.IndexOf('/', star);
        GameObject parent = cut == 0 ? go : Path(go, path.Substring(0, cut - 1));
        string prefix = path.Substring(cut, star - cut);
        string rest = end < 0 ? "" : path.Substring(end + 1);
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            GameObject ch = parent.transform.GetChild(i).gameObject;
            if (ch.name.StartsWith(prefix))
            {
                if (rest.Length == 0)
                    found.Add(ch);
                else
                    found.AddRange(Paths(ch, rest));
            }
        }
        return found;
    }

    static FieldInfo FieldOf(Component[] comps, string name, out Component owner)
    {
        foreach (Component c in comps)
        {
            FieldInfo f = c.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (f != null)
            {
                owner = c;
                return f;
            }
        }
        owner = null;
        return null;
    }

    // Directives, comma-separated; values (":=") in the second pass, everything else in the first:
    //   path, path!, path+T+T2      children by name (! = inactive), with components
    //   path#tag@x y z@x y z        ... with a tag, a local position and a local scale
    //   field=path                  the field refers to that object (or its component of the field's type)
    //   field=@member               an array field: the roots named by the string[] member, in its order
    //   field*N                     an array field of N blank elements (children field_0 ...)
    //   field=path;path             an array field of those objects
    //   field~T, field~T#tag        a prefab: an object carrying T (and the tag) outside the scene
    //   path>Method                 a button wired in the scene: a click sends Method to this object
    //   member.member:=value        a value (path:Type.member:=value on another object)
    static void Apply(GameObject go, Component[] comps, string directives, bool values)
    {
        foreach (string raw in directives.Split(','))
        {
            string d = raw.Trim();
            if (d.Length == 0)
                continue;
            int assign = d.IndexOf(":=");
            if (assign >= 0)
            {
                if (values)
                    SetValue(go, comps, d.Substring(0, assign).Trim(), d.Substring(assign + 2).Trim());
                continue;
            }
            if (values)
                continue;
            Component owner;
            int eq = d.IndexOf('=');
            if (eq >= 0)
            {
                FieldInfo f = Need(comps, d.Substring(0, eq).Trim(), out owner);
                string target = d.Substring(eq + 1).Trim();
                if (target.StartsWith("@"))
                {
                    string[] names = (string[])owner.GetType().GetField(target.Substring(1), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
                    Array arr = Array.CreateInstance(f.FieldType.GetElementType(), names.Length);
                    for (int i = 0; i < names.Length; i++)
                        arr.SetValue(Ref(Root(names[i]), f.FieldType.GetElementType()), i);
                    f.SetValue(owner, arr);
                }
                else if (f.FieldType.IsArray)
                {
                    string[] paths = target.Split(';');
                    Array arr = Array.CreateInstance(f.FieldType.GetElementType(), paths.Length);
                    for (int i = 0; i < paths.Length; i++)
                        arr.SetValue(Ref(Path(go, paths[i].Trim()), f.FieldType.GetElementType()), i);
                    f.SetValue(owner, arr);
                }
                else
                    f.SetValue(owner, Ref(Path(go, target), f.FieldType));
                continue;
            }
            int times = d.IndexOf('*');
            if (times > 0 && !d.Contains("/") && int.TryParse(d.Substring(times + 1), out int n))
            {
                FieldInfo f = Need(comps, d.Substring(0, times), out owner);
                Type et = f.FieldType.GetElementType();
                Array arr = Array.CreateInstance(et, n);
                for (int i = 0; i < n; i++)
                    arr.SetValue(Blank(owner.gameObject, f.Name + "_" + i, et, 0), i);
                f.SetValue(owner, arr);
                continue;
            }
            int tilde = d.IndexOf('~');
            if (tilde > 0)
            {
                FieldInfo f = Need(comps, d.Substring(0, tilde), out owner);
                string[] spec = d.Substring(tilde + 1).Split('#');
                GameObject prefab = new GameObject(f.Name);
                prefab.transform.parent = current.prefabs.transform;
                if (spec.Length > 1)
                    prefab.tag = spec[1];
                foreach (string t in spec[0].Split('+'))
                    Made(prefab, FindType(t), 0);
                if (f.FieldType.IsArray)
                {
                    Array arr = Array.CreateInstance(f.FieldType.GetElementType(), 1);
                    arr.SetValue(Ref(prefab, f.FieldType.GetElementType()), 0);
                    f.SetValue(owner, arr);
                }
                else
                    f.SetValue(owner, Ref(prefab, f.FieldType));
                continue;
            }
            int wire = d.IndexOf('>');
            if (wire > 0)
            {
                // A button wired in the scene: a click sends the method to this object.
                foreach (GameObject button in Paths(go, d.Substring(0, wire)))
                {
                    UIButtonMessage m = (UIButtonMessage)Made(button, typeof(UIButtonMessage), 0);
                    m.target = go;
                    m.functionName = d.Substring(wire + 1);
                }
                continue;
            }
            bool inactive = d.EndsWith("!");
            string[] at = d.TrimEnd('!').Split('@');
            string[] tagged = at[0].Split('#');
            string[] parts = tagged[0].Split('+');
            foreach (GameObject child in Paths(go, parts[0]))
            {
                for (int i = 1; i < parts.Length; i++)
                    Made(child, FindType(parts[i]), 0);
                if (tagged.Length > 1)
                    child.tag = tagged[1];
                if (at.Length > 1)
                    child.transform.localPosition = Vector(at[1]);
                if (at.Length > 2)
                    child.transform.localScale = Vector(at[2]);
                if (inactive)
                    child.SetActive(false);
            }
        }
    }

    static Vector3 Vector(string xyz)
    {
        string[] v = xyz.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        return new Vector3(float.Parse(v[0], CultureInfo.InvariantCulture), float.Parse(v[1], CultureInfo.InvariantCulture),
            float.Parse(v[2], CultureInfo.InvariantCulture));
    }

    static FieldInfo Need(Component[] comps, string name, out Component owner)
    {
        FieldInfo f = FieldOf(comps, name, out owner);
        if (f == null)
            throw new InvalidOperationException("scene list: no field " + name + " on " + comps[0].gameObject.name);
        return f;
    }

    static object Ref(GameObject go, Type t)
    {
        if (t == typeof(GameObject))
            return go;
        return Made(go, t, 0);
    }

    static void SetValue(GameObject go, Component[] comps, string chain, string value)
    {
        Component owner;
        int colon = chain.LastIndexOf(':');
        if (colon > 0)
        {
            // path:Type.member
            string[] tm = chain.Substring(colon + 1).Split(new char[] { '.' }, 2);
            comps = new Component[] { Made(Path(go, chain.Substring(0, colon)), FindType(tm[0]), 0) };
            chain = tm[1];
        }
        string[] names = chain.Split('.');
        FieldOf(comps, names[0], out owner);
        if (owner == null)
            throw new InvalidOperationException("scene list: no member " + chain);
        object on = owner;
        for (int i = 0; i < names.Length; i++)
        {
            Type t = on.GetType();
            FieldInfo f = t.GetField(names[i], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            PropertyInfo p = f == null ? t.GetProperty(names[i]) : null;
            if (f == null && p == null)
                throw new InvalidOperationException("scene list: no member " + chain);
            if (i < names.Length - 1)
            {
                on = f != null ? f.GetValue(on) : p.GetValue(on);
                continue;
            }
            Type mt = f != null ? f.FieldType : p.PropertyType;
            object v = mt.IsEnum ? Enum.Parse(mt, value) : Convert.ChangeType(value, mt, CultureInfo.InvariantCulture);
            if (f != null)
                f.SetValue(on, v);
            else
                p.SetValue(on, v);
        }
    }
}
