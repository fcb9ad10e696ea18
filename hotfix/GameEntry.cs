using UnityEngine;

namespace Game_HotFix
{
    /// <summary>
    /// Entry of the hot-fix assembly: ILRuntimeEntry calls Startup once the assembly is loaded.
    /// </summary>
    public static class GameEntry
    {
        public static void Startup()
        {
            Debug.Log("Hot-fix started");
            EventManager.Instance.AddListener<int>(GameEventType.GM, (int code) =>
            {
                Debug.Log("Hot-fix got GM code " + code);
            });
        }
    }
}

namespace FrameworkHotfix
{
    /// <summary>
    /// AppEntry.OnDestroy calls Destroy through ILRuntimeEntry when the game shuts down.
    /// </summary>
    public static class AppEntry
    {
        public static void Destroy()
        {
            Debug.Log("Hot-fix AppEntry.Destroy ran");
        }
    }
}
