using System;
using System.Reflection;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class DG_Tweening_DOTweenModuleAudio_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {

            // DeclaredOnly limits the search to members declared on DOTweenModuleAudio itself.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(DG.Tweening.DOTweenModuleAudio);

            args = new Type[]{typeof(UnityEngine.AudioSource), typeof(System.Single), typeof(System.Single)};
            // This matches DOFade(AudioSource, float, float) exactly. Any change to that signature
            // makes method null.
            method = type.GetMethod("DOFade", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, DOFade_0);
        }
    }
}
