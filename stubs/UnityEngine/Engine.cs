// Stands in for Unity's player loop: the headless frame driver, scenes, messages, coroutines and triggers.
#pragma warning disable SYSLIB0050 // the Serializable/NonSerialized flags mirror what Unity copies
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 1f / 30f;
        const float FixedStep = 0.02f;

        public static bool QuitRequested;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static bool building, inFrame, away;
        internal static int frame;

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Timer> timers = new List<Timer>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static string pendingLevel;
        static AsyncOperation pendingOp;
        static double fixedTime;

        sealed class Timer { public MonoBehaviour owner; public string name; public double at; }

        // ---- driver ----

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static void PressKey(KeyCode k) { Input.pending.Add(k); }

        // The app leaves the screen (true) or comes back (false): OnApplicationPause, and no frames while away.
        public static void Pause(bool pause) { away = pause; SendAll("OnApplicationPause", pause, true); }

        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Frame(); }
        public static void RunSeconds(float s) { RunFrames((int)Math.Ceiling(s / Step - 1e-4)); }

        public static void Frame()
        {
            if (away) return;
            inFrame = true;
            frame++;
            Input.down = Input.pending;
            Input.pending = new HashSet<KeyCode>();
            // Every frame is exactly one Step of game time, times the time scale; Unity measures
            // each frame's real length instead.
            float dt = Step * Time.scale;
            Time.delta = dt;
            Time.now += dt;
            // Real time also grows by one unscaled Step per frame, not by the clock as Unity's
            // real time does.
            Time.real += Step;

            // Start, also for behaviours made by other Starts.
            for (int pass = 0; pass < 8; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    if (b.started || !b.awoken || !b.enabledSelf || b.destroyed || !b.go.live) continue;
                    b.started = true;
                    any = true;
                    Message(b, "Start");
                }
                if (!any) break;
            }
            fixedTime += dt;
            while (fixedTime >= FixedStep - 1e-7)
            {
                fixedTime -= FixedStep;
                Time.delta = FixedStep;
                Each("FixedUpdate");
            }
            Time.delta = dt;
            Each("Update");
            RunCoroutines();
            RunTimers();
            Each("LateUpdate");
            Each("OnGUI");
            // Trigger messages come once per frame, after OnGUI, where Unity sends them from the
            // physics step beside FixedUpdate; there is no OnTriggerStay.
            CheckTriggers();
            Flush();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                Load(level, pendingOp);
                Flush();
            }
            Input.down.Clear();
            inFrame = false;
        }

        public static void Reset()
        {
            building = false;
            inFrame = false;
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.transform.parentT == null) Kill(g);
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            timers.Clear();
            doomed.Clear();
            touching.Clear();
            pendingLevel = null;
            pendingOp = null;
            Time.now = Time.real = 0;
            Time.delta = 0f;
            Time.scale = 1f;
            fixedTime = 0;
            frame = 0;
            Input.down.Clear();
            Input.pending.Clear();
            Application.levelName = "";
            QuitRequested = away = false;
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && b.enabledSelf && !b.destroyed && b.go.live) Message(b, message);
        }

        // ---- scenes ----

        internal static void QueueLoad(string name, AsyncOperation op)
        {
            // An async load ends like a plain one, at the end of this frame or at once, where
            // Unity spreads it over later frames.
            if (inFrame) { pendingLevel = name; pendingOp = op; }
            else Load(name, op);
        }

        static void Load(string name, AsyncOperation op)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Console.Error.WriteLine("Level '" + name + "' couldn't be loaded: no scene registered under that name.");
                return;
            }
            foreach (Object o in doomed.ToArray()) DestroyNow(o);
            doomed.Clear();
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.transform.parentT == null && !g.keepOnLoad) Kill(g);
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            Application.levelName = name;
            int first = objects.Count;
            building = true;
            try { build(); }
            finally { building = false; }
            // Awake, then OnEnable, on every component of every active object the builder made.
            for (int i = first; i < objects.Count; i++) Announce(objects[i]);
            if (op != null) op.done = true;
        }

        // ---- activation ----

        internal static Component AddComponent(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = go;
            go.components.Add(c);
            if (c is MonoBehaviour b)
            {
                behaviours.Add(b);
                if (!building && go.live) Activate(b);
            }
            return c;
        }

        internal static void Activate(MonoBehaviour b)
        {
            if (b.destroyed) return;
            if (!b.awoken) { b.awoken = true; Message(b, "Awake"); }
            if (b.enabledSelf && !b.announced && !b.destroyed && b.go.live) { b.announced = true; Message(b, "OnEnable"); }
        }

        internal static void Deactivate(MonoBehaviour b)
        {
            if (!b.announced) return;
            b.announced = false;
            Message(b, "OnDisable");
        }

        // Calls Awake/OnEnable or OnDisable where activeInHierarchy changed, in this object and below.
        internal static void Refresh(GameObject go)
        {
            if (building || go == null || go.destroyed) return;
            Announce(go);
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.go);
        }

        static void Announce(GameObject g)
        {
            if (g.destroyed) return;
            bool now = g.activeInHierarchy;
            if (now == g.live) return;
            g.live = now;
            foreach (Component c in g.components.ToArray())
            {
                if (!(c is MonoBehaviour b)) continue;
                if (now) Activate(b);
                else { Deactivate(b); StopCoroutines(b, null); }
            }
        }

        // ---- destruction ----

        internal static void Destroy(Object obj, bool immediate)
        {
            if ((object)obj == null || obj.destroyed) return;
            if (immediate || !inFrame) DestroyNow(obj);
            else doomed.Add(obj);
        }

        static void Flush()
        {
            while (doomed.Count > 0)
            {
                Object[] list = doomed.ToArray();
                doomed.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g) Kill(g);
            else if (o is Transform) Console.Error.WriteLine("Can't destroy Transform component of '" + o.name + "'.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    Deactivate(b);
                    if (b.awoken) Message(b, "OnDestroy");
                    StopCoroutines(b, null);
                }
                c.go?.components.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        static void Kill(GameObject g)
        {
            if (g.destroyed || g.dying) return;
            g.dying = true;
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour b) { Deactivate(b); StopCoroutines(b, null); }
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour b && b.awoken) Message(b, "OnDestroy");
            foreach (Transform child in g.transform.children.ToArray()) Kill(child.go);
            Transform t = g.transform;
            if (t.parentT != null) { t.parentT.children.Remove(t); t.parentT = null; }
            foreach (Component c in g.components) c.destroyed = true;
            g.live = false;
            g.destroyed = true;
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original)
        {
            if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                // A shallow memberwise copy: arrays, lists and class fields stay shared with the
                // original, where Unity copies serialized data deeply.
                Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject root;
            try
            {
                root = CopyNode(src, null, map);
                foreach (KeyValuePair<Object, Object> p in map)
                    if (p.Key is Component c && !(c is Transform)) CopyFields(c, p.Value, c.GetType(), map, 0);
                root.name = src.name + "(Clone)";
                root.transform.localPosition = src.transform.position;
                root.transform.localRotation = src.transform.rotation;
            }
            finally { building = wasBuilding; }
            Refresh(root);
            return map[original];
        }

        static GameObject CopyNode(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject n = new GameObject(g.name);
            n.tag = g.tag;
            n.activeSelf = g.activeSelf;
            map[g] = n;
            map[g.transform] = n.transform;
            n.transform.localPosition = g.transform.localPosition;
            n.transform.localRotation = g.transform.localRotation;
            n.transform.localScale = g.transform.localScale;
            if (parent != null) { n.transform.parentT = parent; parent.children.Add(n.transform); }
            foreach (Component c in g.components)
            {
                if (c is Transform) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.go = n;
                n.components.Add(nc);
                if (nc is MonoBehaviour b) behaviours.Add(b);
                map[c] = nc;
            }
            foreach (Transform child in g.transform.children) CopyNode(child.go, n.transform, map);
            return n;
        }

        // Copies what Unity would serialize (all fields of engine types), remapping references into the copy.
        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
        {
            Assembly engine = typeof(Object).Assembly;
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    // Auto-property backing fields are copied too, so a clone keeps property
                    // values that Unity, which serializes no auto-properties by default, would
                    // leave at their initial values.
                    bool serialized = t.Assembly == engine
                        || (f.IsPublic && (f.Attributes & FieldAttributes.NotSerialized) == 0)
                        || f.Name.Contains("k__BackingField")
                        || Attribute.GetCustomAttributes(f).Any(a => a.GetType().Name == "SerializeFieldAttribute");
                    if (!serialized || !Serializable(f.FieldType)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsValueType) return t.Assembly == typeof(Object).Assembly || (t.Attributes & TypeAttributes.Serializable) != 0;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsClass && (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsAbstract;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null field of a serializable class stays null in the copy; Unity's serializer
            // gives such a field a new instance.
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is Array a)
            {
                Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return na;
            }
            if (v is IList list)
            {
                IList nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) nl.Add(CopyValue(e, map, depth));
                return nl;
            }
            if (depth >= 7) return null;
            object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(v.GetType());
            CopyFields(v, copy, v.GetType(), map, depth + 1);
            return copy;
        }

        // ---- messages ----

        static MethodInfo[] Methods(Type type, string name)
        {
            MethodInfo[] found;
            if (methods.TryGetValue((type, name), out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
            found = list.ToArray();
            methods[(type, name)] = found;
            return found;
        }

        static void Report(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            Console.Error.WriteLine(e);
        }

        // Invokes the method of that name with no parameter, or one that accepts value; null when there is none.
        internal static object Call(MonoBehaviour b, string name, object value, bool hasArg)
        {
            MethodInfo pick = null;
            foreach (MethodInfo m in Methods(b.GetType(), name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && hasArg && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) { pick = m; break; }
                if (ps.Length == 0 && pick == null) pick = m;
            }
            if (pick == null) return null;
            try { return pick.Invoke(b, pick.GetParameters().Length == 0 ? null : new object[] { value }); }
            catch (Exception e) { Report(e); return null; }
        }

        static void Message(MonoBehaviour b, string name)
        {
            if (Methods(b.GetType(), name).Length == 0) return;
            // Any message whose method returns IEnumerator runs as a coroutine here, Update and
            // Awake included; Unity allows that only for Start and a few other messages.
            if (Call(b, name, null, false) is IEnumerator e) StartCoroutine(b, e, null);
        }

        // Every behaviour on an active object, disabled ones too.
        internal static void Send(GameObject go, string name, object value, bool hasArg)
        {
            // Nothing is logged when no behaviour has the method, while Unity's SendMessage logs
            // an error by default.
            if (go == null || go.destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed) Call(b, name, value, hasArg);
        }

        internal static void SendAll(string name, object value = null, bool hasArg = false)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.destroyed && b.go.live) Call(b, name, value, hasArg);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (b.go == null || !b.go.activeInHierarchy)
            {
                Console.Error.WriteLine("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = b, methodName = name, lastFrame = frame };
            c.stack.Push(routine);
            routines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour b, string name)
        {
            foreach (Coroutine c in routines)
                if (c.owner == (object)b && (name == null || c.methodName == name)) c.done = true;
        }

        // Runs the coroutine to its next yield (nested enumerators run inside it).
        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                if (c.stack.Count == 0) { c.done = true; return; }
                IEnumerator e = c.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Report(ex); c.done = true; return; }
                if (c.done) return;
                if (!more) { c.stack.Pop(); continue; }
                object y = e.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = y;
                if (y is WaitForSeconds w) c.resumeAt = Time.now + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitForSeconds _: return Time.now + 1e-6 >= c.resumeAt;
                case WWW w: return w.isDone;
                case AsyncOperation op: return op.done;
                case Coroutine other: return other.done;
                default: return true;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.done || c.lastFrame >= frame) continue;
                if (c.owner.destroyed || !c.owner.go.live) { c.done = true; continue; }
                if (!Ready(c)) continue;
                c.lastFrame = frame;
                Advance(c);
            }
            routines.RemoveAll(c => c.done);
        }

        // ---- Invoke ----

        internal static void Invoke(MonoBehaviour b, string name, float time)
        {
            timers.Add(new Timer { owner = b, name = name, at = Time.now + time });
        }

        static void RunTimers()
        {
            foreach (Timer t in timers.ToArray())
            {
                if (!timers.Contains(t)) continue;
                if (t.owner.destroyed) { timers.Remove(t); continue; }
                if (Time.now + 1e-6 < t.at) continue;
                timers.Remove(t);
                Call(t.owner, t.name, null, false);
            }
        }

        // ---- triggers ----

        static readonly Dictionary<Type, bool> listens = new Dictionary<Type, bool>();

        static bool Listens(GameObject g)
        {
            foreach (Component c in g.components)
            {
                if (!(c is MonoBehaviour)) continue;
                Type t = c.GetType();
                if (!listens.TryGetValue(t, out bool yes))
                    listens[t] = yes = Methods(t, "OnTriggerEnter").Length > 0 || Methods(t, "OnTriggerExit").Length > 0;
                if (yes) return true;
            }
            return false;
        }

        static void CheckTriggers()
        {
            List<BoxCollider> boxes = new List<BoxCollider>();
            List<bool> ears = new List<bool>();
            List<Vector3> mid = new List<Vector3>(), half = new List<Vector3>();
            foreach (GameObject g in objects)
            {
                if (g.destroyed || !g.live) continue;
                foreach (Component c in g.components)
                {
                    // Only enabled BoxColliders take part, and any two that overlap raise trigger
                    // messages; Unity needs one of them marked as a trigger and a Rigidbody on one
                    // of the two objects.
                    if (!(c is BoxCollider box) || !box.enabled) continue;
                    Vector3 s = Vector3.Scale(box.size, g.transform.lossyScale);
                    boxes.Add(box);
                    ears.Add(Listens(g));
                    mid.Add(g.transform.ToWorld(box.center));
                    // The half sizes ignore rotation, so each box is axis-aligned, while Unity's
                    // box turns with its object.
                    half.Add(new Vector3(Math.Abs(s.x) / 2f, Math.Abs(s.y) / 2f, Math.Abs(s.z) / 2f));
                }
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                if (!ears[i]) continue;
                for (int j = 0; j < boxes.Count; j++)
                {
                    if (i == j || (ears[j] && j < i) || boxes[i].go == boxes[j].go) continue;
                    Vector3 a = mid[i], b = mid[j], ha = half[i], hb = half[j];
                    if (Math.Abs(a.x - b.x) > ha.x + hb.x || Math.Abs(a.y - b.y) > ha.y + hb.y || Math.Abs(a.z - b.z) > ha.z + hb.z) continue;
                    BoxCollider p = boxes[i], q = boxes[j];
                    now.Add(p.id < q.id ? (p, q) : (q, p));
                }
            }
            foreach ((Collider, Collider) pair in now)
            {
                if (touching.Contains(pair)) continue;
                Send(pair.Item1.go, "OnTriggerEnter", pair.Item2, true);
                Send(pair.Item2.go, "OnTriggerEnter", pair.Item1, true);
            }
            foreach ((Collider, Collider) pair in touching)
            {
                if (now.Contains(pair)) continue;
                Collider p = pair.Item1, q = pair.Item2;
                if (p.destroyed || q.destroyed || !p.enabled || !q.enabled || !p.go.live || !q.go.live) continue;
                Send(p.go, "OnTriggerExit", q, true);
                Send(q.go, "OnTriggerExit", p, true);
            }
            touching = now;
        }
    }
}
