using UnityEngine;

namespace Framework.SDK
{
    /// <summary>
    /// Entry to the platform SDK. No native SDK is built in, so Init only reports that.
    /// </summary>
    public class SDKManager : MonoSingleton<SDKManager>
    {
        public void Init()
        {
            Debug.Log("SDKManager.Init: no native SDK");
        }
    }
}
