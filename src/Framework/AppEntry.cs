/*
 * Runs application startup in a fixed order. Framework modules come first, then SDK and network
 * setup, then the ILRuntime entry, with the first and last stages timed by TimeManager
 * stopwatches. Shutdown only forwards to the ILRuntime entry.
 */
using Framework.SDK;
using UnityEngine;

namespace Framework
{
    public static class AppEntry
    {
        public static void Startup()
        {
            // Start and end use the same stopwatch slot, so Stop2 times only module registration.
            MonoSingleton<TimeManager>.Instance.StartStopwatch((int)TimeManager.EStops.Stop2, " GameFrameworkEntry.Startup();");
            GameFrameworkEntry.Startup();
            MonoSingleton<TimeManager>.Instance.EndStopwatch((int)TimeManager.EStops.Stop2, "");
            // These run between the two timed stages, so their cost is in neither stopwatch.
            MonoSingleton<SDKManager>.Instance.Init();
            SingletonBase<NetConnected>.Instance.Init();
            MonoSingleton<TimeManager>.Instance.StartStopwatch((int)TimeManager.EStops.Stop3, " ILRuntimeEntry.Instance.Startup();");
            SingletonBase<ILRuntimeEntry>.Instance.Startup();
            MonoSingleton<TimeManager>.Instance.EndStopwatch((int)TimeManager.EStops.Stop3, " ILRuntimeEntry.Instance.Startup();");
        }

        public static void OnDestroy()
        {
            SingletonBase<ILRuntimeEntry>.Instance.OnDestroy();
        }
    }
}
