using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class TestGet : MonoBehaviour
{
    public static string ServerRootUrl = "http://192.168.31.50:9999";
    public static string ServerUrl_TX = ServerRootUrl + "/idiom/withdrawDeposit/returnMoney";
    
    public Image image;
    public bool start = false;
    private UnityWebRequest mWebRequest;
    private UnityWebRequestAsyncOperation mAsyncOperation;
    private bool requestDone;
    public string url = "https://avatar.example/mmopen/vi_32/sample/132";

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(GetTexture(url,null));
    }
    
    private void OnResponse(AsyncOperation op)
    {
        bool isError = mWebRequest.isHttpError || mWebRequest.isNetworkError;
        Debug.Log("---1---OnWxLogLogIn  " + isError + "   "+ mWebRequest.downloadHandler.text );
    }

    // Update is called once per frame
    void Update()
    {
    }
    
        /// <summary>
        /// Texture 异步
        /// </summary>
        /// <param name="url"></param>
        /// <param name="completed"></param>
        public IEnumerator GetTexture(string url, Action<Texture2D> completed)
        {
            // The using block disposes the request on every exit, including the early yield break
            // inside the loop.
            using (var request = new UnityWebRequest(url))
            {
                // UnityWebRequest.timeout is measured in seconds.
                request.timeout = 3;
                request.downloadHandler = new DownloadHandlerBuffer();
                request.SendWebRequest();
                int polls = 0;
                // Polls isDone once a frame, so frames go on until the request finishes or the poll
                // limit is hit.
                while (!request.isDone)
                {
                    Debug.Log("---------123--"+polls++);
                    // After 9999 polls it ends without invoking completed, so callers get no
                    // callback on this path.
                    if (polls >= 9999)
                    {
                        Debug.Log("--------time--");
                        yield break;
                    }
                    yield return null;
                }

                if (!Internal_CheckError(request))
                {
                    Debug.Log("-------123-------");
                    // On success the image is written to the Image's sprite, then completed gets
                    // the texture.
                    StartCoroutine(IEGetBytesToSprite(request.downloadHandler.data, completed));
                }
                else
                {
                    Debug.Log("-------123-----3--");
                    Debug.Log(request.error);
                    // On error, callers receive null instead of a texture.
                    completed?.Invoke(null);
                }
            }
        }
        /// <summary>
        /// Returns true for a network or HTTP error, after logging it; otherwise returns false.
        /// </summary>
        private static bool Internal_CheckError(UnityWebRequest request)
        {
            if (request.isNetworkError || request.isHttpError)
            {
                Internal_OnError(request);
                return true;
            }
            return false;
        }
        private static void Internal_OnError(UnityWebRequest request)
        {
            Debug.Log("-------Internal_CheckError---123--");
            Debug.LogError("HttpUtils Error:" + request.error);
        }

    private IEnumerator IEGetBytesToSprite(byte[] bytes, Action<Texture2D> completed)
    {
        int width = 1080;
        int height = 640;
        Texture2D texture = new Texture2D(width, height);
        // LoadImage resizes the texture to the decoded image, so the 1080 by 640 starting size is
        // replaced.
        texture.LoadImage(bytes);
        yield return new WaitForSeconds(0.01f);
        // The rect covers the whole decoded texture, and the pivot is at its centre.
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        image.sprite = sprite;
        completed?.Invoke(texture);
        yield return new WaitForSeconds(0.01f);
        
        // Releases assets that nothing references any more, such as textures from sprites that
        // have been replaced.
        Resources.UnloadUnusedAssets();
    }

    private class AcceptAllCertificate : CertificateHandler
    {
        protected override bool ValidateCertificate(byte[] certificateData)
        {
            return base.ValidateCertificate(certificateData);
        }
    }
}
