// Stand-in for the engine's player loop: the object registry, lifecycle messages, frame stepping,
// coroutines, delayed calls, destruction and Instantiate. The host drives it through Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal sealed class DelayedCall
        {
            internal readonly float m_Time;
            internal readonly Object m_Owner;
            internal readonly Action m_Action;

            internal DelayedCall(float time, Object owner, Action action)
            {
                m_Time = time;
                m_Owner = owner;
                m_Action = action;
            }
        }

        internal static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
        internal static readonly List<Object> s_PendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<DelayedCall> s_Delayed = new List<DelayedCall>();
        /// <summary>Exceptions thrown by game code inside messages, coroutines and callbacks (also logged).</summary>
        internal static readonly List<Exception> s_Exceptions = new List<Exception>();
        /// <summary>Per-frame work of the other stand-ins (tweens), run after Update.</summary>
        internal static event Action FrameUpdate;
        /// <summary>Rendering work of the other stand-ins, run once a frame after LateUpdate.</summary>
        internal static event Action FrameRender;
        internal static event Action ResetState;

        /// <summary>Unloads everything and starts again from an empty, loaded scene at time 0.</summary>
        internal static void Reset()
        {
            foreach (SceneData scene in SceneManager.s_Scenes.ToList())
                SceneManager.Unload(scene);
            SceneManager.Unload(SceneManager.s_DontDestroy);
            FlushDestroy();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_Delayed.Clear();
            s_PendingDestroy.Clear();
            s_Exceptions.Clear();
            SceneManager.ResetScenes();
            Time.Reset();
            Input.Clear();
            Application.s_QuitRequested = false;
            ResetState?.Invoke();
        }

        /// <summary>Runs one frame of deltaTime seconds.</summary>
        internal static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            SceneManager.ProcessPendingLoads();
            RunStarts();
            // FixedUpdate runs exactly once per frame here, just before Update and whatever the
            // deltaTime; Unity calls it zero or more times per frame on a fixed timestep.
            ForEachBehaviour(b => b.m_Started, "FixedUpdate");
            ForEachBehaviour(b => b.m_Started, "Update");
            RunDelayed();
            RunCoroutines(false);
            Guard(() => FrameUpdate?.Invoke());
            ForEachBehaviour(b => b.m_Started, "LateUpdate");
            // Here OnWillRenderObject reaches every started behaviour whose GameObject has a
            // Renderer; Unity calls it only for objects that a camera is about to render, so
            // hidden or culled objects miss it there.
            ForEachBehaviour(b => b.m_Started && b.GetComponent<Renderer>() != null, "OnWillRenderObject");
            Guard(() => FrameRender?.Invoke());
            ForEachBehaviour(b => b.m_Started, "OnRenderObject");
            // OnGUI runs once per frame here; Unity calls it once for each GUI event, such as
            // layout and repaint, so it usually runs several times a frame.
            ForEachBehaviour(b => b.m_Started, "OnGUI");
            RunCoroutines(true);
            FlushDestroy();
            Input.Clear();
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (Behaviour b in s_Behaviours.ToArray())
                {
                    if (b.m_Started || !b.m_Awoken || b.m_Destroyed || !b.isActiveAndEnabled)
                        continue;
                    b.m_Started = true;
                    any = true;
                    MethodInfo start = Messages.FindMethod(b.GetType(), "Start", 0);
                    if (start == null)
                        continue;
                    if (typeof(IEnumerator).IsAssignableFrom(start.ReturnType) && b is MonoBehaviour mb)
                    {
                        IEnumerator routine = null;
                        Guard(() => routine = (IEnumerator)start.Invoke(b, null));
                        if (routine != null)
                            StartCoroutine(mb, routine, null);
                    }
                    else
                        Call(b, start);
                }
            }
        }

        static void ForEachBehaviour(Func<Behaviour, bool> filter, string message)
        {
            foreach (Behaviour b in s_Behaviours.ToArray())
            {
                if (b.m_Destroyed || !b.isActiveAndEnabled || !filter(b))
                    continue;
                MethodInfo m = Messages.FindMethod(b.GetType(), message, 0);
                if (m != null)
                    Call(b, m);
            }
        }

        internal static void Call(Object target, MethodInfo m)
        {
            Guard(() => m.Invoke(target, null));
        }

        internal static void CallMessage(Behaviour b, string message)
        {
            MethodInfo m = Messages.FindMethod(b.GetType(), message, 0);
            if (m != null)
                Call(b, m);
        }

        /// <summary>Runs game code the way the engine does: an exception is logged and the frame goes on.</summary>
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                s_Exceptions.Add(e);
                Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
        }

        static void RunDelayed()
        {
            foreach (DelayedCall d in s_Delayed.ToArray())
            {
                if (d.m_Time > Time.time)
                    continue;
                s_Delayed.Remove(d);
                if (!ReferenceEquals(d.m_Owner, null) && d.m_Owner.m_Destroyed)
                    continue;
                Guard(d.m_Action);
            }
        }

        #region Lifecycle

        internal static void Attach(Component c, GameObject go)
        {
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (c is Behaviour b)
                s_Behaviours.Add(b);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == typeof(RectTransform))
            {
                if (go.m_Transform is RectTransform existing)
                    return existing;
                return ReplaceWithRect(go);
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (req.m_Type0 != null && go.GetComponent(req.m_Type0) == null)
                    AddComponent(go, req.m_Type0);

            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c, go);
            if (c is Behaviour b && go.activeInHierarchy)
                Wake(b);
            return c;
        }

        static RectTransform ReplaceWithRect(GameObject go)
        {
            Transform old = go.m_Transform;
            RectTransform rt = new RectTransform();
            rt.m_LocalPosition = old.m_LocalPosition;
            rt.m_LocalRotation = old.m_LocalRotation;
            rt.m_LocalScale = old.m_LocalScale;
            rt.m_Parent = old.m_Parent;
            rt.m_Children.AddRange(old.m_Children);
            foreach (Transform child in old.m_Children)
                child.m_Parent = rt;
            if (old.m_Parent != null)
                old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            rt.m_GameObject = go;
            go.m_Components[go.m_Components.IndexOf(old)] = rt;
            go.m_Transform = rt;
            old.m_Destroyed = true;
            return rt;
        }

        static void Wake(Behaviour b)
        {
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                CallMessage(b, "Awake");
            }
            if (b.m_Enabled && !b.m_EnabledCalled && !b.m_Destroyed && b.m_GameObject.activeInHierarchy)
            {
                b.m_EnabledCalled = true;
                CallMessage(b, "OnEnable");
            }
        }

        /// <summary>Awake (first time) and OnEnable for every behaviour now active in go's hierarchy, parents first.</summary>
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is Behaviour b && !b.m_Destroyed && go.activeInHierarchy)
                    Wake(b);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (go.activeInHierarchy)
                    Activate(child.gameObject);
        }

        /// <summary>OnDisable for every enabled behaviour in go's hierarchy; their coroutines stop.</summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                Deactivate(child.gameObject);
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is Behaviour b))
                    continue;
                if (b is MonoBehaviour mb)
                    s_Coroutines.ForEach(co => { if (co.m_Owner == mb) co.m_Done = true; });
                if (b.m_EnabledCalled)
                {
                    b.m_EnabledCalled = false;
                    CallMessage(b, "OnDisable");
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.m_GameObject == null || !b.m_GameObject.activeInHierarchy)
                return;
            if (b.m_Enabled)
                Wake(b);
            else if (b.m_EnabledCalled)
            {
                b.m_EnabledCalled = false;
                CallMessage(b, "OnDisable");
            }
        }

        internal static void FlushDestroy()
        {
            while (s_PendingDestroy.Count > 0)
            {
                Object[] pending = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (Object o in pending)
                    DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.IsAlive(obj))
                return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                    Deactivate(go);
                DestroyTree(go);
                Transform t = go.m_Transform;
                if (t.m_Parent != null)
                    t.m_Parent.m_Children.Remove(t);
                else if (go.m_Scene != null)
                    go.m_Scene.m_Roots.Remove(go);
            }
            else if (obj is Transform tr)
            {
                // Destroying a Transform destroys its whole GameObject here; Unity refuses to
                // destroy a Transform component and logs an error that tells the caller to destroy
                // the GameObject instead.
                DestroyNow(tr.gameObject);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    if (b.m_EnabledCalled)
                    {
                        b.m_EnabledCalled = false;
                        CallMessage(b, "OnDisable");
                    }
                    if (b.m_Awoken)
                        CallMessage(b, "OnDestroy");
                    s_Behaviours.Remove(b);
                }
                c.m_Destroyed = true;
                c.m_GameObject.m_Components.Remove(c);
            }
            else
                obj.m_Destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                DestroyTree(child.gameObject);
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is Behaviour b)
                {
                    if (b.m_Awoken)
                        CallMessage(b, "OnDestroy");
                    s_Behaviours.Remove(b);
                }
                c.m_Destroyed = true;
            }
            go.m_Destroyed = true;
        }

        #endregion Lifecycle

        #region Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine co = new Coroutine { m_Owner = owner, m_Name = name };
            if (routine == null)
                return co;
            if (!owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.m_Done = true;
                return co;
            }
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                if (co.m_Stack.Count == 0)
                {
                    co.m_Done = true;
                    break;
                }
                IEnumerator top = co.m_Stack.Peek();
                bool moved = false;
                bool failed = true;
                Guard(() =>
                {
                    moved = top.MoveNext();
                    failed = false;
                });
                if (failed)
                {
                    co.m_Done = true;
                    break;
                }
                if (co.m_Done)
                    break;
                if (!moved)
                {
                    co.m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                co.m_Wait = y;
                co.m_WaitFrame = Time.frameCount;
                if (y is WaitForSeconds ws)
                    co.m_WaitUntil = Time.time + ws.m_Seconds;
                else if (y is WaitForSecondsRealtime wr)
                    co.m_WaitUntil = Time.realtimeSinceStartup + wr.m_Seconds;
                break;
            }
            if (co.m_Done)
                s_Coroutines.Remove(co);
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.m_Wait;
            if (w is WaitForEndOfFrame)
                return endOfFrame;
            if (endOfFrame)
                return false;
            if (w is WaitForSeconds)
                return Time.time >= co.m_WaitUntil;
            if (w is WaitForSecondsRealtime)
                return Time.realtimeSinceStartup >= co.m_WaitUntil;
            if (w is AsyncOperation ao)
                return ao.isDone;
            if (w is Coroutine other)
                return other.m_Done;
            // Null, and any yielded value not matched above, waits for a later frame and resumes
            // after Update; there is no fixed-update resume point, whereas Unity resumes
            // WaitForFixedUpdate after the physics step.
            return Time.frameCount > co.m_WaitFrame;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done || co.m_Owner.m_Destroyed)
                {
                    s_Coroutines.Remove(co);
                    continue;
                }
                if (Ready(co, endOfFrame))
                    Advance(co);
            }
        }

        #endregion Coroutines

        #region Queries

        internal static IEnumerable<GameObject> AllGameObjects()
        {
            foreach (SceneData scene in SceneManager.s_Scenes.Concat(new[] { SceneManager.s_DontDestroy }).ToArray())
                foreach (GameObject root in scene.m_Roots.ToArray())
                    foreach (GameObject go in Walk(root))
                        yield return go;
        }

        static IEnumerable<GameObject> Walk(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                foreach (GameObject g in Walk(child.gameObject))
                    yield return g;
        }

        /// <summary>Objects of the type on active GameObjects of loaded scenes (GameObjects themselves too).</summary>
        internal static IEnumerable<Object> FindActive(Type type)
        {
            foreach (GameObject go in AllGameObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    yield return go;
                foreach (Component c in go.m_Components.ToArray())
                    if (!c.m_Destroyed && type.IsInstanceOfType(c))
                        yield return c;
            }
        }

        #endregion Queries

        #region Instantiate

        internal static Object Clone(Object original, Transform parent)
        {
            if (!Object.IsAlive(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceGo == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                Serializer.CopySerializedFields(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
            GameObject clone = CloneTree(sourceGo, map);
            clone.name = sourceGo.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                if (pair.Key is Component)
                    Serializer.CopySerializedFields(pair.Key, pair.Value, map);

            Transform ct = clone.m_Transform;
            Transform st = sourceGo.m_Transform;
            if (parent != null)
            {
                ct.m_Parent = parent;
                parent.m_Children.Add(ct);
            }
            else
            {
                ct.m_LocalPosition = st.position;
                ct.m_LocalRotation = st.rotation;
                clone.m_Scene = SceneManager.s_ActiveScene;
                clone.m_Scene.m_Roots.Add(clone);
            }
            if (clone.activeInHierarchy)
                Activate(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, false);
            go.m_ActiveSelf = source.m_ActiveSelf;
            go.m_Tag = source.m_Tag;
            map[source] = go;
            foreach (Component c in source.m_Components)
            {
                if (c.m_Destroyed)
                    continue;
                if (c is Transform t)
                {
                    if (t is RectTransform)
                        ReplaceWithRect(go);
                    map[t] = go.m_Transform;
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(copy, go);
                map[c] = copy;
            }
            foreach (Transform child in source.m_Transform.m_Children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.m_Children.Add(childCopy.m_Transform);
            }
            return go;
        }

        internal sealed class ReferenceComparer : IEqualityComparer<Object>
        {
            internal static readonly ReferenceComparer Instance = new ReferenceComparer();
            public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
        }

        #endregion Instantiate
    }
}
