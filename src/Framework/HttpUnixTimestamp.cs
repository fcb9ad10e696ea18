/*
 * Polls a web server once per second for its HTTP Date header and hands the parsed Unix time to a
 * caller-supplied callback. The class is not a MonoBehaviour, so Init must first be given
 * delegates that start and stop coroutines on some host; Start then runs the polling loop through
 * them. The only state is the running coroutine handle, which Start and Stop use to avoid double
 * starts or stops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Networking;

namespace Framework
{
    public class HttpUnixTimestamp
    {
        /// <summary>
        /// The URL whose Date header gives the server time; a setting, so a run can point it elsewhere.
        /// </summary>
        public static string url1 = "https://www.baidu.com";

        /// <summary>
        /// Receives each parsed timestamp; null is allowed, since Invoke is called with ?.
        /// </summary>
        Action<long> m_TimeCallback;
        Coroutine coroutine;

        /// <summary>
        /// Supplied by the host because this plain class cannot run coroutines itself.
        /// </summary>
        Func<IEnumerator, Coroutine> m_StartCoroutine;
        Action<Coroutine> m_StopCoroutine;


        /// <summary>
        /// Returns this so construction and Init can be chained; it must run before Start, or
        /// m_StartCoroutine is null.
        /// </summary>
        public HttpUnixTimestamp Init(Func<IEnumerator, Coroutine> StartCoroutine, Action<Coroutine> StopCoroutine,
            Action<long> timeCallback)
        {
            m_StartCoroutine = StartCoroutine;
            m_StopCoroutine = StopCoroutine;

            m_TimeCallback = timeCallback;
            return this;
        }

        /// <summary>
        /// 获取HTTP时间
        /// </summary>
        public void Start()
        {
            // A second Start while the loop runs is ignored rather than launching a parallel poll.
            if (IsPlaying)
            {
                return;
            }

            coroutine = m_StartCoroutine(IEGetHTTP_Time(url1));
        }

        public bool IsPlaying
        {
            get { return coroutine != null; }
        }

        public void Stop()
        {
            if (!IsPlaying)
            {
                return;
            }

            m_StopCoroutine(coroutine);
            coroutine = null;
        }

        IEnumerator IEGetHTTP_Time(string url)
        {
            while (true)
            {
                // A fresh request is made and disposed on every pass, so none is reused across
                // iterations.
                UnityWebRequest WebRequest = new UnityWebRequest(url);
                yield return WebRequest.SendWebRequest();
                if (WebRequest.isDone && string.IsNullOrEmpty(WebRequest.error))
                {
                    Dictionary<string, string> _headers = WebRequest.GetResponseHeaders();
                    string _header = "DATE";
                    string date = null;
                    if (_headers != null && _headers.ContainsKey(_header))
                    {
                        _headers.TryGetValue(_header, out date);
                    }

                    // A response with no Date header ends the loop for good instead of retrying.
                    if (date == null)
                    {
                        Debug.Log("DATE is null");
                        WebRequest.Dispose();
                        yield break;
                    }
                    long time = FormattingGMT(date);
                    // A date that does not parse is skipped like a failed request.
                    if (time != long.MinValue)
                    {
                        m_TimeCallback?.Invoke(time);
                    }
                }
                WebRequest.Dispose();
                // The one-second pause also follows failed requests, so errors are retried at the
                // same rate.
                yield return SingletonBase<WaitForHelper>.Instance.GetWaitForSecond(1);
            }
        }

        long FormattingGMT(string gmt)
        {
            var nowTime = DateTime.MinValue;
            try
            {
                string patternStr = "";

                // A "+0" offset means the header carries a zone, so "GMT" is removed and the zzz
                // pattern reads the offset; for example "...GMT+08:00" becomes "... +08:00".
                if (gmt.IndexOf("+0") != -1)
                {
                    gmt = gmt.Replace("GMT", "");
                    patternStr = "ddd, dd MMM yyyy HH':'mm':'ss zzz";
                }

                // Still containing GMT (any case) switches to the fixed GMT pattern.
                if (gmt.ToUpper().IndexOf("GMT") != -1)
                {
                    patternStr = "ddd, dd MMM yyyy HH':'mm':'ss 'GMT'";
                }

                if (patternStr != "")
                {
                    nowTime = DateTime.ParseExact(gmt, patternStr, CultureInfo.InvariantCulture,
                        DateTimeStyles.AdjustToUniversal);
                    // The UTC value is turned into local time before the Unix conversion.
                    nowTime = nowTime.ToLocalTime();
                }
                else
                {
                    // With no recognised pattern the string is parsed by the current culture's
                    // rules.
                    nowTime = Convert.ToDateTime(gmt);
                }
            }
            catch
            {
                // A parse failure gives long.MinValue, which the caller skips.
                return long.MinValue;
            }

            return VELBEVEX.Common.DateTimeToUnixTime(nowTime);
        }
    }
}
