// The running player behind the stand-in: object life cycle, messages, frames, coroutines, Invoke,
// scene loading, destroys and Instantiate. Host.cs is its public face.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal sealed class SceneData
    {
        internal string name;
        internal int buildIndex;
        internal bool loaded = true;
    }

    internal sealed class Routine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float resumeAt;
        internal int steppedFrame;
        internal bool done;
    }

    internal sealed class InvokeCall
    {
        internal MonoBehaviour owner;
        internal string method;
        internal float due;
        internal float rate;
        internal bool cancelled;
    }

    internal sealed class PendingLoad
    {
        internal int index = -1;
        internal LoadSceneMode mode;
        internal SceneData unload;
        internal AsyncOperation op;
    }

    internal static class World
    {
        internal static readonly List<string> log = new List<string>();
        internal static bool echo;
        internal static readonly List<KeyValuePair<string, Action>> buildList = new List<KeyValuePair<string, Action>>();
        internal static int building;
        internal static bool creatingPrefab;
        internal static bool quitRequested;
        internal static SceneData active;
        internal static readonly List<SceneData> loaded = new List<SceneData>();
        internal static readonly SceneData ddol = new SceneData { name = "DontDestroyOnLoad", buildIndex = -1 };

        static long counter;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<KeyValuePair<float, Object>> timedDestroy = new List<KeyValuePair<float, Object>>();
        static readonly List<PendingLoad> pendingLoads = new List<PendingLoad>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<Collider[]> triggers = new List<Collider[]>();
        internal static readonly List<Collider[]> collisions = new List<Collider[]>();
        static float fixedClock;

        internal static long NextOrder()
        {
            return ++counter;
        }

        internal static IEnumerable<GameObject> Objects()
        {
            return objects.ToArray();
        }

        internal static IEnumerable<Behaviour> Behaviours()
        {
            return behaviours.ToArray();
        }

        internal static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.tr.parent == null)
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            timedDestroy.Clear();
            pendingLoads.Clear();
            triggers.Clear();
            collisions.Clear();
            buildList.Clear();
            loaded.Clear();
            log.Clear();
            building = 0;
            quitRequested = false;
            fixedClock = 0f;
            active = new SceneData { name = "", buildIndex = -1 };
            loaded.Add(active);
            Time.Reset();
            Input.Reset();
        }

        internal static void Log(string line)
        {
            log.Add(line);
            if (echo)
            {
                Console.WriteLine(line);
            }
        }

        // ---- life cycle ----

        internal static void Created(GameObject go)
        {
            objects.Add(go);
            go.scene = creatingPrefab ? null : active;
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is Behaviour b)
            {
                behaviours.Add(b);
                Sync(b);
            }
        }

        /// <summary>Brings a behaviour's Awake/OnEnable/OnDisable in line with its object and flag.</summary>
        internal static void Sync(Behaviour b)
        {
            if (b.destroyed)
            {
                return;
            }
            bool live = b.go.Live;
            if (!b.awoken)
            {
                if (!live || building > 0)
                {
                    return;
                }
                b.awoken = true;
                Call(b, "Awake");
                live = b.go.Live;
            }
            bool wanted = live && b.enabledFlag && !b.destroyed;
            if (wanted && !b.onState)
            {
                b.onState = true;
                Call(b, "OnEnable");
            }
            else if (!wanted && b.onState)
            {
                b.onState = false;
                Call(b, "OnDisable");
            }
            if (!live && b is MonoBehaviour mb)
            {
                StopCoroutines(mb);
                CancelInvoke(mb, null);
            }
        }

        internal static void SyncTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b)
                {
                    Sync(b);
                }
            }
            foreach (Transform child in go.tr.children.ToArray())
            {
                SyncTree(child.gameObject);
            }
        }

        internal static void SyncAll()
        {
            foreach (Behaviour b in behaviours.ToArray())
            {
                Sync(b);
            }
        }

        internal static void ChangeHierarchy(GameObject go, Action change)
        {
            change();
            SyncTree(go);
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.enabledFlag == value)
            {
                return;
            }
            b.enabledFlag = value;
            Sync(b);
        }

        internal static void EndBuild()
        {
            building--;
            if (building == 0)
            {
                SyncAll();
            }
        }

        // ---- messages ----

        static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                if (found != null)
                {
                    break;
                }
            }
            methods[(type, name)] = found;
            return found;
        }

        internal static object Call(Behaviour b, string name, object arg = null)
        {
            MethodInfo m = FindMethod(b.GetType(), name);
            if (m == null)
            {
                return null;
            }
            try
            {
                object result = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (name == "Start" && result is IEnumerator routine && b is MonoBehaviour mb)
                {
                    StartCoroutine(mb, routine);
                }
                return result;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static object CallByName(MonoBehaviour b, string name)
        {
            if (FindMethod(b.GetType(), name) == null)
            {
                Debug.LogError(b.GetType().Name + " has no method named " + name + " to call");
                return null;
            }
            return Call(b, name);
        }

        internal static void Send(GameObject go, string name, object arg)
        {
            if (!go.Live)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b && b.awoken && !b.destroyed)
                {
                    Call(b, name, arg);
                }
            }
        }

        static void Dispatch(string name)
        {
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (!b.destroyed && b.started && b.enabledFlag && b.go.Live)
                {
                    Call(b, name);
                }
            }
        }

        internal static void DispatchAll(string name)
        {
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (!b.destroyed && b.awoken && b.go.Live)
                {
                    Call(b, name);
                }
            }
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 16; pass++)
            {
                Behaviour[] due = behaviours.Where(b => b.awoken && !b.started && !b.destroyed && b.enabledFlag && b.go.Live).ToArray();
                if (due.Length == 0)
                {
                    return;
                }
                foreach (Behaviour b in due)
                {
                    if (!b.started && !b.destroyed && b.enabledFlag && b.go.Live)
                    {
                        b.started = true;
                        Call(b, "Start");
                    }
                }
            }
        }

        // ---- frames ----

        internal static void Frame(float dt)
        {
            Time.BeginFrame(dt);
            Input.BeginFrame();
            RunStarts();
            fixedClock += Time.deltaTime;
            // Unlike Unity, nothing limits how many fixed steps one frame can run. Unity caps the
            // catch-up with Time.maximumDeltaTime, but here a long dt runs every FixedUpdate it
            // covers. The 1e-6 tolerance stops float drift from dropping a step, so a 0.02 dt
            // against a 0.02 fixed step always gives one step.
            while (fixedClock >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedClock -= Time.fixedDeltaTime;
                float frameDelta = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Dispatch("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                Contacts("OnTriggerStay", "OnCollisionStay");
                Time.deltaTime = frameDelta;
                RunStarts();
            }
            Dispatch("Update");
            RunInvokes();
            RunRoutines();
            Dispatch("LateUpdate");
            Steamworks.SteamAPI.RunCallbacks();
            EndOfFrame();
            Input.EndFrame();
        }

        static void EndOfFrame()
        {
            foreach (KeyValuePair<float, Object> due in timedDestroy.ToArray())
            {
                if (due.Key <= Time.time)
                {
                    timedDestroy.Remove(due);
                    pendingDestroy.Add(due.Value);
                }
            }
            while (pendingDestroy.Count > 0)
            {
                Object obj = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
            foreach (PendingLoad load in pendingLoads.ToArray())
            {
                if (load.unload != null)
                {
                    pendingLoads.Remove(load);
                    Unload(load.unload);
                    load.op.Finish();
                }
                else if (load.op == null || load.op.allowSceneActivation)
                {
                    pendingLoads.Remove(load);
                    Load(load.index, load.mode);
                    if (load.op != null)
                    {
                        load.op.Finish();
                    }
                }
                else
                {
                    load.op.progress = 0.9f;
                }
            }
        }

        // ---- contacts ----

        internal static void Contacts(string trigger, string collision)
        {
            Pairs(triggers, trigger, false);
            Pairs(collisions, collision, true);
        }

        static void Pairs(List<Collider[]> pairs, string message, bool collision)
        {
            foreach (Collider[] pair in pairs.ToArray())
            {
                if (pair[0].destroyed || pair[1].destroyed)
                {
                    pairs.Remove(pair);
                    continue;
                }
                Touch(pair[0], pair[1], message, collision);
            }
        }

        /// <summary>Nothing is sent, to either side, while a collider is off or its object inactive.</summary>
        internal static void Touch(Collider a, Collider b, string message, bool collision)
        {
            if (!a.enabled || !b.enabled || !a.gameObject.Live || !b.gameObject.Live)
            {
                return;
            }
            Send(a.gameObject, message, collision ? (object)new Collision(b) : b);
            Send(b.gameObject, message, collision ? (object)new Collision(a) : a);
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (!owner.go.Live)
            {
                Debug.LogError("No coroutine on " + owner.name + ": the object is not active");
                return null;
            }
            Routine r = new Routine { owner = owner };
            r.stack.Push(routine);
            routines.Add(r);
            Step(r);
            return new Coroutine(r);
        }

        static void Step(Routine r)
        {
            r.steppedFrame = Time.frameCount;
            while (!r.done)
            {
                IEnumerator top = r.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    r.done = true;
                    return;
                }
                if (r.done)
                {
                    return;
                }
                if (!moved)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0)
                    {
                        r.done = true;
                    }
                    continue;
                }
                object wait = top.Current;
                if (wait is IEnumerator nested)
                {
                    r.stack.Push(nested);
                    continue;
                }
                r.wait = wait;
                if (wait is WaitForSeconds seconds)
                {
                    r.resumeAt = Time.time + seconds.seconds;
                }
                else if (wait is WaitForSecondsRealtime real)
                {
                    r.resumeAt = Time.unscaledTime + real.seconds;
                }
                return;
            }
        }

        static bool Ready(Routine r)
        {
            if (r.steppedFrame >= Time.frameCount)
            {
                return false;
            }
            switch (r.wait)
            {
                case WaitForSeconds _:
                    return Time.time >= r.resumeAt;
                case WaitForSecondsRealtime _:
                    return Time.unscaledTime >= r.resumeAt;
                case AsyncOperation op:
                    return op.isDone;
                case Coroutine c:
                    return c.routine.done;
                // Anything not matched above resumes on the next frame, after Update. That
                // includes WaitForEndOfFrame and WaitForFixedUpdate, which Unity resumes at the
                // end of the frame and after FixedUpdate instead.
                default:
                    return true;
            }
        }

        static void RunRoutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (!r.done && (r.owner.destroyed || !r.owner.go.Live))
                {
                    r.done = true;
                }
                if (!r.done && Ready(r))
                {
                    Step(r);
                }
            }
            routines.RemoveAll(r => r.done);
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine routine)
        {
            if (routine == null)
            {
                Debug.LogError("Nothing to stop on " + owner.name + ": the coroutine handle is null");
                return;
            }
            routine.routine.done = true;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Routine r in routines)
            {
                if (r.owner == (object)owner)
                {
                    r.done = true;
                }
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float rate)
        {
            if (!owner.go.Live)
            {
                return;
            }
            invokes.Add(new InvokeCall { owner = owner, method = method, due = Time.time + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (InvokeCall call in invokes)
            {
                if (call.owner == (object)owner && (method == null || call.method == method))
                {
                    call.cancelled = true;
                }
            }
        }

        static void RunInvokes()
        {
            foreach (InvokeCall call in invokes.ToArray())
            {
                if (call.cancelled || call.due > Time.time)
                {
                    continue;
                }
                if (call.owner.destroyed || !call.owner.go.Live)
                {
                    call.cancelled = true;
                    continue;
                }
                if (call.rate > 0f)
                {
                    call.due += call.rate;
                }
                else
                {
                    call.cancelled = true;
                }
                CallByName(call.owner, call.method);
            }
            invokes.RemoveAll(c => c.cancelled);
        }

        // ---- destroy ----

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null)
            {
                return;
            }
            if (t > 0f)
            {
                timedDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
            }
            else if (!pendingDestroy.Contains(obj))
            {
                pendingDestroy.Add(obj);
            }
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.tr.children)
            {
                Collect(child.gameObject, into);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                List<GameObject> tree = new List<GameObject>();
                Collect(go, tree);
                List<Behaviour> dying = tree.SelectMany(o => o.components.OfType<Behaviour>()).ToList();
                foreach (Behaviour b in dying.Where(b => b.onState))
                {
                    b.onState = false;
                    Call(b, "OnDisable");
                }
                foreach (Behaviour b in dying.Where(b => b.awoken))
                {
                    Call(b, "OnDestroy");
                }
                foreach (GameObject o in tree)
                {
                    o.destroyed = true;
                    foreach (Component c in o.components)
                    {
                        Forget(c);
                    }
                    objects.Remove(o);
                }
                if (go.tr.parentTransform != null)
                {
                    go.tr.parentTransform.children.Remove(go.tr);
                }
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    if (b.onState)
                    {
                        b.onState = false;
                        Call(b, "OnDisable");
                    }
                    if (b.awoken)
                    {
                        Call(b, "OnDestroy");
                    }
                }
                Forget(c);
                c.go.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is Behaviour b)
            {
                behaviours.Remove(b);
                if (b is MonoBehaviour mb)
                {
                    StopCoroutines(mb);
                    CancelInvoke(mb, null);
                }
            }
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go.tr.parent != null)
            {
                Debug.LogWarning(go.name + " is not kept across loads: only an object without a parent can be");
                return;
            }
            go.scene = ddol;
        }

        // ---- scenes ----

        internal static int IndexOf(string name)
        {
            return buildList.FindIndex(s => string.Equals(s.Key, name, StringComparison.OrdinalIgnoreCase));
        }

        internal static AsyncOperation RequestLoad(int index, string name, LoadSceneMode mode, bool async)
        {
            if (index < 0 || index >= buildList.Count)
            {
                Debug.LogError("No scene " + name + " in the build list: nothing loads");
                return null;
            }
            PendingLoad load = new PendingLoad { index = index, mode = mode, op = async ? new AsyncOperation() : null };
            pendingLoads.Add(load);
            return load.op;
        }

        /// <summary>
        /// Unlike Unity, this stub lets the last loaded scene be unloaded too. Unload then makes an
        /// empty unnamed scene active with build index -1, where Unity refuses to unload it.
        /// </summary>
        internal static AsyncOperation RequestUnload(string name)
        {
            SceneData scene = loaded.FirstOrDefault(s => s.name == name);
            if (scene == null)
            {
                Debug.LogError("No loaded scene " + name + " to unload");
                return null;
            }
            PendingLoad load = new PendingLoad { unload = scene, op = new AsyncOperation() };
            pendingLoads.Add(load);
            return load.op;
        }

        internal static void Load(int index, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (SceneData old in loaded.ToArray())
                {
                    Unload(old);
                }
                loaded.Clear();
            }
            SceneData scene = new SceneData { name = buildList[index].Key, buildIndex = index };
            loaded.Add(scene);
            SceneData previous = active;
            active = scene;
            building++;
            try
            {
                buildList[index].Value();
            }
            finally
            {
                if (mode == LoadSceneMode.Additive)
                {
                    active = previous;
                }
                EndBuild();
            }
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (!b.destroyed && b.awoken && b.go.Live)
                {
                    Call(b, "OnLevelWasLoaded", index);
                }
            }
        }

        static void Unload(SceneData scene)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.tr.parent == null && go.scene == scene)
                {
                    DestroyNow(go);
                }
            }
            scene.loaded = false;
            loaded.Remove(scene);
            if (active == scene)
            {
                active = loaded.FirstOrDefault() ?? new SceneData { name = "", buildIndex = -1 };
                if (!loaded.Contains(active))
                {
                    loaded.Add(active);
                }
            }
        }

        // ---- Instantiate ----

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component[]> pairs = new List<Component[]>();
            building++;
            GameObject clone;
            try
            {
                clone = CloneTree(source, null, map, pairs);
                foreach (Component[] pair in pairs)
                {
                    CopyFields(pair[0], pair[1], map);
                }
                clone.name = source.name + "(Clone)";
                if (position.HasValue)
                {
                    clone.tr.localPos = position.Value;
                    clone.tr.localRot = rotation.Value;
                }
            }
            finally
            {
                building--;
            }
            if (building == 0)
            {
                SyncTree(clone);
            }
            return original is GameObject ? clone : (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, List<Component[]> pairs)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.selfActive = source.selfActive;
            if (source.tr is RectTransform)
            {
                copy.AddComponent<RectTransform>();
            }
            map[source] = copy;
            map[source.tr] = copy.tr;
            pairs.Add(new Component[] { source.tr, copy.tr });
            copy.tr.localPos = source.tr.localPos;
            copy.tr.localRot = source.tr.localRot;
            copy.tr.localScl = source.tr.localScl;
            if (parent != null)
            {
                copy.tr.parentTransform = parent;
                parent.children.Add(copy.tr);
            }
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.go = copy;
                copy.components.Add(made);
                if (made is Behaviour b)
                {
                    b.enabledFlag = ((Behaviour)c).enabledFlag;
                    behaviours.Add(b);
                }
                map[c] = made;
                pairs.Add(new Component[] { c, made });
            }
            foreach (Transform child in source.tr.children)
            {
                CloneTree(child.gameObject, copy.tr, map, pairs);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(World).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (engine ? !f.IsInitOnly : Serialization.IsSerialized(f))
                    {
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
                    }
                }
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value is Delegate)
            {
                return value;
            }
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out object mapped) ? mapped : obj;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum)
            {
                return value;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && t.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            if (value is IDictionary dictionary)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry entry in dictionary)
                {
                    copy[entry.Key] = CopyValue(entry.Value, map);
                }
                return copy;
            }
            if (!t.IsValueType && !t.IsDefined(typeof(SerializableAttribute), false))
            {
                return value;
            }
            // Inside a [Serializable] class or struct, every field is copied here, including
            // private fields without SerializeField and dictionaries. Unity's serializer skips
            // both, so a clone here can keep state that a Unity clone loses.
            object made = t.IsValueType ? RuntimeHelpers.GetObjectValue(value) : Activator.CreateInstance(t, true);
            for (Type level = t; level != null && level != typeof(object) && level != typeof(ValueType); level = level.BaseType)
            {
                foreach (FieldInfo f in level.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    f.SetValue(made, CopyValue(f.GetValue(value), map));
                }
            }
            return made;
        }
    }
}
