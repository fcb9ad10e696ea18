/*
 * Runs UnityWebRequest GET and JSON POST calls as coroutines on the MonoManager singleton, so
 * callers pass callbacks instead of yielding. Each coroutine checks isDone once per frame, then
 * sends the result through Internal_CheckError, which logs network and HTTP errors. Requests sit
 * in using blocks, so a request handed to a callback is disposed once that callback returns and
 * must be read inside it.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

namespace VELBEVEX
{
    public class HttpUtils
    {
        /// <summary>
        /// 请求，获取字节流
        /// </summary>
        /// <param name="url"></param>
        /// <param name="completed"></param>
        public static void GetBytes(string url, Action<byte[]> completed)
        {
            MonoSingleton<MonoManager>.Instance.StartCoroutine(GetBytesEx(url, completed));
        }

        /// <summary>
        /// Calls completed with the downloaded bytes on success, or with null after logging the
        /// error; completed is invoked without a null check.
        /// </summary>
        public static IEnumerator GetBytesEx(string url, Action<byte[]> completed)
        {
            using (UnityWebRequest request = new UnityWebRequest(url))
            {
                // UnityWebRequest.timeout is counted in seconds.
                request.timeout = 3000;//超时时间
                request.downloadHandler = new DownloadHandlerBuffer();
                request.SendWebRequest(); // 发送请求
                //等待加载
                while (!request.isDone) yield return null;
                if (!Internal_CheckError(request))
                {
                    completed(request.downloadHandler.data);
                }
                else
                {
                    Debug.Log(request.error);
                    completed(null);
                }
            }
        }

        public static void Get(string path, Action<UnityWebRequest> completed, Action<string> onError = null)
        {
            MonoSingleton<MonoManager>.Instance.StartCoroutine(Internal_Get(path, completed, onError));
        }

        private static IEnumerator Internal_Get(string path, Action<UnityWebRequest> completed, Action<string> onError = null)
        {
            using (UnityWebRequest request = UnityWebRequest.Get(path))
            {
                request.SendWebRequest(); // 发送请求
                //等待加载
                while (!request.isDone) yield return null;
                // On failure only onError gets the message; completed is not called.
                if (Internal_CheckError(request))
                {
                    onError?.Invoke(request.error);
                    yield break;
                }
                completed?.Invoke(request);
            }
        }

        public static void Post(string host, string json, HttpHandle<UnityWebRequest> completed, HttpHandle<string> onError = null)
        {
            MonoSingleton<MonoManager>.Instance.StartCoroutine(Internal_Post(host, json, completed, onError));
        }

        private static IEnumerator Internal_Post(string host, string json, HttpHandle<UnityWebRequest> completed, HttpHandle<string> onError = null)
        {
            using (UnityWebRequest request = new UnityWebRequest(host, "POST"))
            {
                // The JSON string is sent as UTF-8 bytes with a matching Content-Type header.
                byte[] bodyRaw = Encoding.UTF8.GetBytes(json);   // 上传的json内容

                request.uploadHandler = new UploadHandlerRaw(bodyRaw);
                request.downloadHandler = new DownloadHandlerBuffer();

                request.SetRequestHeader("Content-Type", "application/json");    //需要声明json类型
                request.SendWebRequest(); // 发送请求
                //等待加载
                while (!request.isDone) yield return null;
                if (Internal_CheckError(request))
                {
                    onError?.Invoke(request.error);
                    yield break;
                }
                completed?.Invoke(request);
            }
        }

        private static bool Internal_CheckError(UnityWebRequest request)
        {
            // isHttpError covers response codes of 400 and above, isNetworkError failures to reach
            // the server; either one is logged and counts as failure.
            if (request.isNetworkError || request.isHttpError)
            {
                Internal_OnError(request);
                return true;
            }

            return false;
        }

        private static void Internal_OnError(UnityWebRequest request)
        {
            Debug.LogError("HttpUtils Error:" + request.error);
        }

        /// <summary>
        /// Callback type for Post, taking the request on success or the error text on failure.
        /// </summary>
        public delegate void HttpHandle<T>(T request);
    }
}
