using System;

namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Binding class names encode the bound CLR type: dots become underscores and _1 or _2 gives
    /// the generic arity. For example, Dictionary_2_String_Int32 is Dictionary&lt;string, int&gt;.
    /// </summary>
    class CLRBindings
    {


        /// <summary>
        /// 初始化ILRuntime的CLR绑定，请将本方法的调用放在热更DLL被加载之前
        /// </summary>
        [UnityEngine.RuntimeInitializeOnLoadMethod(UnityEngine.RuntimeInitializeLoadType.BeforeSceneLoad)]
        static private void RegisterBindingAction()
        {
            // This runs before the first scene loads and only hands Initialize to ILRuntime. The
            // bindings are installed later, when ILRuntime calls Initialize with an AppDomain.
            ILRuntime.Runtime.CLRBinding.CLRBindingUtils.RegisterBindingAction(Initialize);
        }


        /// <summary>
        /// Each Register call installs fast paths for one closed CLR type on app. Calls from
        /// scripts into a type missing from this list still work, but go through reflection.
        /// Binding a new type means adding its Register call here.
        /// </summary>
        public static void Initialize(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            System_Single_Binding.Register(app);
            System_String_Binding.Register(app);
            System_Char_Binding.Register(app);
            UnityEngine_Debug_Binding.Register(app);
            System_Int32_Binding.Register(app);
            System_Collections_Generic_List_1_String_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Int32_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_Int32_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_String_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_List_1_Int32_Binding.Register(app);
            System_Collections_Generic_List_1_Int32_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_List_1_Int32_Binding.Register(app);
            // ILTypeInstance stands in for any script-defined type, so this one binding covers
            // lists of lists of every script class.
            System_Collections_Generic_List_1_List_1_ILTypeInstance_Binding.Register(app);
            System_Collections_Generic_List_1_ILTypeInstance_Binding.Register(app);
            UnityEngine_Vector3_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_Dictionary_2_Int32_List_1_Int32_Binding.Register(app);
            System_Int32_Array_Binding.Register(app);
            MonoSingleton_1_MonoManager_Binding.Register(app);
            MonoManager_Binding.Register(app);
            LitJson_JsonMapper_Binding.Register(app);
            System_Text_Encoding_Binding.Register(app);
            Utils_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_List_1_Delegate_Binding.Register(app);
            System_Collections_Generic_List_1_Delegate_Binding.Register(app);
            System_Object_Binding.Register(app);
            System_Action_Binding.Register(app);
            System_Action_1_Int32_Binding.Register(app);
            // Members reached through SingletonBase<T> belong to the closed generic base, so each
            // singleton has a binding for SingletonBase<T> next to its own.
            SingletonBase_1_ILRuntimeEntry_Binding.Register(app);
            Framework_ILRuntimeEntry_Binding.Register(app);
            System_Type_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Type_Binding.Register(app);
            System_Collections_Generic_List_1_Type_Binding.Register(app);
            System_Text_StringBuilder_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_Type_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Type_Int32_Binding.Register(app);
            System_Enum_Binding.Register(app);
            System_Array_Binding.Register(app);
            System_Collections_IEnumerator_Binding.Register(app);
            System_IDisposable_Binding.Register(app);
            System_Collections_Generic_HashSet_1_Type_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Type_ILTypeInstance_Binding.Register(app);
            UnityEngine_Object_Binding.Register(app);
            UnityEngine_GameObject_Binding.Register(app);
            UnityEngine_Transform_Binding.Register(app);
            SingletonBase_1_NetConnected_Binding.Register(app);
            Framework_NetConnected_Binding.Register(app);
            GameConst_Binding.Register(app);
            Framework_GameFrameworkEntry_Binding.Register(app);
            System_Reflection_MemberInfo_Binding.Register(app);
            Framework_IResourcesManager_Binding.Register(app);
            System_Activator_Binding.Register(app);
            UnityEngine_Camera_Binding.Register(app);
            UnityEngine_Component_Binding.Register(app);
            SingletonBase_1_EventManager_Binding.Register(app);
            EventManager_Binding.Register(app);
            Framework_PrefabRefrence_Binding.Register(app);
            UnityEngine_UI_Text_Binding.Register(app);
            UnityEngine_Time_Binding.Register(app);
            LH_UseNamespaceUtilsExten_Binding.Register(app);
            System_DateTime_Binding.Register(app);
            System_TimeSpan_Binding.Register(app);
            System_Convert_Binding.Register(app);
            System_ArgumentOutOfRangeException_Binding.Register(app);
            System_Random_Binding.Register(app);
            System_Security_Cryptography_RijndaelManaged_Binding.Register(app);
            System_Security_Cryptography_SymmetricAlgorithm_Binding.Register(app);
            System_Security_Cryptography_ICryptoTransform_Binding.Register(app);
            UnityEngine_UI_Button_Binding.Register(app);
            UnityEngine_Events_UnityEvent_Binding.Register(app);
            MonoSingleton_1_TimeManager_Binding.Register(app);
            Framework_TimeManager_Binding.Register(app);
            UnityEngine_Resources_Binding.Register(app);
            UnityEngine_TextAsset_Binding.Register(app);
            System_IO_StringReader_Binding.Register(app);
            Newtonsoft_Json_JsonTextReader_Binding.Register(app);
            Newtonsoft_Json_Linq_JToken_Binding.Register(app);
            System_IO_TextReader_Binding.Register(app);
            Newtonsoft_Json_JsonReader_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_ILTypeInstance_Binding.Register(app);
            // foreach over a dictionary uses its nested Enumerator and KeyValuePair types, which
            // are bound separately from the dictionary itself.
            System_Collections_Generic_Dictionary_2_String_ILTypeInstance_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_String_ILTypeInstance_Binding.Register(app);
            Newtonsoft_Json_Linq_JObject_Binding.Register(app);
            System_Collections_Generic_IEnumerable_1_JToken_Binding.Register(app);
            System_Collections_Generic_IEnumerator_1_JToken_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_ILTypeInstance_Binding.Register(app);
            UnityEngine_Application_Binding.Register(app);
            Framework_SDK_SDKMsg_Binding.Register(app);
            System_Action_1_Boolean_Binding.Register(app);
            System_Boolean_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_ILTypeInstance_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_Int32_ILTypeInstance_Binding.Register(app);
            System_Collections_Generic_HashSet_1_Int32_Binding.Register(app);
            System_Collections_Generic_Queue_1_AudioSource_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_AudioClip_Binding.Register(app);
            System_Collections_Generic_List_1_AudioSource_Binding.Register(app);
            System_Collections_Generic_List_1_AudioSource_Binding_Enumerator_Binding.Register(app);
            UnityEngine_AudioSource_Binding.Register(app);
            DG_Tweening_DOTweenModuleAudio_Binding.Register(app);
            DG_Tweening_Tween_Binding.Register(app);
            UnityEngine_AudioClip_Binding.Register(app);
            LH_Timers_Timer_Binding.Register(app);
            LitJson_JsonData_Binding.Register(app);
            LH_HttpUtils_Binding.Register(app);
            UnityEngine_Networking_UnityWebRequest_Binding.Register(app);
            UnityEngine_Networking_DownloadHandler_Binding.Register(app);
            System_Int64_Binding.Register(app);
            UnityEngine_AsyncOperation_Binding.Register(app);
            System_Action_1_String_Binding.Register(app);
            System_Action_1_UnityWebRequest_Binding.Register(app);
            UnityEngine_Networking_UploadHandlerRaw_Binding.Register(app);
            UnityEngine_Networking_DownloadHandlerBuffer_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_Action_1_SDKMsg_Binding.Register(app);
            MonoSingleton_1_SDKManager_Binding.Register(app);
            Framework_SDK_SDKManager_Binding.Register(app);
            System_Action_1_SDKMsg_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_Dictionary_2_Int32_ILTypeInstance_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_List_1_ILTypeInstance_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_Dictionary_2_Int32_ILTypeInstance_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_Int32_Dictionary_2_Int32_ILTypeInstance_Binding.Register(app);
            RollVerticalGroup2Item_Binding.Register(app);
            System_Linq_Enumerable_Binding.Register(app);
            System_Collections_Generic_List_1_Button_Binding.Register(app);
            System_Collections_Generic_List_1_Text_Binding.Register(app);
            UnityEngine_UI_Selectable_Binding.Register(app);
            DG_Tweening_DOTween_Binding.Register(app);
            DG_Tweening_TweenSettingsExtensions_Binding.Register(app);
            UnityEngine_RectTransform_Binding.Register(app);
            DG_Tweening_DOTweenModuleUI_Binding.Register(app);
            UnityEngine_UI_Image_Binding.Register(app);
            DG_Tweening_TweenExtensions_Binding.Register(app);
            UnityEngine_UI_Slider_Binding.Register(app);
            UnityEngine_Vector2_Binding.Register(app);
            UnityEngine_Canvas_Binding.Register(app);
            UnityEngine_UI_Graphic_Binding.Register(app);
            UnityEngine_UI_LayoutGroup_Binding.Register(app);
            UnityEngine_RectOffset_Binding.Register(app);
            UnityEngine_CanvasGroup_Binding.Register(app);
            SingletonBase_1_ToolsUIFloating_Binding.Register(app);
            ToolsUIFloating_Binding.Register(app);
            System_Collections_Generic_Stack_1_Image_Binding.Register(app);
            UIUpAndDownMove_Binding.Register(app);
            UnityEngine_Quaternion_Binding.Register(app);
            DG_Tweening_ShortcutExtensions_Binding.Register(app);
            System_Math_Binding.Register(app);
            UnityEngine_UI_ScrollRect_Binding.Register(app);
            System_Globalization_DateTimeFormatInfo_Binding.Register(app);
            UITurntable_Binding.Register(app);
            UnityEngine_Mathf_Binding.Register(app);
            System_Collections_Generic_List_1_VerticalLayoutGroup_Binding.Register(app);
            System_Collections_Generic_Stack_1_ILTypeInstance_Binding.Register(app);
            System_Double_Binding.Register(app);
            UnityEngine_UI_HorizontalOrVerticalLayoutGroup_Binding.Register(app);
            RollVerticalGroup2_Binding.Register(app);
            LH_SemctlBool_Binding.Register(app);
            System_Collections_Generic_List_1_SemctlBool_Binding.Register(app);
            System_Collections_Generic_Stack_1_StringBuilder_Binding.Register(app);
            System_Action_1_StringBuilder_Binding.Register(app);


            // This caches the Vector3 and Vector2 value-type binders of this app. The as cast
            // leaves the field null when app has no binder of that exact type.
            s_UnityEngine_Vector3_Binding_Binder = ((ILRuntime.CLR.TypeSystem.CLRType)app.GetType(typeof(UnityEngine.Vector3))).ValueTypeBinder as ILRuntime.Runtime.Enviorment.ValueTypeBinder<UnityEngine.Vector3>;
            s_UnityEngine_Vector2_Binding_Binder = ((ILRuntime.CLR.TypeSystem.CLRType)app.GetType(typeof(UnityEngine.Vector2))).ValueTypeBinder as ILRuntime.Runtime.Enviorment.ValueTypeBinder<UnityEngine.Vector2>;
        }

        /// <summary>
        /// 释放场景中由CLR绑定所生成的MonoBehaviour，请在引用热更DLL的场景释放前进行调用
        /// </summary>
        /// <param name="app"></param>
        public static void Shutdown(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Only the cached binders are released. The redirections registered on app are left in
            // place.
            s_UnityEngine_Vector3_Binding_Binder = null;
            s_UnityEngine_Vector2_Binding_Binder = null;
        }

        /// <summary>
        /// These are static, so they hold the binders from the most recent Initialize. An AppDomain
        /// initialized later replaces them for every caller.
        /// </summary>
        internal static ILRuntime.Runtime.Enviorment.ValueTypeBinder<UnityEngine.Vector3> s_UnityEngine_Vector3_Binding_Binder;
        internal static ILRuntime.Runtime.Enviorment.ValueTypeBinder<UnityEngine.Vector2> s_UnityEngine_Vector2_Binding_Binder;
    }
}
