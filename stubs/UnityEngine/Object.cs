// Stand-in for the Unity engine: the base of every engine object, with Unity's null rules.
using System;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns. A destroyed object compares equal to null and is false
    /// as a bool, as in Unity.
    /// </summary>
    public class Object
    {
        private string m_Name = string.Empty;
        internal bool m_Destroyed;
        internal bool m_Destroying;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return m_Name;
        }

        internal virtual void SetName(string value)
        {
            m_Name = value;
        }

        /// <summary>Destroys a GameObject (with its children and components), a component or an asset.</summary>
        public static void Destroy(Object obj)
        {
            if ((object)obj == null || obj.m_Destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                Scene.DestroyGameObject(go);
            }
            else if (obj is Component component)
            {
                Scene.DestroyComponent(component);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        /// <summary>There is only one scene, so every object already survives scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        /// <summary>
        /// Copies a GameObject (or the GameObject of a component) with its components and children,
        /// under parent with the original's local values. The copy is named "X(Clone)".
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if ((object)original == null || original.m_Destroyed)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (original is GameObject go)
            {
                return (T)(Object)Scene.Clone(go, parent, out _);
            }
            if (original is Component component)
            {
                Scene.Clone(component.gameObject, parent, out var map);
                return (T)map[component];
            }
            var copy = (Object)original.MemberwiseClone();
            copy.m_Name = original.name + "(Clone)";
            return (T)copy;
        }

        internal static bool IsAlive(Object obj)
        {
            return (object)obj != null && !obj.m_Destroyed;
        }

        private static bool CompareBaseObjects(Object left, Object right)
        {
            bool leftNull = !IsAlive(left);
            bool rightNull = !IsAlive(right);
            if (leftNull || rightNull)
            {
                return leftNull && rightNull;
            }
            return ReferenceEquals(left, right);
        }

        public static implicit operator bool(Object exists)
        {
            return IsAlive(exists);
        }

        public static bool operator ==(Object x, Object y)
        {
            return CompareBaseObjects(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !CompareBaseObjects(x, y);
        }

        public override bool Equals(object other)
        {
            if (other is Object obj)
            {
                return CompareBaseObjects(this, obj);
            }
            return other == null && m_Destroyed;
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }
    }
}
