// Stand-in for ILRuntime that runs the hot-fix natively through .NET reflection: the interpreter's stack, instances and binding hooks.
using System;
using System.Collections.Generic;
using ILRuntime.CLR.TypeSystem;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;

namespace ILRuntime.Runtime.Stack
{
    /// <summary>
    /// One stack slot. Numbers are held inline in Value; an object's Value is its index in the managed stack.
    /// </summary>
    public struct StackObject
    {
        public int Value;

        public static unsafe object ToObject(StackObject* esp, AppDomain appdomain, IList<object> mStack)
        {
            int index = esp->Value;
            return index >= 0 && index < mStack.Count ? mStack[index] : null;
        }
    }
}

namespace ILRuntime.Runtime.Intepreter
{
    using ILRuntime.Runtime.Stack;

    /// <summary>
    /// The interpreter handed to redirections. The stand-in interprets nothing; it only works the stack.
    /// </summary>
    public unsafe class ILIntepreter
    {
        public ILIntepreter(AppDomain domain)
        {
            AppDomain = domain;
        }

        public AppDomain AppDomain { get; }

        public static StackObject* Minus(StackObject* a, int b)
        {
            return a - b;
        }

        /// <summary>Releases the object held by the slot.</summary>
        public void Free(StackObject* esp)
        {
            esp->Value = -1;
        }

        /// <summary>Puts obj into the slot and gives the slot above it.</summary>
        public static StackObject* PushObject(StackObject* esp, IList<object> mStack, object obj, bool isBox = false)
        {
            mStack.Add(obj);
            esp->Value = mStack.Count - 1;
            return esp + 1;
        }
    }

    /// <summary>An instance of a hot-fix type.</summary>
    public class ILTypeInstance
    {
        /// <summary>
        /// With initializeCLRInstance the type is created natively and held as CLRInstance.
        /// </summary>
        public ILTypeInstance(ILType type, bool initializeCLRInstance = true)
        {
            Type = type;
            if (initializeCLRInstance)
            {
                CLRInstance = Activator.CreateInstance(type.TypeForCLR);
            }
        }

        public ILType Type { get; }

        /// <summary>The native object standing for this instance.</summary>
        public object CLRInstance { get; set; }
    }
}

namespace ILRuntime.Runtime.CLRBinding
{
    public static class CLRBindingUtils
    {
        private static readonly List<Action<AppDomain>> s_bindingActions = new List<Action<AppDomain>>();

        /// <summary>The recorded binding actions. Calls run natively, so nothing runs them.</summary>
        public static IReadOnlyList<Action<AppDomain>> BindingActions { get { return s_bindingActions; } }

        public static void RegisterBindingAction(Action<AppDomain> action)
        {
            s_bindingActions.Add(action);
        }
    }
}

namespace ILRuntime.Mono.Cecil.Pdb
{
    /// <summary>Reads pdb symbols; the stand-in reads none.</summary>
    public class PdbReaderProvider
    {
    }
}
