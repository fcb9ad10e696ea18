using UnityEngine;
using Object = UnityEngine.Object;

namespace Framework
{
    /// <summary>
    /// Loads assets by resource path.
    /// </summary>
    public interface IResourcesManager : IModule
    {
        T LoadAsset<T>(string name) where T : Object;

        /// <summary>
        /// A GameObject is instantiated under parent; other assets come back as loaded.
        /// </summary>
        T LoadAsset<T>(string name, Transform parent) where T : Object;
    }
}
