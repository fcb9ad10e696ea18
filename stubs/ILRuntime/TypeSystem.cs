// Stand-in for ILRuntime that runs the hot-fix natively through .NET reflection: types, methods and the CLR type check.
using System;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;

namespace ILRuntime.CLR.TypeSystem
{
    /// <summary>A type as scripts see it, with the .NET type behind it.</summary>
    public interface IType
    {
        Type TypeForCLR { get; }

        /// <summary>The first method with this name and parameter count, or null.</summary>
        IMethod GetMethod(string name, int paramCount, bool declaredOnly = false);
    }

    /// <summary>A type of the hot-fix assembly.</summary>
    public class ILType : IType
    {
        public ILType(Type type)
        {
            TypeForCLR = type;
        }

        public Type TypeForCLR { get; }

        public IMethod GetMethod(string name, int paramCount, bool declaredOnly = false)
        {
            MethodInfo m = Runtime.Enviorment.AppDomain.FindMethod(TypeForCLR, name, paramCount, declaredOnly);
            return m == null ? null : new ILMethod(m);
        }
    }

    /// <summary>A type of the host (game or engine).</summary>
    public class CLRType : IType
    {
        public CLRType(Type type, ValueTypeBinder binder)
        {
            TypeForCLR = type;
            ValueTypeBinder = binder;
        }

        public Type TypeForCLR { get; }

        /// <summary>The binder registered for this type, or null.</summary>
        public ValueTypeBinder ValueTypeBinder { get; }

        public IMethod GetMethod(string name, int paramCount, bool declaredOnly = false)
        {
            MethodInfo m = Runtime.Enviorment.AppDomain.FindMethod(TypeForCLR, name, paramCount, declaredOnly);
            return m == null ? null : new CLRMethod(m, null);
        }
    }
}

namespace ILRuntime.CLR.Method
{
    /// <summary>A method as scripts see it.</summary>
    public interface IMethod
    {
    }

    /// <summary>A method of the hot-fix assembly.</summary>
    public class ILMethod : IMethod
    {
        public ILMethod(MethodInfo method)
        {
            ReflectionMethodInfo = method;
        }

        public MethodInfo ReflectionMethodInfo { get; }
    }

    /// <summary>A host method, as handed to a redirection.</summary>
    public class CLRMethod : IMethod
    {
        public CLRMethod(MethodBase method, IType[] genericArguments)
        {
            MethodInfo = method;
            GenericArguments = genericArguments;
        }

        public MethodBase MethodInfo { get; }

        /// <summary>The type arguments of a generic call, or null.</summary>
        public IType[] GenericArguments { get; }
    }
}

namespace ILRuntime.CLR.Utils
{
    public static class Extensions
    {
        /// <summary>
        /// Gives the object a CLR parameter of type pt receives: a script instance becomes its CLR instance.
        /// </summary>
        public static object CheckCLRTypes(this Type pt, object obj)
        {
            var instance = obj as ILTypeInstance;
            if (instance != null && !pt.IsInstanceOfType(obj))
            {
                return instance.CLRInstance;
            }
            return obj;
        }
    }
}
