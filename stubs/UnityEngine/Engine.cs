// Stand-in of the Unity 4 engine (UnityEngine): the player loop that Unity runs for the scripts.
// Not Unity's code: the object registry, the script lifecycle (Awake, OnEnable, Start, Update, LateUpdate,
// FixedUpdate, OnDisable, OnDestroy), messages found by name, coroutines, Invoke, end-of-frame destruction
// and level loading, driven one frame at a time by the Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static partial class Engine
    {
        private class Scene
        {
            public string name;
            public int index;
            public Action build;
        }

        private class PendingDestroy
        {
            public Object target;
            public float time;
        }

        private class InvokeCall
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float repeatRate;
        }

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Component> wakeQueue = new List<Component>();
        private static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        private static readonly List<PendingDestroy> destroyQueue = new List<PendingDestroy>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        private static readonly List<Scene> scenes = new List<Scene>();
        private static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
        private static int batchDepth;
        private static Scene pendingLevel;

        internal static bool creatingAssets;
        internal static bool inFixedUpdate;

        // Filled in by the physics, pointer and renderer parts of the stand-in.
        static partial void StepPhysics();
        static partial void SendMouseEvents();
        static partial void Render();

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        // Every live GameObject of the scene (not prefabs), in creation order.
        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.isDestroyed && !go.isAsset)
                {
                    yield return go;
                }
            }
        }

        // Components created in a batch (a scene being built, a clone being made) wake up together at its end.
        internal static void BeginBatch()
        {
            batchDepth++;
        }

        internal static void EndBatch()
        {
            if (--batchDepth > 0)
            {
                return;
            }
            Component[] queued = wakeQueue.ToArray();
            wakeQueue.Clear();
            foreach (Component c in queued)
            {
                Wake(c);
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (batchDepth > 0)
            {
                wakeQueue.Add(c);
            }
            else
            {
                Wake(c);
            }
        }

        // Awake once the object is active, then OnEnable when the behaviour is enabled.
        private static void Wake(Component c)
        {
            if (c.isDestroyed || c.gameObject.isAsset || !c.gameObject.activeInHierarchy)
            {
                return;
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (!c.awoken)
            {
                c.awoken = true;
                if ((object)mb != null)
                {
                    Call(mb, "Awake");
                    startQueue.Add(mb);
                }
            }
            Behaviour b = c as Behaviour;
            if ((object)b != null && b.enabledFlag && !b.isLive && !c.isDestroyed && c.gameObject.activeInHierarchy)
            {
                b.isLive = true;
                if ((object)mb != null)
                {
                    Call(mb, "OnEnable");
                }
            }
        }

        private static void Sleep(Component c)
        {
            Behaviour b = c as Behaviour;
            if ((object)b != null && b.isLive)
            {
                b.isLive = false;
                if (b is MonoBehaviour)
                {
                    Call(b, "OnDisable");
                }
            }
        }

        internal static void UpdateBehaviour(Behaviour b)
        {
            if (batchDepth > 0)
            {
                return;
            }
            if (b.enabledFlag)
            {
                Wake(b);
            }
            else
            {
                Sleep(b);
            }
        }

        // After SetActive or a change of parent: wake or put to sleep the whole hierarchy below.
        internal static void UpdateActivation(GameObject go)
        {
            if (batchDepth > 0 || go.isAsset)
            {
                return;
            }
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray())
            {
                if (active)
                {
                    Wake(c);
                }
                else
                {
                    Sleep(c);
                    if (c is MonoBehaviour)
                    {
                        StopCoroutines((MonoBehaviour)c);
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                UpdateActivation(child.gameObject);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new PendingDestroy { target = obj, time = Time.time + delay });
            // What has not started yet gets no frame: no Start, Update, LateUpdate, FixedUpdate or coroutine step.
            if (delay <= 0f)
            {
                GameObject go = obj as GameObject;
                foreach (MonoBehaviour mb in (object)go != null ? go.GetComponentsInChildren<MonoBehaviour>(true) : new[] { obj as MonoBehaviour })
                {
                    if ((object)mb != null && !mb.started)
                    {
                        mb.destroyedBeforeStart = true;
                    }
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.isDestroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            if ((object)go != null)
            {
                go.transform.Detach();
                DestroyHierarchy(go);
            }
            else if ((object)c != null)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.isDestroyed = true;
            }
        }

        private static void DestroyHierarchy(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                DestroyComponent(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyHierarchy(child.gameObject);
            }
            go.isDestroyed = true;
            objects.Remove(go);
        }

        private static void DestroyComponent(Component c)
        {
            if (c.isDestroyed)
            {
                return;
            }
            Sleep(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null)
            {
                StopCoroutines(mb);
                CancelInvoke(mb);
                if (c.awoken)
                {
                    Call(mb, "OnDestroy");
                }
            }
            c.isDestroyed = true;
        }

        // ---- messages ----

        private static MethodInfo[] FindMethods(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + "::" + name;
            MethodInfo[] found;
            if (methodCache.TryGetValue(key, out found))
            {
                return found;
            }
            found = new MethodInfo[0];
            // The most derived declaration wins, whatever its access, as in Unity.
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                List<MethodInfo> declared = new List<MethodInfo>();
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                    {
                        declared.Add(m);
                    }
                }
                if (declared.Count > 0)
                {
                    found = declared.ToArray();
                    break;
                }
            }
            methodCache[key] = found;
            return found;
        }

        internal static bool HasMethod(Component target, string name)
        {
            return FindMethods(target.GetType(), name).Length > 0;
        }

        // Calls the script's method of that name, with the argument when it takes one; an exception is logged, as Unity does.
        internal static bool SendMessage(Component target, string name, object arg)
        {
            MethodInfo[] methods = FindMethods(target.GetType(), name);
            MethodInfo method = null;
            foreach (MethodInfo m in methods)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg)))
                {
                    method = m;
                    break;
                }
                if (ps.Length == 0 && method == null)
                {
                    method = m;
                }
            }
            if (method == null)
            {
                return false;
            }
            object[] args = method.GetParameters().Length == 1 ? new object[] { arg } : new object[0];
            try
            {
                object result = method.Invoke(target, args);
                IEnumerator routine = result as IEnumerator;
                if (routine != null && target is MonoBehaviour)
                {
                    StartCoroutine((MonoBehaviour)target, routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        internal static void Call(Component target, string name)
        {
            SendMessage(target, name, null);
        }

        // Sends a message to every live script of the scene, e.g. OnApplicationPause.
        internal static void SendToAll(string name, object arg)
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                SendMessage(mb, name, arg);
            }
        }

        private static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> result = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.isDestroyed || go.isAsset || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb != null && mb.isLive && !mb.isDestroyed && !mb.destroyedBeforeStart)
                    {
                        result.Add(mb);
                    }
                }
            }
            return result;
        }

        private static void CallOnLive(List<MonoBehaviour> behaviours, string name)
        {
            foreach (MonoBehaviour mb in behaviours)
            {
                if (mb.isLive && !mb.isDestroyed && HasMethod(mb, name))
                {
                    Call(mb, name);
                }
            }
        }

        private static void RunStarts()
        {
            while (true)
            {
                MonoBehaviour next = null;
                foreach (MonoBehaviour mb in startQueue)
                {
                    if (mb.isDestroyed || mb.isLive)
                    {
                        next = mb;
                        break;
                    }
                }
                if ((object)next == null)
                {
                    return;
                }
                startQueue.Remove(next);
                if (!next.isDestroyed && !next.destroyedBeforeStart)
                {
                    next.started = true;
                    Call(next, "Start");
                }
            }
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == (object)owner)
                {
                    co.finished = true;
                }
            }
        }

        private static void Advance(Coroutine co)
        {
            co.atEndOfFrame = false;
            co.waitingFor = null;
            co.resumeTime = 0f;
            try
            {
                if (!co.routine.MoveNext())
                {
                    co.finished = true;
                    return;
                }
            }
            catch (Exception e)
            {
                co.finished = true;
                Debug.LogException(e);
                return;
            }
            object current = co.routine.Current;
            // Any other yielded value, null included, resumes in the next pass after Update, so
            // WaitForFixedUpdate gets no wait of its own here, unlike in Unity, which resumes it
            // after a FixedUpdate.
            if (current is WaitForSeconds)
            {
                co.resumeTime = Time.time + ((WaitForSeconds)current).seconds;
            }
            else if (current is WaitForEndOfFrame)
            {
                co.atEndOfFrame = true;
            }
            else if (current is Coroutine)
            {
                co.waitingFor = (Coroutine)current;
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.finished || co.atEndOfFrame != endOfFrame || co.owner.isDestroyed || co.owner.destroyedBeforeStart || Time.time < co.resumeTime
                    || (co.waitingFor != null && !co.waitingFor.finished))
                {
                    continue;
                }
                Advance(co);
            }
            coroutines.RemoveAll(co => co.finished || co.owner.isDestroyed);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeatRate)
        {
            invokes.Add(new InvokeCall { owner = owner, method = method, time = Time.time + delay, repeatRate = repeatRate });
        }

        internal static void CancelInvoke(MonoBehaviour owner)
        {
            invokes.RemoveAll(i => i.owner == (object)owner);
        }

        private static void RunInvokes()
        {
            foreach (InvokeCall call in invokes.ToArray())
            {
                if (Time.time < call.time || !invokes.Contains(call))
                {
                    continue;
                }
                if (call.repeatRate > 0f)
                {
                    call.time += call.repeatRate;
                }
                else
                {
                    invokes.Remove(call);
                }
                if (!call.owner.isDestroyed && call.owner.gameObject.activeInHierarchy)
                {
                    Call(call.owner, call.method);
                }
            }
            invokes.RemoveAll(i => i.owner.isDestroyed);
        }

        // ---- the frame ----

        internal static void Step(float deltaTime)
        {
            Time.BeginFrame(deltaTime);
            Input.BeginFrame();
            RunStarts();

            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                inFixedUpdate = true;
                CallOnLive(LiveBehaviours(), "FixedUpdate");
                StepPhysics();
                inFixedUpdate = false;
                RunStarts();
            }

            SendMouseEvents();
            // What the pointer messages enabled starts before its first Update, as in Unity.
            RunStarts();
            CallOnLive(LiveBehaviours(), "Update");
            RunInvokes();
            RunCoroutines(false);
            RunStarts();
            CallOnLive(LiveBehaviours(), "LateUpdate");
            Render();
            // Sent once per frame here; Unity calls OnGUI several times per frame, once for each
            // GUI event such as layout and repaint.
            CallOnLive(LiveBehaviours(), "OnGUI");
            RunCoroutines(true);
            ProcessDestroys();

            if (pendingLevel != null)
            {
                Scene level = pendingLevel;
                pendingLevel = null;
                LoadNow(level);
            }
            Input.EndFrame();
        }

        private static void ProcessDestroys()
        {
            foreach (PendingDestroy d in destroyQueue.ToArray())
            {
                if (d.time <= Time.time)
                {
                    destroyQueue.Remove(d);
                    DestroyNow(d.target);
                }
            }
        }

        // ---- levels ----

        internal static void RegisterScene(string name, int index, Action build)
        {
            scenes.RemoveAll(s => s.name == name);
            scenes.Add(new Scene { name = name, index = index, build = build });
        }

        internal static void RequestLoad(string name, int index)
        {
            Scene level = scenes.Find(s => name != null ? s.name == name : s.index == index);
            if (level == null)
            {
                Debug.LogError("Level '" + (name ?? index.ToString()) + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pendingLevel = level;
        }

        // Destroys every object, survivors of level loads too, and forgets the scenes: a fresh player for the next test.
        internal static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if ((object)go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            wakeQueue.Clear();
            startQueue.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            invokes.Clear();
            scenes.Clear();
            pendingLevel = null;
            batchDepth = 0;
            // A new player starts with time running, whatever the last one's game stopped.
            Time.timeScale = 1f;
        }

        internal static void LoadFirst()
        {
            Scene first = scenes.Find(s => s.index == 0);
            if (first == null)
            {
                throw new InvalidOperationException("No scene is registered with build index 0.");
            }
            LoadNow(first);
        }

        // Destroys what is not DontDestroyOnLoad, builds the new scene, wakes it and tells the survivors.
        private static void LoadNow(Scene level)
        {
            List<MonoBehaviour> survivors = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
            {
                if ((object)go.transform.parent != null)
                {
                    continue;
                }
                if (go.dontDestroyOnLoad)
                {
                    survivors.AddRange(go.GetComponentsInChildren<MonoBehaviour>());
                }
                else
                {
                    DestroyNow(go);
                }
            }
            destroyQueue.RemoveAll(d => d.target.isDestroyed);
            Application.loadedLevel = level.index;
            Application.loadedLevelName = level.name;
            Time.levelLoadTime = Time.time;
            BeginBatch();
            try
            {
                level.build();
            }
            finally
            {
                EndBatch();
            }
            foreach (MonoBehaviour mb in survivors)
            {
                if (!mb.isDestroyed && mb.isLive)
                {
                    SendMessage(mb, "OnLevelWasLoaded", level.index);
                }
            }
        }
    }
}
