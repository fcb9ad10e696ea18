/*
 * Extension helpers shared across the game. The Delay overloads queue callbacks on the
 * Framework.TimeManager singleton and return a task ID, which CancelDelay later passes back to
 * remove the task. Other groups reset Transform and RectTransform values and wrap File calls so
 * that a missing file counts as a normal result. The rest pick random or weighted items through
 * VELBEVEX.Common and give bounds-checked access and in-place filtering for arrays, lists and
 * dictionaries.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;

/// <summary>
/// 公用逻辑拓展函数
/// </summary>
public static class Utils
{
    /// <summary>
    ///  延迟执行
    /// time 时间
    /// callback 回调
    /// </summary>
    public static ulong Delay(this object obj, float time, Action callback)
    {
        // Returns the TimeManager task ID; keep it if the callback may need cancelling through
        // CancelDelay.
        return MonoSingleton<Framework.TimeManager>.Instance.AddTask(callback, time);
    }
    /// <summary>
    /// 延迟执行单帧
    /// </summary>
    public static ulong Delay(this object obj, Action callback)
    {
        // Schedules with a fixed delay of 0.005 rather than a time supplied by the caller.
        return MonoSingleton<Framework.TimeManager>.Instance.AddTask(callback, 0.005D);
    }
    /// <summary>
    /// 延迟执行
    /// time 时间
    /// callback 回调
    /// </summary>
    public static ulong Delay(this object obj, Action callback, float time)
    {
        return MonoSingleton<Framework.TimeManager>.Instance.AddTask(callback, time);
    }

    /// <summary>
    /// taskID is the value returned by one of the Delay overloads.
    /// </summary>
    public static bool CancelDelay(this object obj, ulong taskID)
    {
        return MonoSingleton<Framework.TimeManager>.Instance.DelTask(taskID);
    }

    public static void SetEffectLayer(this ParticleSystem effect, int layerIndex)
    {
        // Collects renderers on this object and its children; with the default
        // GetComponentsInChildren argument, inactive children are skipped.
        ParticleSystemRenderer[] effect_renders = effect.GetComponentsInChildren<ParticleSystemRenderer>();
        foreach (var render in effect_renders)
        {
            render.sortingOrder = layerIndex;
        }
    }

    /// <summary>
    /// 重置Transform参数(position,rotation,localscale)
    /// </summary>
    public static Transform Reset(this Transform transform)
    {
        // Position and rotation are reset in world space, but scale can only be set locally, so
        // localScale is used for it.
        transform.ResetPosition();
        transform.ResetRotation();
        transform.ResetLocalScale();
        return transform;
    }

    /// <summary>
    /// 重置Transform参数(localposition,localrotation,localscale)
    /// </summary>
    public static Transform ResetLocal(this Transform transform)
    {
        transform.ResetLocalPosition();
        transform.ResetLocalRotation();
        transform.ResetLocalScale();
        return transform;
    }
    /// <summary>
    /// 重置Transform参数(position)
    /// </summary>
    public static void ResetPosition(this Transform transform)
    {
        transform.position = Vector3.zero;
    }
    /// <summary>
    /// 重置Transform参数(rotation)
    /// </summary>
    public static void ResetRotation(this Transform transform)
    {
        transform.rotation = Quaternion.identity;
    }
    /// <summary>
    /// 重置Transform参数(localposition)
    /// </summary>
    public static void ResetLocalPosition(this Transform transform)
    {
        transform.localPosition = Vector3.zero;
    }
    /// <summary>
    /// 重置Transform参数(localrotation)
    /// </summary>
    public static void ResetLocalRotation(this Transform transform)
    {
        transform.localRotation = Quaternion.identity;
    }
    /// <summary>
    /// 重置Transform参数(localscale)
    /// </summary>
    public static void ResetLocalScale(this Transform transform)
    {
        transform.localScale = Vector3.one;
    }

    public static int GetInt(this string content)
    {
        // Strips every non-digit, so "a12b3" becomes "123" and "-5" becomes "5". When no digits
        // remain, or the value is beyond int range, TryParse fails and the result stays 0.
        string needContent = System.Text.RegularExpressions.Regex.Replace(content, "[^0-9]+", "");
        int number = 0;
        int.TryParse(needContent, out number);
        return number;
    }


    /// <summary>
    /// 根据路径创建文件，写入内容
    /// </summary>
    /// <param name="fileName">文件路径</param>
    /// <param name="data">文件内容：byte[]</param>
    /// <return>成功时返回文件路径，失败时返回null</return>
    public static string CreateFile(string fileName, byte[] data)
    {
        try
        {
            // The folder is checked only when the file is missing, since an existing file implies
            // its folder exists. WriteAllBytes then overwrites any existing content.
            if (!File.Exists(fileName))
            {
                string path_dir = System.IO.Path.GetDirectoryName(fileName);
                if (!string.IsNullOrEmpty(path_dir) && !Directory.Exists(path_dir))
                {
                    Directory.CreateDirectory(path_dir);
                }
            }
            File.WriteAllBytes(fileName, data);
            return fileName;
        }
        catch (Exception e)
        {
            Debug.Log("FileWrite Error: " + e.Message);
            return null;
        }
    }

    /// <summary>
    /// 读取文件信息
    /// </summary>
    /// <param name="fileName">文件路径</param>
    public static string ReadFile(string fileName)
    {
        // A missing file is treated as empty content rather than as an error.
        if (!File.Exists(fileName))
        {
            return "";
        }
        return File.ReadAllText(fileName);
    }


    public static byte[] ReadFileBytes(string fileName)
    {
        // Unlike ReadFile, a missing file yields null here, so callers must check for null.
        if (!File.Exists(fileName))
        {
            return null;
        }
        return File.ReadAllBytes(fileName);
    }

    /// <summary>
    /// 删除文件
    /// </summary>
    /// <param name="fileName">文件路径</param>
    public static void ClearFile(string fileName)
    {
        // Deleting a file that is not there does nothing and raises no error.
        if (!File.Exists(fileName))
        {
            return;
        }
        File.Delete(fileName);
    }

    /// <summary>
    /// 将anchorMax和anchorMin设置为0和1，sizeDelta设置为0，重置RectTransform的位置和大小
    /// </summary>
    public static void SetAnchor(this RectTransform rt)
    {
        rt.anchorMin = Vector2.zero;
        rt.anchorMax = new Vector2(1, 1);
        // A centred pivot with zero size delta and zero anchored position makes the rect fill its
        // parent exactly, z included.
        rt.pivot = new Vector2(0.5f, 0.5f);
        rt.sizeDelta = Vector2.zero;
        rt.anchoredPosition3D = Vector3.zero;
    }

    public static bool RandomProResult(this int pro)
    {
        return VELBEVEX.Common.RandomProResult(pro, 10000);
    }

    public static T RandomDrawing<T>(this T[] list, int count = 0) where T : class, VELBEVEX.IWeight
    {
        if (list == null || list.Length == 0)
        {
            return null;
        }
        int weight = 0;
        // Only the first count items take part when count is between 1 and the length; otherwise
        // every item does.
        int len = (count > 0 && count <= list.Length) ? count : list.Length;

        for (int i = 0; i < len; i++)
        {
            weight += list[i].Weight;
        }

        // The total is replaced by a value drawn from VELBEVEX.Common.Random, and the first item
        // whose running weight sum exceeds that value is picked. With weights 2, 3 and 5 and a
        // draw of 4, the sums are 2 and then 5, so the second item wins.
        weight = VELBEVEX.Common.Random(weight);

        int weightSum = 0;
        for (int i = 0; i < len; i++)
        {
            weightSum += list[i].Weight;
            if (weightSum > weight)
            {
                return list[i];
            }
        }
        // Reached only when no running sum exceeds the drawn value.
        return null;
    }

    public static T RandomDrawing<T>(this List<T> list) where T : class, VELBEVEX.IWeight
    {
        if (list == null || list.Count == 0)
        {
            return null;
        }

        int weight = 0;
        for (int i = 0; i < list.Count; i++)
        {
            weight += list[i].Weight;
        }

        // Same running-sum pick as the array overload, but over the whole list.
        weight = VELBEVEX.Common.Random(weight);

        int weightSum = 0;
        for (int i = 0; i < list.Count; i++)
        {
            weightSum += list[i].Weight;
            if (weightSum > weight)
            {
                return list[i];
            }
        }

        return null;
    }

    public static T RandomNext<T>(this List<T> list)
    {
        // An empty list yields default(T), which cannot be told apart from a stored default
        // element.
        if (list.Count == 0)
        {
            return default(T);
        }
        return list[VELBEVEX.Common.Random(list.Count)];
    }

    public static T RandomNext<T>(this T[] arrs)
    {
        if (arrs.Length == 0)
        {
            return default(T);
        }
        return arrs[VELBEVEX.Common.Random(arrs.Length)];
    }

    public static void Swap<T>(this T[] list, int idx1, int idx2)
    {
        // Out-of-range indices leave the array untouched and give no signal.
        if (idx1 < 0 || idx2 < 0 || idx1 >= list.Length || idx2 >= list.Length)
        {
            return;
        }
        T t = list[idx1];
        list[idx1] = list[idx2];
        list[idx2] = t;
    }

    public static void Swap<T>(this List<T> list, int idx1, int idx2)
    {
        if (idx1 < 0 || idx2 < 0 || idx1 >= list.Count || idx2 >= list.Count)
        {
            return;
        }
        T t = list[idx1];
        list[idx1] = list[idx2];
        list[idx2] = t;
    }

    public static void Release<T>(this List<T> list)
    {
        // A null list is ignored; any other list is handed to ListPool<T>.Release.
        if (list != null)
        {
            ListPool<T>.Release(list);
        }
    }

    public static T GetByID<T>(this T[] arr, int id)
    {
        // id is a zero-based index; a null array or an out-of-range id gives default(T).
        if (CheckeID(arr, id))
        {
            return arr[id];
        }
        return default(T);
    }

    public static T GetByID<T>(this List<T> arr, int id)
    {
        if (CheckeID(arr, id))
        {
            return arr[id];
        }
        return default(T);
    }

    public static T1 GetByID<T, T1>(this Dictionary<T, T1> dic, T id)
    {
        // Calling ContainsKey before the indexer avoids the KeyNotFoundException that a plain
        // lookup throws for a missing key.
        if (dic.ContainsKey(id))
        {
            return dic[id];
        }
        return default(T1);
    }

    public static bool CheckeID<T>(this List<T> arr, int id)
    {
        if (arr == null || id < 0 || arr.Count <= id)
        {
            return false;
        }
        return true;
    }

    public static bool CheckeID<T>(this T[] arr, int id)
    {
        if (arr == null || id < 0 || arr.Length <= id)
        {
            return false;
        }
        return true;
    }

    public static bool CheckeID<T, T1>(this Dictionary<T, T1> dic, T id)
    {
        if (dic == null || !dic.ContainsKey(id))
        {
            return false;
        }
        return true;
    }

    public static bool HasData<T>(this List<T> arr)
    {
        if (arr == null || arr.Count == 0)
        {
            return false;
        }
        return true;
    }

    public static void CopyTo<T>(this List<T> arr, List<T> list)
    {
        // A null source empties the target, if there is one, so the target mirrors the source in
        // either case.
        if (arr == null)
        {
            if (list != null)
            {
                list.Clear();
            }
            return;
        }
        // Elements are copied by assignment, so items of a reference type are shared with the
        // source list.
        list.Clear();
        for (int i = 0; i < arr.Count; i++)
        {
            list.Add(arr[i]);
        }
    }

    public static void RemoveFunc<T>(this List<T> list, Func<T, bool> func)
    {
        if (list == null)
        {
            return;
        }

        //类似List.RemoveAll：以删除需求为前提，遍历List中每项element，满足删除的条件移动到index=i 的位置
        int count = list.Count;
        // Kept items are passed over until the first match, and then the list is compacted. offset
        // is the write slot, each later survivor moves down into it, and one RemoveRange cuts off
        // the leftover tail. Example: removing evens from [1,2,3,4] matches at i=1, moves 3 into
        // slot 1, skips 4, then removes 2 items from slot 2, leaving [1,3] in order.
        for (int i = 0; i < count; i++)
        {
            if (func(list[i]))
            {
                int offset = i++;
                for (; i < count; ++i)
                {
                    if (!func(list[i]))
                    {
                        list[offset++] = list[i];
                    }
                }
                list.RemoveRange(offset, count - offset);
                // The inner loop has already reached the end, so the outer loop must stop here.
                break;
            }
        }
    }

    public static void RemoveFunc<T>(this List<T> list, Func<T, bool> func, Action<T> OnInvoke)
    {
        if (list == null)
        {
            return;
        }

        //类似List.RemoveAll：以删除需求为前提，遍历List中每项element，满足删除的条件移动到index=i 的位置
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            if (func(list[i]))
            {
                // OnInvoke receives each removed item in its original order, before RemoveRange
                // shrinks the list.
                OnInvoke(list[i]);
                int offset = i++;
                for (; i < count; ++i)
                {
                    if (!func(list[i]))
                    {
                        list[offset++] = list[i];
                    }
                    else
                    {
                        OnInvoke(list[i]);
                    }
                }
                list.RemoveRange(offset, count - offset);
                break;
            }
        }
    }

}
