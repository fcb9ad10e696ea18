// Stand-in for the Unity engine: UnityWebRequest and its handlers, sending for real over this
// machine's network on background threads (HttpClient).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    /// <summary>
    /// One HTTP request. SendWebRequest starts it on a worker; isDone turns true when the response
    /// (or the failure) is in. Without a downloadHandler the body is discarded.
    /// </summary>
    public class UnityWebRequest : IDisposable
    {
        private static readonly HttpClient s_Client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        private readonly List<KeyValuePair<string, string>> m_RequestHeaders = new List<KeyValuePair<string, string>>();
        private CancellationTokenSource m_Cancel;
        private volatile bool m_IsDone;
        private volatile bool m_Disposed;
        private bool m_Sent;
        private long m_ResponseCode;
        private string m_Error;
        private bool m_IsNetworkError;
        private bool m_IsHttpError;
        private Dictionary<string, string> m_ResponseHeaders;

        public UnityWebRequest(string url) : this(url, "GET")
        {
        }

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        /// <summary>A GET request with a DownloadHandlerBuffer.</summary>
        public static UnityWebRequest Get(string uri)
        {
            // Get is the only factory in this stub. Unity's UnityWebRequest also has Post, Put,
            // Delete and Head.
            return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };
        }

        public string url { get; set; }

        public string method { get; set; }

        /// <summary>Seconds before the request is aborted; 0 is no limit.</summary>
        public int timeout { get; set; }

        public DownloadHandler downloadHandler { get; set; }

        public UploadHandler uploadHandler { get; set; }

        public void SetRequestHeader(string name, string value)
        {
            m_RequestHeaders.RemoveAll(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase));
            m_RequestHeaders.Add(new KeyValuePair<string, string>(name, value));
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_Sent)
            {
                throw new InvalidOperationException("UnityWebRequest has already been sent; its field cannot be altered");
            }
            m_Sent = true;
            m_Cancel = new CancellationTokenSource();
            if (timeout > 0)
            {
                m_Cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
            }
            CancellationToken token = m_Cancel.Token;
            // The request really goes out over this machine's network through HttpClient, and the
            // worker sets the result fields. Unity's result, downloadProgress and uploadProgress
            // members do not exist here; only isDone and the error flags report the outcome.
            Task.Run(() => RunAsync(token));
            return new UnityWebRequestAsyncOperation(this);
        }

        public bool isDone
        {
            get { return m_IsDone; }
        }

        public bool isNetworkError
        {
            get { return m_IsDone && m_IsNetworkError; }
        }

        /// <summary>True for a response status of 400 or more.</summary>
        public bool isHttpError
        {
            get { return m_IsDone && m_IsHttpError; }
        }

        public long responseCode
        {
            get { return m_IsDone ? m_ResponseCode : 0; }
        }

        /// <summary>Null on success; otherwise what went wrong ("HTTP/1.1 404 Not Found", "Request timeout", ...).</summary>
        public string error
        {
            get { return m_IsDone ? m_Error : null; }
        }

        /// <summary>The response headers (content headers included) by case-insensitive name; null until a response came.</summary>
        public Dictionary<string, string> GetResponseHeaders()
        {
            return m_IsDone ? m_ResponseHeaders : null;
        }

        /// <summary>
        /// This stub has no Abort method, unlike Unity, so Dispose is the only way to cancel. A
        /// cancel made before the response is in ends as a network error reading "Request aborted".
        /// </summary>
        public void Dispose()
        {
            if (m_Disposed)
            {
                return;
            }
            m_Disposed = true;
            if (m_Cancel != null && !m_IsDone)
            {
                m_Cancel.Cancel();
            }
        }

        private async Task RunAsync(CancellationToken token)
        {
            try
            {
                using (var request = new HttpRequestMessage(new HttpMethod(method ?? "GET"), url))
                {
                    byte[] body = uploadHandler?.data;
                    if (body != null)
                    {
                        request.Content = new ByteArrayContent(body);
                        request.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType ?? "application/octet-stream");
                    }
                    foreach (KeyValuePair<string, string> header in m_RequestHeaders)
                    {
                        if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value) && request.Content != null)
                        {
                            request.Content.Headers.Remove(header.Key);
                            request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                        }
                    }
                    using (HttpResponseMessage response = await s_Client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, token).ConfigureAwait(false))
                    {
                        var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        foreach (var header in response.Headers.NonValidated)
                        {
                            headers[header.Key] = string.Join(", ", header.Value);
                        }
                        foreach (var header in response.Content.Headers.NonValidated)
                        {
                            headers[header.Key] = string.Join(", ", header.Value);
                        }
                        if (downloadHandler != null)
                        {
                            downloadHandler.m_Data = await response.Content.ReadAsByteArrayAsync(token).ConfigureAwait(false);
                        }
                        int status = (int)response.StatusCode;
                        m_ResponseHeaders = headers;
                        m_ResponseCode = status;
                        if (status >= 400)
                        {
                            m_IsHttpError = true;
                            m_Error = "HTTP/" + response.Version.ToString(2) + " " + status + " " + response.ReasonPhrase;
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                m_IsNetworkError = true;
                m_Error = m_Disposed ? "Request aborted" : "Request timeout";
            }
            catch (HttpRequestException e)
            {
                m_IsNetworkError = true;
                bool unresolved = e.InnerException is SocketException socket
                    && (socket.SocketErrorCode == SocketError.HostNotFound || socket.SocketErrorCode == SocketError.TryAgain || socket.SocketErrorCode == SocketError.NoData);
                m_Error = unresolved ? "Cannot resolve destination host" : "Cannot connect to destination host";
            }
            catch (Exception e)
            {
                m_IsNetworkError = true;
                m_Error = e is UriFormatException || e is InvalidOperationException || e is NotSupportedException ? "Malformed URL" : e.Message;
            }
            finally
            {
                m_IsDone = true;
            }
        }
    }

    /// <summary>The operation SendWebRequest returns; done when its request is.</summary>
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        private readonly UnityWebRequest m_Request;

        internal UnityWebRequestAsyncOperation(UnityWebRequest request) : base(false)
        {
            m_Request = request;
        }

        internal override bool IsDone()
        {
            return m_Request.isDone;
        }
    }

    /// <summary>Receives the response body.</summary>
    public class DownloadHandler
    {
        internal volatile byte[] m_Data;

        internal DownloadHandler()
        {
        }

        public byte[] data
        {
            get { return m_Data; }
        }

        /// <summary>The body as UTF-8; empty before any arrived.</summary>
        public string text
        {
            get
            {
                byte[] bytes = m_Data;
                return bytes == null ? string.Empty : Encoding.UTF8.GetString(bytes);
            }
        }
    }

    /// <summary>Keeps the whole response body in memory.</summary>
    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    /// <summary>Supplies the request body.</summary>
    public class UploadHandler
    {
        internal byte[] m_Data;

        internal UploadHandler()
        {
        }

        public byte[] data
        {
            get { return m_Data; }
        }

        public string contentType { get; set; }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            m_Data = data;
        }
    }

    /// <summary>Base for custom certificate checks; the default rejects.</summary>
    public class CertificateHandler
    {
        /// <summary>
        /// Unity's UnityWebRequest has a certificateHandler property that runs this check during
        /// TLS. This stub's request has no such property, so this method is never called and
        /// HttpClient's default certificate validation applies instead.
        /// </summary>
        protected virtual bool ValidateCertificate(byte[] certificateData)
        {
            return false;
        }
    }
}
