using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using Debug = UnityEngine.Debug;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;
using static VELBEVEX.HttpUtils;
using Framework.SDK;
using VELBEVEX;


namespace Framework
{
    public class ILRuntimeEntry: SingletonBase<ILRuntimeEntry>
    {
        private AppDomain m_appdomain;
        private MemoryStream fs;
        private MemoryStream p;
        public AppDomain Main { get { return m_appdomain; } }
        public void Startup()
        {
            LoadHotFixAssembly();
        }
        unsafe void LoadHotFixAssembly()
        {
            m_appdomain = new AppDomain();

            byte[] dll = GameFrameworkEntry.GetGameFrameworkModle<IResourcesManager>(this).LoadAsset<TextAsset>("Game_HotFix.dll").bytes;

            fs = new MemoryStream(dll);
            try
            {
                m_appdomain.LoadAssembly(fs, null, new ILRuntime.Mono.Cecil.Pdb.PdbReaderProvider());
            }
            catch
            {
                Debug.LogError("加载热更DLL失败，请确保已经通过VS打开Assets/Samples/ILRuntime/1.6/Demo/HotFix_Project/HotFix_Project.sln编译过热更DLL");
                throw;
            }
            InitializeILRuntime();
            OnHotFixLoaded();
        }
        
        public void OnDestroy()
        {
            Main.Invoke("FrameworkHotfix.AppEntry", "Destroy", null, null);
            if (fs != null)
            {
                fs.Close();
            }
            if (p != null)
            {
                p.Close();
            }
            fs = null;
            p = null;
        }
        //CallHotFixLogicMethod
        void OnHotFixLoaded()
        {
            ILRuntime.CLR.Method.IMethod initMd = m_appdomain.LoadedTypes["Game_HotFix.GameEntry"].GetMethod("Startup", 0, false);
            using (var ctx = m_appdomain.BeginInvoke(initMd))
            {
                ctx.Invoke();
            }
        }

        //Load bytes synchronously with WebRequest
        public static byte[] LoadByteWithWebRequestSync(string path)
        {
            using (UnityWebRequest request = UnityWebRequest.Get(path))
            {
                request.SendWebRequest();
                //联网不可以使用异步等待
                while (!request.isDone){}
                if (request.isHttpError || request.isNetworkError)
                {
                    return null;                
                }
                return request.downloadHandler.data;
            }
        }

        //Show all loaded types
        string[] ILRuntimeTypeList;
        public string[] GetLoadedTypes()
        {
            if(ILRuntimeTypeList != null)
            {
                return ILRuntimeTypeList;
            }
            ILRuntimeTypeList = new string[m_appdomain.LoadedTypes.Count];
            int i = 0;
            foreach(KeyValuePair<string, IType> pair in m_appdomain.LoadedTypes)
            {
                ILRuntimeTypeList[i++] = pair.Key;
            }
            return ILRuntimeTypeList;
        }

        void InitializeILRuntime()
        {
            InitDebug();
            RegisterDelegate();
            InitBinder();
        }

        unsafe void InitDebug()
        {
#if UNITY_EDITOR || DEVELOPMENT_BUILD
            m_appdomain.DebugService.StartDebugService(56000);
#endif
            m_appdomain.RegisterCLRMethodRedirection(typeof(Debug).GetMethod("Log", new Type[] { typeof(object) }), Log_11);
            m_appdomain.RegisterCLRMethodRedirection(typeof(Debug).GetMethod("LogError", new Type[] { typeof(object) }), LogError_11);
        }

        private void InitBinder()
        {
            //这里做一些ILRuntime的注册
            m_appdomain.RegisterCrossBindingAdaptor(new CoroutineAdapter());
            
            m_appdomain.RegisterValueTypeBinder(typeof(Quaternion), new QuaternionBinder());
            m_appdomain.RegisterValueTypeBinder(typeof(Vector2), new Vector2Binder());
            m_appdomain.RegisterValueTypeBinder(typeof(Vector3), new Vector3Binder());

            ILRuntimeHelper.RegisterCrossBindingAdaptor(m_appdomain);

            SetupCLRRedirection();
            
            JsonMapper.RegisterILRuntimeCLRRedirection(m_appdomain);
            
            CLRBindings();
        }

        unsafe void CLRBindings()
        {
            var type = Utility.GetTypeInGameAssemblyByFullName("ILRuntime.Runtime.Generated.CLRBindings");
            if(null == type)
            {
                return;
            }
            var method = type.GetMethod("Initialize");
            if(null == method)
            {
                return;
            }
            method.Invoke(null, new object[] { Main });
        }

        //这里做一些ILRuntime的注册
        unsafe void SetupCLRRedirection()
        {
            SetupCLRRedirection_AddComponent();
            SetupCLRRedirection_GetComponent();
        }
        unsafe void SetupCLRRedirection_AddComponent()
        {
            //使用ILRuntime方式
            foreach (MethodInfo m in typeof(GameObject).GetMethods())
            {
                if (m.Name == "AddComponent" && m.GetGenericArguments().Length == 1)
                {
                    m_appdomain.RegisterCLRMethodRedirection(m, AddComponent);
                }
            }
        }
        unsafe void SetupCLRRedirection_GetComponent()
        {
            //使用ILRuntime方式
            foreach (MethodInfo m in typeof(GameObject).GetMethods())
            {
                if (m.Name == "GetComponent" && m.GetGenericArguments().Length == 1)
                {
                    m_appdomain.RegisterCLRMethodRedirection(m, GetComponent);
                }
            }
        }

        unsafe static StackObject* AddComponent(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            //CLR重定向的说明请看相关文档和教程，这里不多做解释
            ILRuntime.Runtime.Stack.StackObject* ptr_of_this_method;

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            GameObject instance_of_this_method = StackObject.ToObject(ptr_of_this_method, __domain, __mStack) as GameObject;
            if (instance_of_this_method == null)
                throw new System.NullReferenceException();
            __intp.Free(ptr_of_this_method);

            IType[] genericArguments = __method.GenericArguments;
            if (genericArguments != null && genericArguments.Length == 1)
            {
                IType type = genericArguments[0];
                object res;
                if (type is CLRType)
                {
                    //Unity主工程的类不需要任何特殊处理，直接调用Unity接口
                    res = instance_of_this_method.AddComponent(type.TypeForCLR);
                }
                else
                {
                    //热更DLL内的类型比较麻烦。首先我们得自己手动创建实例
                    var ilInstance = new ILTypeInstance(type as ILType, false);//手动创建实例是因为默认方式会new MonoBehaviour，这在Unity里不允许
                    //接下来创建Adapter实例
                    var clrInstance = instance_of_this_method.AddComponent<MonoBehaviourAdapter.Adaptor>();
                    //unity创建的实例并没有热更DLL里面类型的实例，两者需要建立一下关联。
                    clrInstance.ILInstance = ilInstance;//这样当这个CLR实例的方法被调用的时候，我们就可以知道对应的热更DLL里面的实例是哪个了
                    clrInstance.AppDomain = __domain;

                    //这个实例默认创建的CLRInstance不是通过AddComponent出来的有效实例，所以得手动替换
                    ilInstance.CLRInstance = clrInstance;

                    res = clrInstance.ILInstance;//交给ILRuntime的实例应该为ILInstance

                    clrInstance.Awake();//因为Unity调用这个方法的时候ILInstance还没有被赋值，所以这里我们手动调一次
                }

                return ILIntepreter.PushObject(ptr_of_this_method, __mStack, res);
            }

            return __esp;
        }

        unsafe static StackObject* GetComponent(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            //CLR重定向的说明请看相关文档和教程，这里不多做解释
            ILRuntime.Runtime.Stack.StackObject* ptr_of_this_method;

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            GameObject instance_of_this_method = StackObject.ToObject(ptr_of_this_method, __domain, __mStack) as GameObject;
            if (instance_of_this_method == null)
                throw new System.NullReferenceException();

            __intp.Free(ptr_of_this_method);

            IType[] genericArguments = __method.GenericArguments;
            if (genericArguments != null && genericArguments.Length == 1)
            {
                IType type = genericArguments[0];
                object res = null;
                if (type is CLRType)
                {
                    res = instance_of_this_method.GetComponent(type.TypeForCLR);
                }
                else
                {
                    var clrInstances = instance_of_this_method.GetComponents<MonoBehaviourAdapter.Adaptor>();
                    for (int i = 0; i < clrInstances.Length; i++)
                    {
                        var clrInstance = clrInstances[i];
                        if (clrInstance.ILInstance != null)
                        {
                            if (clrInstance.ILInstance.Type == type)
                            {
                                res = clrInstance.ILInstance;
                                break;

                            }
                        }
                    }
                }

                return ILIntepreter.PushObject(ptr_of_this_method, __mStack, res);
            }

            return __esp;
        }

        unsafe static StackObject* Log_11(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ret = ILIntepreter.Minus(__esp, 1);
            StackObject* ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            object __param_1 = typeof(object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            string stackTrace = __domain.DebugService.GetStackTrace(__intp);
            Debug.Log(__param_1 + "\n" + stackTrace);

            return ret;
        }
        unsafe static StackObject* LogError_11(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ret = ILIntepreter.Minus(__esp, 1);
            StackObject* ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            object __param_1 = typeof(object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            string stackTrace = __domain.DebugService.GetStackTrace(__intp);
            Debug.LogError(__param_1 + "\n" + stackTrace);

            return ret;
        }

        unsafe void RegisterDelegate()
        {
            //DelegateManager
            #region Delegate扩展
            m_appdomain.DelegateManager.RegisterDelegateConvertor<System.Action<int>>(action =>
            {
                return new System.Action<int>((a) =>
                {
                    ((System.Action<int>)action)(a);
                });
            });   
            m_appdomain.DelegateManager.RegisterDelegateConvertor<System.Action>(action =>
            {
                return new System.Action(() =>
                {
                    ((System.Action)action)();
                });
            });   
            m_appdomain.DelegateManager.RegisterDelegateConvertor<UnityAction>(act =>
            {
                return new UnityAction(() =>
                {
                    ((Action)act)();
                });
            });
            m_appdomain.DelegateManager.RegisterDelegateConvertor<TweenCallback>(act =>
            {
                return new TweenCallback(() =>
                {
                    ((Action)act)();
                });
            });
            m_appdomain.DelegateManager.RegisterDelegateConvertor<UnityAction<RollVerticalGroup2Item>>(act =>
            {
                return new UnityAction<RollVerticalGroup2Item>((arg0) =>
                {
                    ((Action<RollVerticalGroup2Item>)act)(arg0);
                });
            });
            m_appdomain.DelegateManager.RegisterDelegateConvertor<UnityAction<RollVerticalGroup2Item, GameObject>>(act =>
            {
                return new UnityAction<RollVerticalGroup2Item, GameObject>((arg0, arg1) =>
                {
                    ((Action<RollVerticalGroup2Item, GameObject>)act)(arg0, arg1);
                });
            });
            m_appdomain.DelegateManager.RegisterDelegateConvertor<UnityAction<int>>(act =>
            {
                return new UnityAction<int>((arg0) =>
                {
                    ((Action<int>)act)(arg0);
                });
            });
            m_appdomain.DelegateManager.RegisterMethodDelegate<bool>();
            m_appdomain.DelegateManager.RegisterDelegateConvertor<UnityAction<bool>>(act =>
            {
                return new UnityAction<bool>((arg0) =>
                {
                    ((Action<bool>)act)(arg0);
                });
            });
            m_appdomain.DelegateManager.RegisterDelegateConvertor<UnityAction<SDKMsg>>(act =>
            {
                return new UnityAction<SDKMsg>((arg0) =>
                {
                    ((Action<SDKMsg>)act)(arg0);
                });
            });
            #endregion
            #region Tween委托
            m_appdomain.DelegateManager.RegisterDelegateConvertor<DG.Tweening.Core.DOGetter<UnityEngine.Vector2>>((del) =>
            {
                return new DG.Tweening.Core.DOGetter<UnityEngine.Vector2>(() =>
                {
                    return ((System.Func<UnityEngine.Vector2>)del)();
                });
            });
            m_appdomain.DelegateManager.RegisterDelegateConvertor<DG.Tweening.Core.DOSetter<UnityEngine.Vector2>>((del) =>
            {
                return new DG.Tweening.Core.DOSetter<UnityEngine.Vector2>((pNewValue) =>
                {
                    ((System.Action<UnityEngine.Vector2>)del)(pNewValue);
                });
            });
            m_appdomain.DelegateManager.RegisterDelegateConvertor<HttpHandle<UnityWebRequest>>((act) => 
            {
                return new HttpHandle<UnityWebRequest>((request) =>
                {
                    ((Action<UnityWebRequest>)act)(request);
                });
            });
            m_appdomain.DelegateManager.RegisterDelegateConvertor<UnityAction<long>>(act => 
            {
                return new UnityAction<long>((arg0) => 
                {
                    ((Action<long>)act)(arg0);
                });
            });
            #endregion
            //MethodDelegate
            m_appdomain.DelegateManager.RegisterMethodDelegate<System.Int32>();
            m_appdomain.DelegateManager.RegisterMethodDelegate<RollVerticalGroup2Item, GameObject>();
            m_appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.UI.Button>();
            m_appdomain.DelegateManager.RegisterMethodDelegate<ILRuntime.Runtime.Intepreter.ILTypeInstance>();
            m_appdomain.DelegateManager.RegisterMethodDelegate<RollVerticalGroup2Item>();
            m_appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.UI.Text>();
            m_appdomain.DelegateManager.RegisterMethodDelegate<SDKMsg>();
            //Func
            m_appdomain.DelegateManager.RegisterFunctionDelegate<ILRuntime.Runtime.Intepreter.ILTypeInstance, System.Boolean>();
            m_appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.AsyncOperation>();
            m_appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.Networking.UnityWebRequest>();
            m_appdomain.DelegateManager.RegisterMethodDelegate<System.String>();
            m_appdomain.DelegateManager.RegisterMethodDelegate<System.Byte[]>();
            m_appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.UI.Image>();
            m_appdomain.DelegateManager.RegisterMethodDelegate<System.UInt64>();
            m_appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.Vector2>();
            m_appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.Vector2>();
            m_appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.UI.Image>();
            m_appdomain.DelegateManager.RegisterMethodDelegate<long>();
        }
    }
}
