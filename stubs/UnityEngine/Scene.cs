// Stand-in for the Unity engine: the scene's bookkeeping - objects, activation, messages,
// destruction and instantiation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Tracks the live objects and behaviours and drives their lifecycle. Message methods are
    /// looked up once per type by reflection and cached in an array indexed by the Message value,
    /// so the enum must stay numbered from zero without gaps. RefreshActive recomputes
    /// activeInHierarchy down the tree and sends Awake and OnEnable, or OnDisable, as it changes.
    /// DestroyGameObject marks the object as destroying first, so the refresh turns the whole
    /// subtree inactive and sends OnDisable before FinishDestroy sends OnDestroy. Clone first
    /// builds every copy together with a map from original to copy, then copies fields with
    /// references remapped through that map, and only then registers and activates the copy.
    /// </summary>
    internal enum Message
    {
        Awake,
        OnEnable,
        Start,
        FixedUpdate,
        Update,
        OnDisable,
        OnDestroy,
    }

    /// <summary>The live scene objects and the rules for activating, messaging, destroying and copying them.</summary>
    internal static class Scene
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();

        private static readonly Dictionary<Type, MethodInfo[]> s_MessageCache = new Dictionary<Type, MethodInfo[]>();
        private static readonly string[] s_MessageNames = Enum.GetNames(typeof(Message));

        internal static void Register(GameObject go)
        {
            s_Objects.Add(go);
        }

        internal static void RegisterBehaviour(MonoBehaviour behaviour)
        {
            s_Behaviours.Add(behaviour);
        }

        // ---- messages ----

        internal static void Send(MonoBehaviour behaviour, Message message)
        {
            MethodInfo method = FindMessages(behaviour.GetType())[(int)message];
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e, behaviour);
            }
        }

        internal static bool HasMessage(MonoBehaviour behaviour, Message message)
        {
            return FindMessages(behaviour.GetType())[(int)message] != null;
        }

        private static MethodInfo[] FindMessages(Type type)
        {
            if (!s_MessageCache.TryGetValue(type, out MethodInfo[] methods))
            {
                methods = new MethodInfo[s_MessageNames.Length];
                for (int i = 0; i < methods.Length; i++)
                {
                    methods[i] = FindMethod(type, s_MessageNames[i]);
                }
                s_MessageCache[type] = methods;
            }
            return methods;
        }

        /// <summary>A parameterless instance method of that name at any access level, most derived first.</summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo method = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
                if (method != null && !method.IsGenericMethodDefinition)
                {
                    return method;
                }
            }
            return null;
        }

        // ---- activation ----

        /// <summary>activeSelf of the object and all its ancestors (ignores whether it is an asset).</summary>
        internal static bool ComputeActive(GameObject go)
        {
            for (Transform t = go.m_Transform; t != null; t = t.m_Parent)
            {
                GameObject g = t.m_GameObject;
                if (!g.m_ActiveSelf || g.m_Destroying || g.m_Destroyed)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Brings the object and its descendants' behaviours in line with activeInHierarchy.</summary>
        internal static void RefreshActive(GameObject go)
        {
            bool active = !go.m_IsAsset && ComputeActive(go);
            if (active != go.m_HierarchyActive)
            {
                go.m_HierarchyActive = active;
                foreach (Component component in go.m_Components.ToArray())
                {
                    if (active)
                    {
                        Activate(component);
                    }
                    else
                    {
                        Deactivate(component);
                    }
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                RefreshActive(child.m_GameObject);
            }
        }

        /// <summary>Awake (once), then OnEnable if enabled and the object is still active.</summary>
        internal static void Activate(Component component)
        {
            if (!(component is MonoBehaviour behaviour) || behaviour.m_Destroyed || behaviour.m_Destroying)
            {
                return;
            }
            if (!behaviour.m_Awoken)
            {
                behaviour.m_Awoken = true;
                Send(behaviour, Message.Awake);
            }
            if (behaviour.m_Enabled && !behaviour.m_OnEnableCalled && behaviour.m_GameObject.m_HierarchyActive
                && !behaviour.m_Destroyed && !behaviour.m_Destroying)
            {
                behaviour.m_OnEnableCalled = true;
                Send(behaviour, Message.OnEnable);
            }
        }

        /// <summary>OnDisable if it had OnEnable; its coroutines stop, as when Unity deactivates an object.</summary>
        private static void Deactivate(Component component)
        {
            if (!(component is MonoBehaviour behaviour))
            {
                return;
            }
            CoroutineRunner.StopAll(behaviour);
            if (behaviour.m_OnEnableCalled)
            {
                behaviour.m_OnEnableCalled = false;
                Send(behaviour, Message.OnDisable);
            }
        }

        // ---- destruction ----

        internal static void DestroyGameObject(GameObject go)
        {
            if (go.m_Destroyed || go.m_Destroying)
            {
                return;
            }
            go.m_Destroying = true;
            RefreshActive(go);
            if (go.m_Transform.m_Parent != null)
            {
                go.m_Transform.AttachTo(null);
            }
            FinishDestroy(go);
        }

        private static void FinishDestroy(GameObject go)
        {
            go.m_Destroying = true;
            foreach (Component component in go.m_Components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    CoroutineRunner.StopAll(behaviour);
                    CoroutineRunner.CancelInvokes(behaviour);
                    if (behaviour.m_Awoken && !behaviour.m_Destroyed)
                    {
                        behaviour.m_Destroying = true;
                        Send(behaviour, Message.OnDestroy);
                    }
                }
                component.m_Destroyed = true;
            }
            go.m_Destroyed = true;
            s_Objects.Remove(go);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                FinishDestroy(child.m_GameObject);
            }
        }

        internal static void DestroyComponent(Component component)
        {
            if (component is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            if (component.m_Destroying)
            {
                return;
            }
            component.m_Destroying = true;
            if (component is MonoBehaviour behaviour)
            {
                CoroutineRunner.StopAll(behaviour);
                CoroutineRunner.CancelInvokes(behaviour);
                if (behaviour.m_OnEnableCalled)
                {
                    behaviour.m_OnEnableCalled = false;
                    Send(behaviour, Message.OnDisable);
                }
                if (behaviour.m_Awoken)
                {
                    Send(behaviour, Message.OnDestroy);
                }
            }
            component.m_Destroyed = true;
            component.m_GameObject?.m_Components.Remove(component);
        }

        /// <summary>Destroys every scene object (OnDisable, OnDestroy run).</summary>
        internal static void DestroyAll()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.m_Transform.m_Parent == null)
                {
                    DestroyGameObject(go);
                }
            }
            foreach (GameObject go in s_Objects.ToArray())
            {
                DestroyGameObject(go);
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
        }

        // ---- instantiation ----

        /// <summary>
        /// Copies original with its components and children under parent (local values kept).
        /// Components are new instances whose serialized fields (public or [SerializeField]) are
        /// copied; references into the copied hierarchy point at the copy.
        /// </summary>
        internal static GameObject Clone(GameObject original, Transform parent, out Dictionary<Object, Object> map)
        {
            map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CopyTree(original, map, pairs);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            MakeLive(copy);
            if (parent != null)
            {
                copy.m_Transform.AttachTo(parent);
            }
            RefreshActive(copy);
            return copy;
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            bool isRect = source.m_Transform is RectTransform;
            var copy = new GameObject(source.name, isRect);
            copy.m_ActiveSelf = source.m_ActiveSelf;
            Transform from = source.m_Transform;
            Transform to = copy.m_Transform;
            to.m_LocalPosition = from.m_LocalPosition;
            to.m_LocalRotation = from.m_LocalRotation;
            to.m_LocalScale = from.m_LocalScale;
            if (from is RectTransform fromRect && to is RectTransform toRect)
            {
                toRect.m_AnchoredPosition3D = fromRect.m_AnchoredPosition3D;
                toRect.m_AnchorMin = fromRect.m_AnchorMin;
                toRect.m_AnchorMax = fromRect.m_AnchorMax;
                toRect.m_Pivot = fromRect.m_Pivot;
                toRect.m_SizeDelta = fromRect.m_SizeDelta;
            }
            map[source] = copy;
            map[from] = to;
            foreach (Component component in source.m_Components)
            {
                if (component is Transform || component.m_Destroyed)
                {
                    continue;
                }
                var clone = (Component)Activator.CreateInstance(component.GetType(), true);
                clone.m_GameObject = copy;
                if (component is Behaviour behaviour)
                {
                    ((Behaviour)clone).m_Enabled = behaviour.m_Enabled;
                }
                copy.m_Components.Add(clone);
                map[component] = clone;
                pairs.Add(new KeyValuePair<Component, Component>(component, clone));
            }
            foreach (Transform child in from.m_Children)
            {
                GameObject childCopy = CopyTree(child.m_GameObject, map, pairs);
                childCopy.m_Transform.AttachTo(to);
            }
            return copy;
        }

        private static void MakeLive(GameObject go)
        {
            go.m_IsAsset = false;
            Register(go);
            foreach (Component component in go.m_Components)
            {
                if (component is MonoBehaviour behaviour)
                {
                    RegisterBehaviour(behaviour);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children)
            {
                MakeLive(child.m_GameObject);
            }
        }

        private static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = source.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                // The engine's own components copy all their data; scripts copy what Unity serializes.
                bool engineType = t.Namespace != null && t.Namespace.StartsWith("UnityEngine", StringComparison.Ordinal)
                    && t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo field in t.GetFields(flags))
                {
                    if (field.IsLiteral || field.IsInitOnly)
                    {
                        continue;
                    }
                    if (!engineType && !IsSerialized(field))
                    {
                        continue;
                    }
                    field.SetValue(target, Remap(field.GetValue(source), map));
                }
            }
        }

        private static bool IsSerialized(FieldInfo field)
        {
            if (field.IsDefined(typeof(NonSerializedAttribute), false) || !(field.IsPublic || field.IsDefined(typeof(SerializeField), false)))
            {
                return false;
            }
            Type type = field.FieldType;
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1 && IsSerializableElement(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializableElement(type.GetGenericArguments()[0]);
            }
            return IsSerializableElement(type);
        }

        private static bool IsSerializableElement(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            if (type.IsValueType && type.Namespace == "UnityEngine")
            {
                return true;
            }
            return type.IsDefined(typeof(SerializableAttribute), false) && !type.IsGenericType && !type.IsArray && !type.IsAbstract
                && !typeof(Delegate).IsAssignableFrom(type);
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            }
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            // A field holding an instance of a [Serializable] class is returned as the same
            // reference, directly or inside a copied array or list, so the original and the clone
            // share one instance. In this stub that differs from Unity, whose Instantiate gives
            // the clone its own copy of such data.
            return value;
        }
    }
}
