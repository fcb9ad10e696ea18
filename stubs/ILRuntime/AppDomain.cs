// Stand-in for ILRuntime that runs the hot-fix natively through .NET reflection: the AppDomain and its registrations.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.Mono.Cecil.Pdb;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Enviorment
{
    /// <summary>
    /// Redirects a CLR method called from scripts. The stand-in only records redirections: calls run natively.
    /// </summary>
    public unsafe delegate StackObject* CLRRedirectionDelegate(ILIntepreter intp, StackObject* esp, IList<object> mStack, CLRMethod method, bool isNewObj);

    /// <summary>
    /// Holds the hot-fix assembly, loaded as a normal .NET assembly, and the registrations made for it.
    /// </summary>
    public class AppDomain
    {
        private const BindingFlags k_AllMethods = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

        private readonly Dictionary<string, IType> m_loadedTypes = new Dictionary<string, IType>();
        private readonly Dictionary<MethodBase, CLRRedirectionDelegate> m_redirections = new Dictionary<MethodBase, CLRRedirectionDelegate>();
        private readonly Dictionary<Type, CrossBindingAdaptor> m_crossBindingAdaptors = new Dictionary<Type, CrossBindingAdaptor>();
        private readonly Dictionary<Type, ValueTypeBinder> m_valueTypeBinders = new Dictionary<Type, ValueTypeBinder>();

        public DelegateManager DelegateManager { get; } = new DelegateManager();
        public DebugService DebugService { get; } = new DebugService();

        /// <summary>Every type of the loaded assembly, by full name.</summary>
        public Dictionary<string, IType> LoadedTypes { get { return m_loadedTypes; } }
        public IReadOnlyDictionary<MethodBase, CLRRedirectionDelegate> RedirectionMethods { get { return m_redirections; } }
        public IReadOnlyDictionary<Type, CrossBindingAdaptor> CrossBindingAdaptors { get { return m_crossBindingAdaptors; } }
        public IReadOnlyDictionary<Type, ValueTypeBinder> ValueTypeBinders { get { return m_valueTypeBinders; } }

        /// <summary>
        /// Loads the assembly's bytes; the symbols are not read.
        /// </summary>
        public void LoadAssembly(Stream stream, Stream symbol, PdbReaderProvider symbolReader)
        {
            var bytes = new MemoryStream();
            stream.CopyTo(bytes);
            Assembly assembly = Assembly.Load(bytes.ToArray());
            foreach (Type type in assembly.GetTypes())
            {
                m_loadedTypes[type.FullName] = new ILType(type);
            }
        }

        /// <summary>
        /// Calls the method of a loaded type by name, picking the overload with as many parameters as p holds.
        /// </summary>
        public object Invoke(string type, string method, object instance, params object[] p)
        {
            IType t;
            if (!m_loadedTypes.TryGetValue(type, out t))
            {
                return null;
            }
            int count = p == null ? 0 : p.Length;
            var m = t.GetMethod(method, count, false) as ILMethod;
            if (m == null)
            {
                return null;
            }
            return m.ReflectionMethodInfo.Invoke(instance, BindingFlags.DoNotWrapExceptions, null, p, null);
        }

        public InvocationContext BeginInvoke(IMethod m)
        {
            return new InvocationContext(m);
        }

        /// <summary>
        /// Gives the CLR type with the value-type binder registered for it, if any.
        /// </summary>
        public CLRType GetType(Type t)
        {
            ValueTypeBinder binder;
            m_valueTypeBinders.TryGetValue(t, out binder);
            return new CLRType(t, binder);
        }

        public void RegisterCLRMethodRedirection(MethodBase mi, CLRRedirectionDelegate func)
        {
            if (mi == null)
            {
                return;
            }
            m_redirections[mi] = func;
        }

        public void RegisterCrossBindingAdaptor(CrossBindingAdaptor adaptor)
        {
            m_crossBindingAdaptors[adaptor.BaseCLRType] = adaptor;
        }

        public void RegisterValueTypeBinder(Type t, ValueTypeBinder binder)
        {
            m_valueTypeBinders[t] = binder;
        }

        internal static MethodInfo FindMethod(Type type, string name, int paramCount, bool declaredOnly)
        {
            BindingFlags flags = declaredOnly ? k_AllMethods | BindingFlags.DeclaredOnly : k_AllMethods;
            foreach (MethodInfo m in type.GetMethods(flags))
            {
                if (m.Name == name && m.GetParameters().Length == paramCount)
                {
                    return m;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Calls a method of the hot-fix assembly; the stand-in supports static methods without arguments.
    /// </summary>
    public class InvocationContext : IDisposable
    {
        private readonly IMethod m_method;

        public InvocationContext(IMethod method)
        {
            m_method = method;
        }

        public void Invoke()
        {
            ((ILMethod)m_method).ReflectionMethodInfo.Invoke(null, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Records the delegate types registered for scripts; native delegates need no conversion.
    /// </summary>
    public class DelegateManager
    {
        private readonly Dictionary<Type, Func<Delegate, Delegate>> m_convertors = new Dictionary<Type, Func<Delegate, Delegate>>();
        private readonly List<Type> m_methodDelegates = new List<Type>();
        private readonly List<Type> m_functionDelegates = new List<Type>();

        public IReadOnlyDictionary<Type, Func<Delegate, Delegate>> DelegateConvertors { get { return m_convertors; } }
        public IReadOnlyList<Type> MethodDelegates { get { return m_methodDelegates; } }
        public IReadOnlyList<Type> FunctionDelegates { get { return m_functionDelegates; } }

        public void RegisterDelegateConvertor<T>(Func<Delegate, Delegate> action)
        {
            m_convertors[typeof(T)] = action;
        }

        public void RegisterMethodDelegate<T1>()
        {
            m_methodDelegates.Add(typeof(Action<T1>));
        }

        public void RegisterMethodDelegate<T1, T2>()
        {
            m_methodDelegates.Add(typeof(Action<T1, T2>));
        }

        public void RegisterFunctionDelegate<TResult>()
        {
            m_functionDelegates.Add(typeof(Func<TResult>));
        }

        public void RegisterFunctionDelegate<T1, TResult>()
        {
            m_functionDelegates.Add(typeof(Func<T1, TResult>));
        }
    }

    /// <summary>
    /// The script debugger's service. The stand-in opens no port.
    /// </summary>
    public class DebugService
    {
        public void StartDebugService(int port)
        {
        }

        /// <summary>The native stack trace of the caller.</summary>
        public string GetStackTrace(ILIntepreter intp)
        {
            return new System.Diagnostics.StackTrace(1, true).ToString();
        }
    }

    /// <summary>
    /// Lets a script class derive from a CLR type by creating a CLR adaptor instance for it.
    /// </summary>
    public abstract class CrossBindingAdaptor
    {
        public abstract Type BaseCLRType { get; }
        public abstract Type AdaptorType { get; }
        public abstract object CreateCLRInstance(AppDomain appdomain, ILTypeInstance instance);
    }

    /// <summary>An adaptor instance, tied to the script instance it stands for.</summary>
    public interface CrossBindingAdaptorType
    {
        ILTypeInstance ILInstance { get; }
    }

    /// <summary>Reads a value type straight off the interpreter's stack.</summary>
    public abstract class ValueTypeBinder
    {
    }

    public abstract unsafe class ValueTypeBinder<T> : ValueTypeBinder where T : struct
    {
        public virtual void ParseValue(ref T value, ILIntepreter intp, StackObject* ptr_of_this_method, IList<object> mStack, bool shouldFree = true)
        {
            object obj = StackObject.ToObject(ptr_of_this_method, intp.AppDomain, mStack);
            value = obj == null ? default(T) : (T)obj;
            if (shouldFree)
            {
                intp.Free(ptr_of_this_method);
            }
        }
    }
}
