// Stand-in for the Unity engine: GameObject, the holder of a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A scene object. Components added while it is active in the hierarchy get Awake and OnEnable
    /// at once; on an inactive one they wait for activation. Prefab assets loaded by Resources are
    /// not scene objects: their components get no messages until instantiated.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        /// <summary>The active state its behaviours were last told about (OnEnable/OnDisable).</summary>
        internal bool m_HierarchyActive;
        /// <summary>An asset (or a copy under construction): not in the scene, no messages.</summary>
        internal bool m_IsAsset;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            AttachTransform(new Transform());
            Scene.Register(this);
            Scene.RefreshActive(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        /// <summary>A GameObject outside the scene: an asset, or a copy being built by Instantiate.</summary>
        internal GameObject(string name, bool rectTransform)
        {
            this.name = name;
            m_IsAsset = true;
            AttachTransform(rectTransform ? new RectTransform() : new Transform());
        }

        private void AttachTransform(Transform transform)
        {
            transform.m_GameObject = this;
            m_Transform = transform;
            m_Components.Add(transform);
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get { return !m_IsAsset && Scene.ComputeActive(this); }
        }

        public void SetActive(bool value)
        {
            if (m_Destroyed || m_ActiveSelf == value)
            {
                return;
            }
            m_ActiveSelf = value;
            Scene.RefreshActive(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null)
            {
                throw new ArgumentNullException(nameof(componentType));
            }
            if (m_Destroyed)
            {
                return null;
            }
            if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + componentType.FullName);
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform))
                {
                    return EnsureRectTransform();
                }
                Debug.LogError("Can't add component '" + componentType.Name + "' to " + name + " because such a component is already added.");
                return null;
            }
            if (typeof(IRequiresRectTransform).IsAssignableFrom(componentType))
            {
                EnsureRectTransform();
            }
            // No [RequireComponent] or [DisallowMultipleComponent] attribute is consulted before
            // the component is created. Unity adds the required components first and refuses a
            // second instance of a disallowed one.
            var component = (Component)Activator.CreateInstance(componentType, true);
            component.m_GameObject = this;
            m_Components.Add(component);
            if (component is MonoBehaviour behaviour && !m_IsAsset)
            {
                Scene.RegisterBehaviour(behaviour);
            }
            if (m_HierarchyActive)
            {
                Scene.Activate(component);
            }
            return component;
        }

        /// <summary>Swaps the plain Transform for a RectTransform, keeping parent, children and local values.</summary>
        internal RectTransform EnsureRectTransform()
        {
            if (m_Transform is RectTransform existing)
            {
                return existing;
            }
            Transform old = m_Transform;
            var rect = new RectTransform();
            rect.m_GameObject = this;
            rect.m_LocalRotation = old.m_LocalRotation;
            rect.m_LocalScale = old.m_LocalScale;
            rect.m_Parent = old.m_Parent;
            if (old.m_Parent != null)
            {
                int index = old.m_Parent.m_Children.IndexOf(old);
                old.m_Parent.m_Children[index] = rect;
            }
            foreach (Transform child in old.m_Children)
            {
                child.m_Parent = rect;
                rect.m_Children.Add(child);
            }
            old.m_Children.Clear();
            old.m_Parent = null;
            rect.localPosition = old.m_LocalPosition;
            m_Components[m_Components.IndexOf(old)] = rect;
            m_Transform = rect;
            old.m_Destroyed = true;
            return rect;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in m_Components)
            {
                if (component is T match && !component.m_Destroyed)
                {
                    return match;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in m_Components)
            {
                if (type.IsInstanceOfType(component) && !component.m_Destroyed)
                {
                    return component;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var result = new List<T>();
            foreach (Component component in m_Components)
            {
                if (component is T match && !component.m_Destroyed)
                {
                    result.Add(match);
                }
            }
            return result.ToArray();
        }

        /// <summary>This object's and its descendants' components of type T, depth first; inactive objects only when asked.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            CollectInChildren(this, includeInactive, result);
            return result.ToArray();
        }

        private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !Scene.ComputeActive(go))
            {
                return;
            }
            foreach (Component component in go.m_Components)
            {
                if (component is T match && !component.m_Destroyed)
                {
                    result.Add(match);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children)
            {
                CollectInChildren(child.m_GameObject, includeInactive, result);
            }
        }
    }

    /// <summary>Components that give their object a RectTransform when added (UI graphics).</summary>
    internal interface IRequiresRectTransform
    {
    }
}
