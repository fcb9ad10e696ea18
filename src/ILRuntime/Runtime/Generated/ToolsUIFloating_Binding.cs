/*
 * Lets the ILRuntime interpreter call ToolsUIFloating.Floating directly. Register looks up that
 * exact overload and routes calls to it through Floating_0. Floating_0 reads seven stack slots
 * (the instance plus six arguments), converts each one to its CLR type and makes the call.
 * Register must run on the AppDomain before any interpreted code calls Floating.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Utils;
using Object = UnityEngine.Object;

namespace ILRuntime.Runtime.Generated {
  internal class ToolsUIFloating_Binding {
    public static unsafe void Register(ILRuntime.Runtime.Enviorment.AppDomain app) {
      // DeclaredOnly leaves out overloads inherited from a base class, so Floating must be
      // declared on ToolsUIFloating itself.
      BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
      MethodBase method;
      Type[] args;
      Type type = typeof(ToolsUIFloating);
      args = new Type[]{typeof(UnityEngine.Vector3),typeof(UnityEngine.Vector3),typeof(System.Int32),typeof(UnityEngine.RectTransform),typeof(System.Func<UnityEngine.UI.Image>),typeof(System.Action<UnityEngine.UI.Image>)};
      // The lookup matches all six parameter types exactly, so if Floating's signature changes,
      // GetMethod returns null.
      method = type.GetMethod("Floating", flag, null, args, null);
      app.RegisterCLRMethodRedirection(method, Floating_0);
    }


    static unsafe ILRuntime.Runtime.Stack.StackObject* Floating_0(ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __esp, IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj) {
      ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
      ILRuntime.Runtime.Stack.StackObject* ptr_of_this_method;
      // Arguments lie below __esp with the last one on top, so the instance sits at __esp - 7.
      // Returning that slot pops all seven, and nothing is pushed because Floating returns
      // nothing.
      ILRuntime.Runtime.Stack.StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 7);
      ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
      // The top slot holds the last parameter, the OnFloatingTo callback. Each object argument is
      // converted and its slot freed before reading the next slot down.
      System.Action<UnityEngine.UI.Image> @OnFloatingTo = (System.Action<UnityEngine.UI.Image>)typeof(System.Action<UnityEngine.UI.Image>).CheckCLRTypes((System.Object)ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method,__domain, __mStack));
      __intp.Free(ptr_of_this_method);

      ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 2);
      System.Func<UnityEngine.UI.Image> @GetImage = (System.Func<UnityEngine.UI.Image>)typeof(System.Func<UnityEngine.UI.Image>).CheckCLRTypes((System.Object)ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method,__domain, __mStack));
      __intp.Free(ptr_of_this_method);

      ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 3);
      UnityEngine.RectTransform @parent = (UnityEngine.RectTransform)typeof(UnityEngine.RectTransform).CheckCLRTypes((System.Object)ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method,__domain, __mStack));
      __intp.Free(ptr_of_this_method);

      ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 4);
      // The int is read straight from the slot's Value field, and unlike the object slots it is
      // not freed.
      System.Int32 @count = ptr_of_this_method->Value;
      ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 5);
      UnityEngine.Vector3 @to; @to = default(UnityEngine.Vector3);
      // If a Vector3 binder is registered, it parses the value from the slot in place. Otherwise
      // the value is boxed through ToObject, cast, and the slot freed.
      if (CLRBindings.s_UnityEngine_Vector3_Binding_Binder != null) {CLRBindings.s_UnityEngine_Vector3_Binding_Binder.ParseValue(ref @to, __intp, ptr_of_this_method, __mStack, true);
      } else {
        @to = (UnityEngine.Vector3)typeof(UnityEngine.Vector3).CheckCLRTypes((System.Object)ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method,__domain, __mStack));
      __intp.Free(ptr_of_this_method);
      }

      ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 6);
      UnityEngine.Vector3 @from; @from = default(UnityEngine.Vector3);
      if (CLRBindings.s_UnityEngine_Vector3_Binding_Binder != null) {CLRBindings.s_UnityEngine_Vector3_Binding_Binder.ParseValue(ref @from, __intp, ptr_of_this_method, __mStack, true);
      } else {
        @from = (UnityEngine.Vector3)typeof(UnityEngine.Vector3).CheckCLRTypes((System.Object)ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method,__domain, __mStack));
      __intp.Free(ptr_of_this_method);
      }

      ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 7);
      // The instance is read last because it is in the deepest slot.
      global::ToolsUIFloating instance_of_this_method = (global::ToolsUIFloating)typeof(global::ToolsUIFloating).CheckCLRTypes((System.Object)ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method,__domain, __mStack));
      __intp.Free(ptr_of_this_method);

      // Arguments are passed in declared order (from, to, count, parent, GetImage, OnFloatingTo),
      // the reverse of the order they were read.
      instance_of_this_method.Floating(@from, @to, @count, @parent, @GetImage, @OnFloatingTo);

      return __ret;
    }
  }
}
