// Plain stand-in for the Unity engine, written for this project: not Unity's code. The frame loop,
// the lifecycle messages (found by name through reflection, private ones included), destruction at the
// end of the frame, copies of prefabs and scene loads from the host's tables (EngineHost.Driver).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using EngineHost;

namespace UnityEngine
{
    internal static class Engine
    {
        static readonly List<GameObject> live = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly List<Component> pendingAwake = new List<Component>();
        static readonly List<Component> tableComponents = new List<Component>();
        static readonly List<Action> nextFrame = new List<Action>();
        static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        internal static readonly List<WWW> inFlight = new List<WWW>();
        internal static int buildingAsset, buildingTable, batch;
        internal static string pendingScene;
        internal static readonly List<AsyncOperation> sceneOps = new List<AsyncOperation>();
        internal static bool inGui;

        internal static void Register(GameObject go) { live.Add(go); }
        internal static GameObject[] Live() { return live.ToArray(); }

        internal static void Reset()
        {
            // The old program ends: its scripts get OnDisable, as Unity gives them at quit (dropping their static event handlers).
            foreach (GameObject go in live.ToArray()) if (go.activeInHierarchy) Deactivated(go);
            // Objects are only marked destroyed here, so no script gets OnApplicationQuit or
            // OnDestroy, though Unity sends both to scripts at quit.
            foreach (GameObject go in live.ToArray()) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            live.Clear(); destroyQueue.Clear(); pendingAwake.Clear(); tableComponents.Clear(); nextFrame.Clear(); inFlight.Clear(); sceneOps.Clear();
            buildingAsset = buildingTable = batch = 0; pendingScene = null;
        }

        internal static void Later(Action a) { nextFrame.Add(a); }

        internal static void Report(Exception e, object where, string method)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Debug.LogError(e.GetType().Name + ": " + e.Message + " (in " + (where == null ? "" : where.GetType().Name + ".") + method + ")\n" + FirstFrame(e));
        }

        static string FirstFrame(Exception e)
        {
            string s = e.StackTrace ?? "";
            int n = s.IndexOf('\n');
            return (n < 0 ? s : s.Substring(0, n)).Trim();
        }

        // ---- types ----
        internal static Type FindType(string name)
        {
            Type t;
            if (types.TryGetValue(name, out t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                t = a.GetType(name, false);
                if (t != null && typeof(Component).IsAssignableFrom(t)) break;
                t = null;
            }
            types[name] = t;
            return t;
        }

        /// <summary>Engine, NGUI and tk2d components are made when a lenient object is asked for them; game scripts never.</summary>
        internal static bool AutoAdds(Type t)
        {
            return t.Assembly == typeof(Object).Assembly || t.IsDefined(typeof(StandInAttribute), true);
        }

        internal static Type Concrete(Type t)
        {
            if (!t.IsAbstract) return t;
            foreach (Type s in t.Assembly.GetTypes())
                if (!s.IsAbstract && t.IsAssignableFrom(s)) return s;
            return t;
        }

        // ---- objects ----
        /// <summary>A blank lenient object (made as a table's object is), under parent when given; asset = part of a prefab, not live.</summary>
        internal static Transform Placeholder(string name, Transform parent, bool asset)
        {
            if (asset) buildingAsset++;
            buildingTable++;
            GameObject go = new GameObject(name);
            buildingTable--;
            if (asset) buildingAsset--;
            if (parent != null) { go.transform.parentT = parent; parent.children.Add(go.transform); go.layer = parent.gameObject.layer; }
            return go.transform;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == typeof(Transform)) return go.transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = go;
            go.components.Add(c);
            if (buildingTable > 0) tableComponents.Add(c);
            if (go.isAsset) return c;
            if (batch > 0) pendingAwake.Add(c); else Wake(c);
            return c;
        }

        static void Wake(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || b.awoken || c.destroyed || !c.go.activeInHierarchy) return;
            b.awoken = true;
            Call(b, "Awake", null);
            if (b.enabled && !b.destroyed && b.go.activeInHierarchy) Call(b, "OnEnable", null);
        }

        internal static void EndBatch()
        {
            if (--batch > 0) return;
            Component[] wake = pendingAwake.ToArray();
            pendingAwake.Clear();
            foreach (Component c in wake) Wake(c);
        }

        /// <summary>Runs a scene or prefab table; null object fields of its scripts get blank placeholder children.</summary>
        internal static void BuildTable(Action build, bool asset)
        {
            if (asset) buildingAsset++;
            buildingTable++;
            batch++;
            try { build(); }
            finally
            {
                buildingTable--;
                if (asset) buildingAsset--;
                Component[] made = tableComponents.ToArray();
                tableComponents.Clear();
                foreach (Component c in made) FillFields(c);
                EndBatch();
            }
        }

        /// <summary>
        /// A null public or [SerializeField] field of a table-made game script is filled from the
        /// child named after the field; Unity leaves such a field null.
        /// </summary>
        static void FillFields(Component c)
        {
            if (!(c is MonoBehaviour) || AutoAdds(c.GetType())) return;
            foreach (FieldInfo f in Serialized(c.GetType(), false))
            {
                if (f.GetValue(c) as Object != null) continue;
                if (f.FieldType == typeof(GameObject))
                    f.SetValue(c, c.transform.Find(f.Name).gameObject);
                else if (typeof(Component).IsAssignableFrom(f.FieldType) && AutoAdds(f.FieldType))
                    f.SetValue(c, c.transform.Find(f.Name).gameObject.GetComponent(f.FieldType));
            }
        }

        static IEnumerable<FieldInfo> Serialized(Type t, bool all)
        {
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsNotSerialized || f.IsInitOnly) continue;
                    if (all || f.IsPublic || f.IsDefined(typeof(SerializeField), true)) yield return f;
                }
        }

        internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject;
            if (src == null && original is Component) src = ((Component)original).gameObject;
            if (src == null) return (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            batch++;
            GameObject copy;
            try
            {
                copy = CloneTree(src, null, map);
                copy.name = src.name + "(Clone)";
                if (pos.HasValue) copy.transform.position = pos.Value;
                if (rot.HasValue) copy.transform.rotation = rot.Value;
                foreach (KeyValuePair<Object, Object> p in map)
                {
                    Component from = p.Key as Component;
                    if (from == null || from is Transform) continue;
                    bool all = AutoAdds(from.GetType());
                    foreach (FieldInfo f in Serialized(from.GetType(), all)) f.SetValue(p.Value, Remap(f.GetValue(from), map));
                    if (from is Behaviour) ((Behaviour)p.Value).enabled = ((Behaviour)from).enabled;
                }
            }
            finally { EndBatch(); }
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name);
            go.lenient = src.lenient;
            go.tag = src.tag;
            go.layer = src.layer;
            go.selfActive = src.selfActive;
            map[src] = go;
            map[src.transform] = go.transform;
            if (parent != null) { go.transform.parentT = parent; parent.children.Add(go.transform); }
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components.ToArray())
            {
                if (c is Transform || c.destroyed) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.go = go;
                go.components.Add(nc);
                pendingAwake.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.transform.children.ToArray()) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            Object o = v as Object;
            if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : v; }
            Array a = v as Array;
            if (a != null && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            IList l = v as IList;
            if (l != null && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in l) n.Add(Remap(e, map));
                return n;
            }
            // Other values, such as arrays of numbers or instances of [Serializable] classes, are
            // shared by reference between the original and the copy in this stub; Unity's
            // Instantiate gives the copy its own copies of them.
            return v;
        }

        internal static void Activated(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b == null) continue;
                if (!b.awoken) Wake(b);
                else if (b.enabled) Call(b, "OnEnable", null);
            }
        }

        internal static void Deactivated(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b == null || !b.awoken) continue;
                if (b.enabled) Call(b, "OnDisable", null);
                MonoBehaviour m = b as MonoBehaviour;
                if (m != null) m.StopAllCoroutines();
            }
        }

        internal static void QueueDestroy(Object o, float at) { destroyQueue.Add(new KeyValuePair<Object, float>(o, at)); }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            if (go != null)
            {
                List<GameObject> tree = new List<GameObject>();
                go.Collect(tree);
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray()) Retire(c, g.activeInHierarchy);
                if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
                foreach (GameObject g in tree) { g.destroyed = true; live.RemoveAll(x => ReferenceEquals(x, g)); }
                return;
            }
            Component comp = o as Component;
            if (comp != null && !(comp is Transform))
            {
                Retire(comp, comp.go.activeInHierarchy);
                comp.go.components.RemoveAll(x => ReferenceEquals(x, comp));
                return;
            }
            o.destroyed = true;
        }

        static void Retire(Component c, bool active)
        {
            Behaviour b = c as Behaviour;
            if (b != null && b.awoken)
            {
                if (active && b.enabled) Call(b, "OnDisable", null);
                Call(b, "OnDestroy", null);
                MonoBehaviour m = b as MonoBehaviour;
                if (m != null) m.StopAllCoroutines();
            }
            c.destroyed = true;
        }

        // ---- messages ----
        static MethodInfo[] Methods(Type t, string name)
        {
            string key = t.FullName + ":" + name;
            MethodInfo[] found;
            if (methods.TryGetValue(key, out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type k = t; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
                foreach (MethodInfo m in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
            methods[key] = found = list.ToArray();
            return found;
        }

        internal static bool Has(Component c, string name) { return Methods(c.GetType(), name).Length > 0; }

        /// <summary>Calls a script's method by name; a returned IEnumerator is started as a coroutine unless asked for.</summary>
        internal static object Call(Component c, string name, object arg, bool returnRoutine = false)
        {
            MethodInfo[] ms = Methods(c.GetType(), name);
            if (ms.Length == 0) return null;
            MethodInfo pick = null;
            object[] args = null;
            foreach (MethodInfo m in ms)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && arg != null && ps[0].ParameterType.IsInstanceOfType(arg)) { pick = m; args = new[] { arg }; break; }
            }
            if (pick == null)
                foreach (MethodInfo m in ms)
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0) { pick = m; args = new object[0]; break; }
                    pick = m;
                    args = new[] { Convert(arg, ps[0].ParameterType) };
                }
            object result;
            try { result = pick.Invoke(c, args); }
            catch (Exception e) { Report(e, c, name); return null; }
            IEnumerator routine = result as IEnumerator;
            if (routine != null && !returnRoutine && c is MonoBehaviour) StartRoutine((MonoBehaviour)c, routine, name);
            return result;
        }

        static object Convert(object arg, Type t)
        {
            if (arg == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(arg)) return arg;
            // "x,y" as a Vector2 (OnDrag's delta).
            if (t == typeof(Vector2) && arg is string)
            {
                string[] xy = ((string)arg).Split(',');
                try { return new Vector2(float.Parse(xy[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(xy[1], System.Globalization.CultureInfo.InvariantCulture)); }
                catch (Exception) { return Vector2.zero; }
            }
            try { return System.Convert.ChangeType(arg, t, System.Globalization.CultureInfo.InvariantCulture); }
            catch (Exception) { return t.IsValueType ? Activator.CreateInstance(t) : null; }
        }

        /// <summary>Delivers a message to the scripts of an object (or to one named component); true if one received it.</summary>
        internal static bool Send(GameObject go, string name, object arg, string component)
        {
            bool any = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                if (component != null && c.GetType().Name != component) continue;
                if (!Has(c, name)) continue;
                any = true;
                Call(c, name, arg);
            }
            return any;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e, string method)
        {
            Coroutine co = new Coroutine { owner = owner, method = method };
            co.stack.Push(e);
            owner.routines.Add(co);
            co.Advance();
            return co;
        }

        // ---- the frame ----
        static IEnumerable<MonoBehaviour> Scripts()
        {
            foreach (GameObject go in live.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour m = c as MonoBehaviour;
                    if (m != null && !m.destroyed && m.awoken) yield return m;
                }
            }
        }

        internal static void Frame()
        {
            WWW.AwaitInFlight();
            Time.Advance();
            Action[] later = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (Action a in later)
            {
                try { a(); } catch (Exception e) { Report(e, null, "callback"); }
            }
            StartPending();
            // The frame runs only Update, coroutines, LateUpdate and OnGUI: no FixedUpdate or
            // physics step runs here, unlike Unity.
            foreach (MonoBehaviour m in Scripts())
                if (m.enabled && m.started) Call(m, "Update", null);
            foreach (MonoBehaviour m in Scripts())
                foreach (Coroutine co in m.routines.ToArray()) if (co.Ready(false)) co.Advance();
            foreach (MonoBehaviour m in Scripts())
                if (m.enabled && m.started) Call(m, "LateUpdate", null);
            inGui = true;
            try
            {
                // OnGUI is called once per frame here, while Unity calls it at least twice per
                // frame, once for the layout event and once for the repaint event.
                foreach (MonoBehaviour m in Scripts())
                    if (m.enabled && m.started) Call(m, "OnGUI", null);
            }
            finally { inGui = false; Driver.GuiPassDone(); }
            foreach (MonoBehaviour m in Scripts())
                foreach (Coroutine co in m.routines.ToArray()) if (co.Ready(true)) co.Advance();
            DestroyDue();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
        }

        /// <summary>Start for the scripts that have not had it, as Unity runs it before the frame's Update and input.</summary>
        internal static void StartPending()
        {
            foreach (MonoBehaviour m in Scripts())
                if (m.enabled && !m.started && !m.destroyed && m.go.activeInHierarchy) { m.started = true; Call(m, "Start", null); }
        }

        static void DestroyDue()
        {
            foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
                if (d.Value <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.Key); }
        }

        internal static void LoadScene(string scene)
        {
            Action build;
            if (!Driver.Scenes.TryGetValue(scene, out build))
            {
                Debug.LogError("Level '" + scene + "' couldn't be loaded: it is not in the host's scene table");
                return;
            }
            foreach (GameObject go in live.ToArray())
                if (go.transform.parentT == null && !go.keepOnLoad && !go.destroyed) DestroyNow(go);
            Application.loadedLevelName = scene;
            Application.loadedLevel = new List<string>(Driver.Scenes.Keys).IndexOf(scene);
            Debug.Log("Scene loaded: " + scene);
            BuildTable(build, false);
            DestroyDue();   // what destroyed itself in Awake goes before any Start
            foreach (AsyncOperation op in sceneOps) op.isDone = true;
            sceneOps.Clear();
        }
    }
}
