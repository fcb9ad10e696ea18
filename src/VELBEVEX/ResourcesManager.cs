/*
 * Loads assets from Resources folders, either synchronously or in a coroutine, instantiates
 * GameObject prefabs when a parent is given, and turns image bytes into a sprite on a UI Image.
 */
using System.Collections;
using System.Collections.Generic;
using Framework;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace VELBEVEX
{
    public class ResourcesManager: IResourcesManager
    {
        public T LoadAsset<T>(string name, Transform parent) where T : Object
        {
            var res = UnityEngine.Resources.Load<T>(name);
            // Prefabs are cloned under parent and the clone is returned; other asset types come
            // back as loaded. A missing asset yields null, since null is not a GameObject.
            return res is GameObject ? Object.Instantiate(res, parent) : res;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return UnityEngine.Resources.Load<T>(name);
        }

        public T[] LoadAll<T>(string path) where T : Object
        {
            return UnityEngine.Resources.LoadAll<T>(path);
        }

        public void LoadAssetAsync<T>(string name, UnityAction<T> callback) where T : Object
        {
            MonoSingleton<MonoManager>.Instance.StartCoroutine(ReallyLoadAssetAsync(name, callback));
        }

        IEnumerator ReallyLoadAssetAsync<T>(string name, UnityAction<T> callback)
            where T : Object
        {
            ResourceRequest resourceRequest = UnityEngine.Resources.LoadAsync<T>(name);
            yield return resourceRequest;
            // The callback gets null when nothing matches the name and type.
            callback.Invoke(resourceRequest.asset as T);
        }
        /// <summary>
        /// 字节转换成图片
        /// </summary>
        public void GetBytesToSprite(byte[] bytes, Image img)
        {
            MonoSingleton<MonoManager>.Instance.StartCoroutine(IEGetBytesToSprite(bytes, img));
        }
        /// <summary>
        /// 字节转图片
        /// </summary>
        /// <param name="bytes">Bytes.</param>
        /// <param name="image">Image.</param>
        private IEnumerator IEGetBytesToSprite(byte[] bytes, Image image)
        {
            int width = 1080;
            int height = 640;
            var texture = new Texture2D(width, height);
            // LoadImage resizes the texture to the decoded image, so the starting 1080x640 size
            // does not limit the result.
            texture.LoadImage(bytes);
            yield return new WaitForSeconds(0.01f);
            // The sprite spans the whole texture with a centred pivot; once it is assigned,
            // UnloadUnusedAssets frees assets nothing references any more.
            Sprite sprite = Sprite.Create(texture,
                new Rect(0, 0, texture.width, texture.height),
                new Vector2(0.5f, 0.5f));
            image.sprite = sprite;
            yield return new WaitForSeconds(0.01f);
            UnityEngine.Resources.UnloadUnusedAssets();
        }
    }
}
