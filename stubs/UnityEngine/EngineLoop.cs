// Stand-in for the Unity engine's player loop: the host (the example or a test) calls EngineLoop.Step once a
// frame. It sends the messages Unity sends (Awake, OnEnable, Start, Update, OnDisable, OnDestroy), runs the
// coroutines and destroys what was destroyed during the frame. EngineLoop is the stand-in's own name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<Object> s_pendingDestroys = new List<Object>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static double s_time;
        private static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

        /// <summary>
        /// Runs one frame of deltaTime seconds.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            s_time += deltaTime;
            Time.frameCount++;

            List<MonoBehaviour> behaviours = s_objects.SelectMany(o => o.m_components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.m_live && !behaviour.m_started)
                {
                    behaviour.m_started = true;
                    Send(behaviour, "Start", null);
                }
            }
            // Only Start and Update go out each frame here; Unity also sends FixedUpdate,
            // LateUpdate and the rendering messages, which no behaviour receives in this stub.
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.m_live && behaviour.m_started)
                    Send(behaviour, "Update", null);
            }

            foreach (Coroutine coroutine in s_coroutines.ToList())
            {
                if (!coroutine.m_done && !(coroutine.m_wait is WaitForEndOfFrame) && coroutine.IsReady())
                    coroutine.Advance();
            }
            foreach (Coroutine coroutine in s_coroutines.Where(c => c.m_wait is WaitForEndOfFrame).ToList())
            {
                if (!coroutine.m_done)
                    coroutine.Advance();
            }
            s_coroutines.RemoveAll(c => c.m_done);

            List<Object> destroys = s_pendingDestroys.ToList();
            s_pendingDestroys.Clear();
            foreach (Object obj in destroys)
                DestroyNow(obj);

            Input.s_keysUp.Clear();
        }

        /// <summary>
        /// Destroys every object at once and puts time and the host's settings back to their defaults.
        /// </summary>
        public static void Reset()
        {
            for (int i = 0; i < 10 && s_objects.Count > 0; i++)
            {
                foreach (GameObject obj in s_objects.Where(o => ReferenceEquals(o.transform.parent, null)).ToList())
                    DestroyNow(obj);
            }
            s_objects.Clear();
            s_pendingDestroys.Clear();
            s_coroutines.Clear();
            s_time = 0;
            Time.deltaTime = 0f;
            Time.frameCount = 0;
            // These screen values and the device model set below are fixed defaults of this stub;
            // on Unity they come from the running device.
            Screen.width = 1280;
            Screen.height = 720;
            Screen.dpi = 320f;
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            Input.s_keysUp.Clear();
            SystemInfo.deviceModel = System.Runtime.InteropServices.RuntimeInformation.OSDescription;
            Application.QuitRequested = false;
        }

        /// <summary>
        /// Brings every MonoBehaviour at and below the object in line with its active and enabled state.
        /// </summary>
        internal static void Sync(GameObject _root)
        {
            if (_root.m_destroyed)
                return;
            foreach (MonoBehaviour behaviour in _root.m_components.OfType<MonoBehaviour>().ToList())
            {
                if (behaviour.m_destroyed)
                    continue;
                if (!behaviour.m_awoken && _root.activeInHierarchy)
                {
                    behaviour.m_awoken = true;
                    Send(behaviour, "Awake", null);
                }
                bool live = _root.activeInHierarchy && behaviour.enabled && behaviour.m_awoken && !behaviour.m_destroyed;
                if (live && !behaviour.m_live)
                {
                    behaviour.m_live = true;
                    Send(behaviour, "OnEnable", null);
                }
                else if (!live && behaviour.m_live)
                {
                    behaviour.m_live = false;
                    Send(behaviour, "OnDisable", null);
                }
                if (!_root.activeInHierarchy)
                    StopCoroutines(behaviour);
            }
            foreach (Transform child in _root.transform.m_children.ToList())
                Sync(child.gameObject);
        }

        internal static void StopCoroutines(MonoBehaviour _owner)
        {
            foreach (Coroutine coroutine in s_coroutines.Where(c => c.m_owner == _owner))
                coroutine.m_done = true;
        }

        private static void DestroyNow(Object _obj)
        {
            if (_obj.m_destroyed)
                return;
            GameObject gameObject = _obj as GameObject;
            if (ReferenceEquals(gameObject, null))
            {
                Component component = (Component)_obj;
                DestroyComponent(component);
                component.m_gameObject.m_components.Remove(component);
                return;
            }
            foreach (Transform child in gameObject.transform.m_children.ToList())
                DestroyNow(child.gameObject);
            foreach (Component component in gameObject.m_components.ToList())
                DestroyComponent(component);
            gameObject.m_destroyed = true;
            if (!ReferenceEquals(gameObject.transform.parent, null))
                gameObject.transform.parent.m_children.Remove(gameObject.transform);
            s_objects.Remove(gameObject);
        }

        private static void DestroyComponent(Component _component)
        {
            MonoBehaviour behaviour = _component as MonoBehaviour;
            if (!ReferenceEquals(behaviour, null))
            {
                if (behaviour.m_live)
                {
                    behaviour.m_live = false;
                    Send(behaviour, "OnDisable", null);
                }
                StopCoroutines(behaviour);
                if (behaviour.m_awoken)
                    Send(behaviour, "OnDestroy", null);
            }
            _component.m_destroyed = true;
        }

        /// <summary>
        /// Calls a message method found by reflection, private ones too; as in Unity an exception is logged and the
        /// frame goes on.
        /// </summary>
        internal static void Send(MonoBehaviour _target, string _message, object _value)
        {
            Type type = _target.GetType();
            string key = type.AssemblyQualifiedName + ":" + _message;
            MethodInfo method;
            if (!s_methods.TryGetValue(key, out method))
            {
                for (Type t = type; method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == _message && m.GetParameters().Length <= 1);
                }
                s_methods[key] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(_target, method.GetParameters().Length == 0 ? null : new object[] { _value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// A running coroutine: a stack of iterators (nested IEnumerators run inside their parent) and what it waits for.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal object m_wait;
        internal int m_frame;
        internal double m_resumeAt;
        internal bool m_done;

        internal Coroutine(MonoBehaviour _owner, IEnumerator _routine)
        {
            m_owner = _owner;
            m_stack.Push(_routine);
        }

        internal bool IsReady()
        {
            if (m_wait is Coroutine)
                return ((Coroutine)m_wait).m_done;
            return Time.frameCount > m_frame && EngineLoop.s_time >= m_resumeAt;
        }

        internal void Advance()
        {
            while (!m_done)
            {
                bool moved;
                try
                {
                    moved = m_stack.Peek().MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    m_done = true;
                    return;
                }
                if (!moved)
                {
                    m_stack.Pop();
                    m_done = m_stack.Count == 0;
                    continue;
                }
                object current = m_stack.Peek().Current;
                if (current is IEnumerator)
                {
                    m_stack.Push((IEnumerator)current);
                    continue;
                }
                // Any yielded value other than an IEnumerator, a Coroutine or a WaitForSeconds,
                // null included, resumes on the next frame; Unity instead waits on some such
                // values, for example an AsyncOperation until it is done.
                m_wait = current;
                m_frame = Time.frameCount;
                // A small tolerance keeps float frame times from adding a frame to a wait.
                m_resumeAt = current is WaitForSeconds ? EngineLoop.s_time + ((WaitForSeconds)current).m_seconds - 1e-6 : 0;
                return;
            }
        }
    }
}
