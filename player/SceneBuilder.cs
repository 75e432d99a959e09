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
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("//"))
                continue;
            if (char.IsWhiteSpace(raw[0]))
                lines[lines.Count - 1] += " " + line;
            else
                lines.Add(line);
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
            sceneRoots[section].Add(new string[] { head.Substring(0, colon).Trim(), head.Substring(colon + 1), dirs });
        }
    }

    // ---- building ----

    // the scene being built: its roots, the prefabs' holder, the components already filled
    static Dictionary<string, GameObject> roots;
    static GameObject prefabs;
    static HashSet<Component> filled;

    static void Build(string scene)
    {
        roots = new Dictionary<string, GameObject>();
        filled = new HashSet<Component>();
        // Prefabs are assets, not scene objects: they wait under an inactive holder, so only their copies run.
        prefabs = new GameObject("(prefabs)");
        prefabs.SetActive(false);
        List<string[]> list = sceneRoots[scene];
        List<GameObject> made = new List<GameObject>();
        foreach (string[] r in list)
        {
            GameObject go = Root(r[0].TrimEnd('!'));
            foreach (string t in r[1].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                AddComp(go, FindType(t));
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
    }

    static GameObject Root(string name)
    {
        GameObject go;
        if (!roots.TryGetValue(name, out go))
            roots[name] = go = new GameObject(name);
        return go;
    }

    static readonly string[] assemblies = { "{0}, Game", "{0}, Plugins", "UnityEngine.{0}, UnityEngine" };

    static Type FindType(string name)
    {
        foreach (string a in assemblies)
        {
            Type t = Type.GetType(string.Format(a, name));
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
        if (!IsGameType(type) || depth > 4 || !filled.Add(c))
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
        {
            object v = f.GetValue(c);
            if (IsGameType(f.DeclaringType) && (v == null || v is UnityEngine.Object o && o == null))
                f.SetValue(c, Blank(c.gameObject, f.Name, f.FieldType, depth));
        }
        foreach (string d in dirs)
            Apply(c.gameObject, self, d, true);
    }

    // What Unity gives a serialized field the scene left empty: a blank object of the declared type
    // (a child named after the field), an empty array or string.
    static object Blank(GameObject owner, string name, Type t, int depth)
    {
        if (t == typeof(GameObject))
            return Child(owner, name);
        if (typeof(Component).IsAssignableFrom(t))
            return Made(Child(owner, name), t, depth);
        if (t.IsArray && Serializable(t.GetElementType()))
            return Array.CreateInstance(t.GetElementType(), 0);
        return t == typeof(string) ? "" : null;
    }

    // What Unity serializes as the element of an array (not arrays or lists themselves).
    static bool Serializable(Type t)
    {
        return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(UnityEngine.Object).IsAssignableFrom(t)
            || (t.IsValueType && t.Namespace == "UnityEngine") || (!t.IsArray && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false));
    }

    // The component of type t on go, added (and filled) when missing.
    static Component Made(GameObject go, Type t, int depth)
    {
        if (t == typeof(Transform))
            return go.transform;
        if (t == typeof(Collider))
            t = typeof(BoxCollider);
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

    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

    // The field of that name on one of comps, and its owner.
    static FieldInfo Need(Component[] comps, string name, out Component owner)
    {
        foreach (Component c in comps)
        {
            FieldInfo f = c.GetType().GetField(name, Any);
            owner = c;
            if (f != null)
                return f;
        }
        throw new InvalidOperationException("scene list: no field " + name + " on " + comps[0].gameObject.name);
    }

    // The field refers to the objects (or their components of its type); an array field to all of them.
    static void Refer(FieldInfo f, Component owner, List<GameObject> objs)
    {
        Type et = f.FieldType.GetElementType();
        if (et == null)
        {
            f.SetValue(owner, Ref(objs[0], f.FieldType));
            return;
        }
        Array arr = Array.CreateInstance(et, objs.Count);
        for (int i = 0; i < objs.Count; i++)
            arr.SetValue(Ref(objs[i], et), i);
        f.SetValue(owner, arr);
    }

    // Directives, comma-separated; values (":=") in the second pass, everything else in the first:
    //   path, path!, path+T+T2      children by name (! = inactive), with components
    //   path#tag@x y z@x y z        ... with a tag, a local position and a local scale
    //   field=path                  the field refers to that object (or its component of the field's type)
    //                               (path:Type.field=path on another object)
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
                Component[] on = comps;
                string field = On(go, ref on, d.Substring(0, eq).Trim());
                FieldInfo f = Need(on, field, out owner);
                string target = d.Substring(eq + 1).Trim();
                List<GameObject> objs = new List<GameObject>();
                if (target.StartsWith("@"))
                    foreach (string name in (string[])owner.GetType().GetField(target.Substring(1), Any).GetValue(owner))
                        objs.Add(Root(name));
                else
                    foreach (string path in target.Split(';'))
                        objs.Add(Path(go, path.Trim()));
                Refer(f, owner, objs);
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
                prefab.transform.parent = prefabs.transform;
                if (spec.Length > 1)
                    prefab.tag = spec[1];
                foreach (string t in spec[0].Split('+'))
                    Made(prefab, FindType(t), 0);
                Refer(f, owner, new List<GameObject> { prefab });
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

    static object Ref(GameObject go, Type t)
    {
        return t == typeof(GameObject) ? go : Made(go, t, 0);
    }

    // "path:Type.rest": rest, on that component of that object (made when missing) instead of comps.
    static string On(GameObject go, ref Component[] comps, string chain)
    {
        int colon = chain.LastIndexOf(':');
        if (colon <= 0)
            return chain;
        string[] tm = chain.Substring(colon + 1).Split(new char[] { '.' }, 2);
        comps = new Component[] { Made(Path(go, chain.Substring(0, colon)), FindType(tm[0]), 0) };
        return tm[1];
    }

    // chain: field.member... on comps (or path:Type.member on that object); the last member a field or property.
    static void SetValue(GameObject go, Component[] comps, string chain, string value)
    {
        Component owner;
        chain = On(go, ref comps, chain);
        string[] names = chain.Split('.');
        Need(comps, names[0], out owner);
        object on = owner;
        for (int i = 0; i < names.Length - 1; i++)
            on = on.GetType().GetField(names[i], Any).GetValue(on);
        string last = names[names.Length - 1];
        FieldInfo f = on.GetType().GetField(last, Any);
        PropertyInfo p = f == null ? on.GetType().GetProperty(last) : null;
        object v = Convert.ChangeType(value, f != null ? f.FieldType : p.PropertyType, CultureInfo.InvariantCulture);
        if (f != null)
            f.SetValue(on, v);
        else
            p.SetValue(on, v);
    }
}
