// Stand-in for ILRuntime that runs the hot-fix natively through .NET reflection: the member ILRuntime's copy of LitJson adds to JsonMapper.
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;

namespace LitJson
{
    public static class JsonMapperILRuntimeExtensions
    {
        extension(JsonMapper)
        {
            /// <summary>
            /// Redirects JsonMapper's generic ToObject methods, so scripts get instances of their own types.
            /// </summary>
            public static unsafe void RegisterILRuntimeCLRRedirection(AppDomain appdomain)
            {
                foreach (MethodInfo m in typeof(JsonMapper).GetMethods())
                {
                    if (m.Name == "ToObject" && m.IsGenericMethodDefinition)
                    {
                        appdomain.RegisterCLRMethodRedirection(m, JsonToObject);
                    }
                }
            }
        }

        private static unsafe StackObject* JsonToObject(ILIntepreter intp, StackObject* esp, IList<object> mStack, CLRMethod method, bool isNewObj)
        {
            StackObject* ptr = ILIntepreter.Minus(esp, 1);
            string json = StackObject.ToObject(ptr, intp.AppDomain, mStack) as string;
            intp.Free(ptr);
            object result = JsonMapper.ToObject(json, method.GenericArguments[0].TypeForCLR);
            return ILIntepreter.PushObject(ptr, mStack, result);
        }
    }
}
