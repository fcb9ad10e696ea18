/*
 * Registers ILRuntime CLR bindings. Before the first scene loads, Initialize is handed to
 * CLRBindingUtils as a callback. Given an AppDomain, it registers the DOTween audio and
 * ToolsUIFloating method redirections and caches the value-type binders for Vector3 and Vector2.
 * Shutdown clears those cached binders.
 */
using System;

namespace ILRuntime.Runtime.Generated
{
    class CLRBindings
    {


        /// <summary>
        /// 初始化ILRuntime的CLR绑定，请将本方法的调用放在热更DLL被加载之前
        /// </summary>
        [UnityEngine.RuntimeInitializeOnLoadMethod(UnityEngine.RuntimeInitializeLoadType.BeforeSceneLoad)]
        static private void RegisterBindingAction()
        {
            // Initialize is passed as a callback, not called, because it needs an AppDomain.
            ILRuntime.Runtime.CLRBinding.CLRBindingUtils.RegisterBindingAction(Initialize);
        }


        public static void Initialize(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            DG_Tweening_DOTweenModuleAudio_Binding.Register(app);
            ToolsUIFloating_Binding.Register(app);

            // The as cast leaves the field null when the type's binder is not a ValueTypeBinder
            // for Vector3.
            s_UnityEngine_Vector3_Binding_Binder = ((ILRuntime.CLR.TypeSystem.CLRType)app.GetType(typeof(UnityEngine.Vector3))).ValueTypeBinder as ILRuntime.Runtime.Enviorment.ValueTypeBinder<UnityEngine.Vector3>;
            s_UnityEngine_Vector2_Binding_Binder = ((ILRuntime.CLR.TypeSystem.CLRType)app.GetType(typeof(UnityEngine.Vector2))).ValueTypeBinder as ILRuntime.Runtime.Enviorment.ValueTypeBinder<UnityEngine.Vector2>;
        }

        /// <summary>
        /// 释放场景中由CLR绑定所生成的MonoBehaviour，请在引用热更DLL的场景释放前进行调用
        /// </summary>
        /// <param name="app"></param>
        public static void Shutdown(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            s_UnityEngine_Vector3_Binding_Binder = null;
            s_UnityEngine_Vector2_Binding_Binder = null;
        }

        /// <summary>
        /// These binders are shared by binding code in this assembly; they are null before
        /// Initialize and after Shutdown.
        /// </summary>
        internal static ILRuntime.Runtime.Enviorment.ValueTypeBinder<UnityEngine.Vector3> s_UnityEngine_Vector3_Binding_Binder;
        internal static ILRuntime.Runtime.Enviorment.ValueTypeBinder<UnityEngine.Vector2> s_UnityEngine_Vector2_Binding_Binder;
    }
}
