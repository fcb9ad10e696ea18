// Stand-in for ILRuntime that runs the hot-fix natively through .NET reflection: the sample adaptors and value-type binders.
using System;
using System.Collections;
using System.Collections.Generic;
using ILRuntime.Runtime.Intepreter;
using UnityEngine;

namespace ILRuntime.Runtime.Enviorment
{
    /// <summary>
    /// Lets script coroutines run as CLR enumerators; the adaptor forwards to the native enumerator.
    /// </summary>
    public class CoroutineAdapter : CrossBindingAdaptor
    {
        public override Type BaseCLRType { get { return typeof(IEnumerator<object>); } }
        public override Type AdaptorType { get { return typeof(Adaptor); } }

        public override object CreateCLRInstance(AppDomain appdomain, ILTypeInstance instance)
        {
            return new Adaptor(instance);
        }

        public class Adaptor : IEnumerator<object>, CrossBindingAdaptorType
        {
            public Adaptor(ILTypeInstance instance)
            {
                ILInstance = instance;
            }

            public ILTypeInstance ILInstance { get; }

            private IEnumerator<object> Native { get { return (IEnumerator<object>)ILInstance.CLRInstance; } }

            public object Current { get { return Native.Current; } }

            public bool MoveNext()
            {
                return Native.MoveNext();
            }

            public void Reset()
            {
                Native.Reset();
            }

            public void Dispose()
            {
                Native.Dispose();
            }
        }
    }

    /// <summary>
    /// Lets script classes be MonoBehaviours: the Adaptor is the component, tied to the script instance.
    /// </summary>
    public class MonoBehaviourAdapter : CrossBindingAdaptor
    {
        public override Type BaseCLRType { get { return typeof(MonoBehaviour); } }
        public override Type AdaptorType { get { return typeof(Adaptor); } }

        public override object CreateCLRInstance(AppDomain appdomain, ILTypeInstance instance)
        {
            return new Adaptor { AppDomain = appdomain, ILInstance = instance };
        }

        public class Adaptor : MonoBehaviour, CrossBindingAdaptorType
        {
            public ILTypeInstance ILInstance { get; set; }
            public AppDomain AppDomain { get; set; }

            /// <summary>
            /// Script MonoBehaviours run natively and get Awake from the engine, so there is nothing to forward.
            /// </summary>
            public void Awake()
            {
            }
        }
    }

    public class Vector2Binder : ValueTypeBinder<Vector2>
    {
    }

    public class Vector3Binder : ValueTypeBinder<Vector3>
    {
    }

    public class QuaternionBinder : ValueTypeBinder<Quaternion>
    {
    }
}
