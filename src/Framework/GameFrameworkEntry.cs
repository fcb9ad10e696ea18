/*
 * Keeps a registry of module instances and resolves them by type. Modules go into a list in
 * registration order. GetModel scans that list for the first instance of the requested type and
 * caches it in a dictionary keyed by that type, so later lookups skip the scan. Startup registers
 * the resource manager and the object pool.
 */
using System;
using System.Collections.Generic;
using VELBEVEX;
using UnityEngine;

namespace Framework
{
    public static class GameFrameworkEntry
    {
        private static readonly List<IModule> s_GameModel = new List<IModule>();
        private static readonly Dictionary<Type, IModule> s_GameFindModel = new Dictionary<Type, IModule>();

        //在默认域使用
        public static void RegisterModel<T>() where T : class, IModule, new()
        {
            s_GameModel.Add(new T());
        }

        //适配ILRUntime使用
        public static void RegisterModel<T>(T model) where T : class, IModule
        {
            s_GameModel.Add(model);
        }

        public static T GetModel<T>() where T : class, IModule
        {
            Type type = typeof(T);
            if (s_GameFindModel.TryGetValue(type, out IModule module))
            {
                return module as T;
            }

            // Find returns the first match, so if two registered modules both satisfy T, the
            // earlier one wins and is cached.
            module = s_GameModel.Find(a => a is T);
            if (module != null)
            {
                s_GameFindModel.Add(type, module);
                return module as T;
            }

            // A miss returns null and is not cached, so a module registered later can still be
            // found.
            return default;
        }


        /// <summary>
        /// The receiver is ignored.
        /// </summary>
        public static T GetGameFrameworkModle<T>(this object m) where T : class, IModule
        {
            return GetModel<T>();
        }

        public static void Startup()
        {
            RegisterModel<ResourcesManager>();
            RegisterModel<GameObjectPool>();
        }
    }
}
