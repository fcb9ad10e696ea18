// Stand-in for the Unity engine: the host-side entry that runs frames, presses keys, sets the
// screen and the reachability, and quits.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// What the Unity player does around the scripts: the start program and the tests call these to
    /// run frames. Each frame: pending Starts, FixedUpdate, Update, coroutines, Invoke timers.
    /// Static methods marked [RuntimeInitializeOnLoadMethod] run once before the first
    /// frame. Everything here runs on the caller's (main) thread.
    /// </summary>
    public static class EngineHost
    {
        private static readonly object s_KeyLock = new object();
        private static HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();
        private static HashSet<KeyCode> s_FrameKeys = new HashSet<KeyCode>();
        private static bool s_Initialized;
        internal static bool s_Playing;

        /// <summary>The device's reachability; null reads it from this machine's network interfaces.</summary>
        public static NetworkReachability? Reachability { get; set; }

        /// <summary>Runs one frame; Time.time, Time.unscaledTime advance by deltaTime.</summary>
        public static void RunFrame(float deltaTime)
        {
            if (!s_Initialized)
            {
                s_Initialized = true;
                RunInitializers();
            }
            s_Playing = true;
            Time.s_FrameCount++;
            Time.s_DeltaTime = deltaTime;
            Time.s_Time += deltaTime;
            Time.s_UnscaledTime += deltaTime;
            lock (s_KeyLock)
            {
                s_FrameKeys = s_PendingKeys;
                s_PendingKeys = new HashSet<KeyCode>();
            }

            Scene.s_Behaviours.RemoveAll(b => b.m_Destroyed);
            // Behaviours added by a Start get their own Start in the same frame.
            for (int round = 0; round < 100; round++)
            {
                MonoBehaviour[] pending = Scene.s_Behaviours.Where(b => !b.m_Started && IsLive(b)).ToArray();
                if (pending.Length == 0)
                {
                    break;
                }
                foreach (MonoBehaviour behaviour in pending)
                {
                    if (!behaviour.m_Started && IsLive(behaviour))
                    {
                        behaviour.m_Started = true;
                        Scene.Send(behaviour, Message.Start);
                    }
                }
            }
            SendToStarted(Message.FixedUpdate);
            SendToStarted(Message.Update);
            CoroutineRunner.TickCoroutines();
            CoroutineRunner.TickInvokes();

            lock (s_KeyLock)
            {
                s_FrameKeys = new HashSet<KeyCode>();
            }
        }

        /// <summary>Input.GetKeyDown(key) is true during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            lock (s_KeyLock)
            {
                s_PendingKeys.Add(key);
            }
        }

        public static void SetScreenSize(int width, int height)
        {
            Screen.s_Width = width;
            Screen.s_Height = height;
        }

        /// <summary>Destroys every object (OnDisable and OnDestroy run), stops coroutines and timers; Application.isPlaying is false afterwards.</summary>
        public static void Quit()
        {
            Scene.DestroyAll();
            CoroutineRunner.Clear();
            lock (s_KeyLock)
            {
                s_PendingKeys.Clear();
                s_FrameKeys = new HashSet<KeyCode>();
            }
            s_Playing = false;
        }

        internal static bool GetKeyDown(KeyCode key)
        {
            lock (s_KeyLock)
            {
                return s_FrameKeys.Contains(key);
            }
        }

        private static bool IsLive(MonoBehaviour behaviour)
        {
            return !behaviour.m_Destroyed && behaviour.m_OnEnableCalled;
        }

        private static void SendToStarted(Message message)
        {
            foreach (MonoBehaviour behaviour in Scene.s_Behaviours.ToArray())
            {
                if (behaviour.m_Started && IsLive(behaviour) && Scene.HasMessage(behaviour, message))
                {
                    Scene.Send(behaviour, message);
                }
            }
        }

        /// <summary>Runs the [RuntimeInitializeOnLoadMethod] statics of the assemblies built against this one.</summary>
        private static void RunInitializers()
        {
            Assembly engine = typeof(EngineHost).Assembly;
            string engineName = engine.GetName().Name;
            LoadReferencedAssemblies();
            var found = new List<KeyValuePair<RuntimeInitializeLoadType, MethodInfo>>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly != engine && !assembly.GetReferencedAssemblies().Any(n => n.Name == engineName))
                {
                    continue;
                }
                foreach (Type type in GetTypes(assembly))
                {
                    const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                    foreach (MethodInfo method in type.GetMethods(flags))
                    {
                        var attribute = method.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
                        if (attribute != null && method.GetParameters().Length == 0 && !method.ContainsGenericParameters)
                        {
                            found.Add(new KeyValuePair<RuntimeInitializeLoadType, MethodInfo>(attribute.loadType, method));
                        }
                    }
                }
            }
            foreach (var entry in found.OrderBy(e => e.Key == RuntimeInitializeLoadType.BeforeSceneLoad ? 0 : 1))
            {
                try
                {
                    entry.Value.Invoke(null, BindingFlags.DoNotWrapExceptions, null, null, null);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        /// <summary>Loads the direct references of the entry and other non-framework assemblies, so scripts not touched yet are found.</summary>
        private static void LoadReferencedAssemblies()
        {
            var loaded = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (IsFramework(assembly.GetName().Name))
                {
                    continue;
                }
                foreach (AssemblyName reference in assembly.GetReferencedAssemblies())
                {
                    if (IsFramework(reference.Name) || !loaded.Add(reference.Name))
                    {
                        continue;
                    }
                    try
                    {
                        Assembly.Load(reference);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private static bool IsFramework(string name)
        {
            return name == null || name.StartsWith("System", StringComparison.Ordinal) || name.StartsWith("Microsoft", StringComparison.Ordinal)
                || name == "netstandard" || name == "mscorlib";
        }

        private static IEnumerable<Type> GetTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }
}
