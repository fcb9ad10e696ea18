/*
 * Registers an ILRuntime cross-binding adaptor for each type in CrossBindingList. It builds each
 * adaptor class name by convention and creates the instance from that name.
 */
using System;
using System.Collections.Generic;
using ILRuntime.CLR.TypeSystem;
using UnityEngine;

namespace Framework
{
    public static class ILRuntimeHelper
    {
        public static List<Type> CrossBindingList = new List<Type>
        {
            typeof(IModule)
        };

        public static void RegisterCrossBindingAdaptor(ILRuntime.Runtime.Enviorment.AppDomain appdomain)
        {
            var sb = StringPool.GetStringBuilder();
            for (int i = 0; i < CrossBindingList.Count; i++)
            {
                sb.Append("Adapter.");
                // Name has no namespace, so for IModule the result is "Adapter.IModuleAdapter".
                sb.Append(CrossBindingList[i].Name);
                sb.Append("Adapter");
                appdomain.RegisterCrossBindingAdaptor(
                    Utility.CreateInstance(sb.ToString()) as ILRuntime.Runtime.Enviorment.CrossBindingAdaptor);
                // Clearing lets the same builder produce the next name from empty.
                sb.Clear();
            }

            StringPool.Release(sb);
        }
    }
}
