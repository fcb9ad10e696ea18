/*
 * Redirects interpreted calls of DOTweenModuleAudio.DOFade(AudioSource, float, float) to a native
 * handler. Register looks up that exact overload by reflection and attaches DOFade_0 to it.
 * DOFade_0 reads the three arguments from the interpreter stack, calls the real DOFade and pushes
 * the returned tween back.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class DG_Tweening_DOTweenModuleAudio_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {

            // DeclaredOnly limits the lookup to members declared on DOTweenModuleAudio itself,
            // static or instance.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(DG.Tweening.DOTweenModuleAudio);

            // The exact parameter types choose the one DOFade overload to redirect.
            args = new Type[]{typeof(UnityEngine.AudioSource), typeof(System.Single), typeof(System.Single)};
            method = type.GetMethod("DOFade", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, DOFade_0);
        }

        static ILRuntime.Runtime.Stack.StackObject* DOFade_0(ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __esp, IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            ILRuntime.Runtime.Stack.StackObject* ptr_of_this_method;
            // Three arguments take three slots. The lowest of them receives the returned Tween.
            ILRuntime.Runtime.Stack.StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 3);

            // A float is held inline in the slot's Value, so there is no object to convert or free.
            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            // Arguments come off the top down: esp-1 is the last argument and esp-3 the first. For
            // example, DOFade(src, 0f, 1.5f) leaves 1.5 at esp-1 and 0 at esp-2.
            System.Single @duration = *(float*)&ptr_of_this_method->Value;

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 2);
            System.Single @endValue = *(float*)&ptr_of_this_method->Value;

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 3);
            // An object argument is fetched from __mStack and type-checked, then its slot is
            // freed.
            UnityEngine.AudioSource @target = (UnityEngine.AudioSource)typeof(UnityEngine.AudioSource).CheckCLRTypes((System.Object)ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = DG.Tweening.DOTweenModuleAudio.DOFade(@target, @endValue, @duration);

            // The tween is written into __ret's slot over the first argument, and the returned
            // pointer becomes the new stack top.
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
    }
}
