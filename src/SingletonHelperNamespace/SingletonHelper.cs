/*
 * Lazily creates a single root GameObject that survives scene loads and returns it; Unity's null
 * check recreates it if destroyed.
 */
using UnityEngine;

namespace SingletonHelperNamespace
{
    public static class SingletonHelper
    {
        private static GameObject _root;

        public static GameObject GetRoot()
        {
            if (null == _root)
            {
                _root = new GameObject("MonoSingletonRoot");
                MonoBehaviour.DontDestroyOnLoad(_root);
            }
            return _root;
        }
    }
}
