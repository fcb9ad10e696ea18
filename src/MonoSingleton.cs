using SingletonHelperNamespace;
using UnityEngine;

/// <summary>
/// MonoBehaviour singleton. Instance creates a GameObject named after T under the singleton root
/// and adds T to it; a destroyed instance counts as missing and is created again.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T s_Instance;

    public static T Instance
    {
        get
        {
            // Unity's null check: a destroyed component compares equal to null.
            if (s_Instance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                go.transform.SetParent(SingletonHelper.GetRoot().transform);
                s_Instance = go.AddComponent<T>();
            }
            return s_Instance;
        }
    }
}
