/*
 * Drives the heartbeat, server time, HTTP helpers and network test scripts against LocalServer,
 * and checks what they report through EventManager events, callbacks or log lines. Requests finish
 * on other threads, so the tests wait with FramesUntil, which runs engine frames in real time
 * until a condition holds. Poll points HttpUnixTimestamp.url1 at a test server and waits for the
 * first OnNetTimeChange. It then points the URL back at a closed local port.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Framework;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using VELBEVEX;
using Xunit;

/// <summary>The heartbeat, server time, HTTP helpers and the network test scripts, all against 127.0.0.1.</summary>
public class NetworkTests : EngineTest
{
    [Fact]
    public void HeartbeatFollowsPingsAndReachability()
    {
        var status = new List<bool>();
        // The test records every NetStatus broadcast and expects exactly one for each change in
        // reachability.
        EventManager.Instance.AddListener<bool>(GameEventType.NetStatus, status.Add);
        NetConnected.Instance.Init();

        // A deltaTime of 0.1 moves the heartbeat's timers faster. The wait ends once the network
        // is up and the host has been logged.
        FramesUntil(() => NetConnected.Instance.HasNet && Logged("[Log] 127.0.0.1"), deltaTime: 0.1f);

        // With NotReachable, the heartbeat must broadcast false and clear HasNet.
        EngineHost.Reachability = NetworkReachability.NotReachable;
        FramesUntil(() => status.Count == 1, deltaTime: 0.1f);
        Assert.False(NetConnected.Instance.HasNet);

        // Carrier data counts as reachable again, so the next broadcast is true.
        EngineHost.Reachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        FramesUntil(() => status.Count == 2, deltaTime: 0.1f);
        Assert.Equal(new[] { false, true }, status);
        Assert.True(NetConnected.Instance.HasNet);
    }

    /// <summary>
    /// Gives the first time broadcast, or -1 when done ends the wait before any time arrives.
    /// </summary>
    private static long Poll(LocalServer server, Func<bool> done = null)
    {
        HttpUnixTimestamp.url1 = server.Url;
        try
        {
            var times = new List<long>();
            EventManager.Instance.AddListener<long>(GameEventType.OnNetTimeChange, times.Add);
            Assert.NotNull(TimeManager.Instance);
            // done lets a caller stop on a log line when no time is expected.
            FramesUntil(() => times.Count > 0 || (done != null && done()), deltaTime: 0.1f);
            return times.Count > 0 ? times[0] : -1;
        }
        finally
        {
            // The reset sits in finally, so a timed-out wait also leaves the closed port in place.
            HttpUnixTimestamp.url1 = "http://127.0.0.1:9/";
        }
    }

    [Fact]
    public void ServerDateBecomesTheTimeAndAFailedRequestRetries()
    {
        int requests = 0;
        // The first request fails with 500 and the second gets a Date, so one retry is expected.
        // 2030-01-01 00:00:00 GMT is 21915 days after 1970, which is 1893456000 seconds.
        using (var server = new LocalServer((request, body) => ++requests == 1
            ? LocalServer.Head("500 Internal Server Error")
            : LocalServer.Head("200 OK", "Date: Tue, 01 Jan 2030 00:00:00 GMT")))
        {
            Assert.Equal(1893456000L, Poll(server));
            Assert.Equal(2, requests);
            // The clock keeps running from the server time as frames pass, hence the ten-second
            // range.
            Assert.InRange(TimeManager.Instance.TimeStampSec, 1893456000L, 1893456010L);
        }
    }

    [Fact]
    public void DateWithOffsetIsReadAndNoDateStopsThePoll()
    {
        // 08:00 at +08:00 is the same instant as 00:00 GMT, so the offset must be applied.
        using (var server = new LocalServer((request, body) => LocalServer.Head("200 OK", "Date: Tue, 01 Jan 2030 08:00:00 +08:00")))
        {
            Assert.Equal(1893456000L, Poll(server));
        }
        // Quit destroys every object, so the second Poll starts from an empty scene.
        EngineHost.Quit();

        int requests = 0;
        // This answer carries no Date header.
        using (var server = new LocalServer((request, body) => { requests++; return LocalServer.Head("200 OK"); }))
        {
            Assert.Equal(-1L, Poll(server, () => Logged("DATE is null")));
            // Forty frames of 0.1 s add four seconds with no new request. A missing Date stops the
            // polling, unlike the 500 case, which retried.
            Frames(40, 0.1f);
            Assert.Equal(1, requests);
        }
    }

    [Fact]
    public void HttpUtilsDeliverDataOrErrors()
    {
        // X-Echo returns the method and the body, plus "json" when the request has a JSON content
        // type. /missing answers 404.
        using (var server = new LocalServer((request, body) =>
        {
            if (request.Contains(" /missing "))
                return LocalServer.Head("404 Not Found");
            return LocalServer.Head("200 OK", "X-Echo: " + request.Split(' ')[0] + " " + body +
                (request.Contains("Content-Type: application/json") ? " json" : ""));
        }))
        {
            // Answer writes Body after every head, so the 404 answers carry "hello" too.
            server.Body = Encoding.UTF8.GetBytes("hello");
            byte[] bytes = null;
            bool bytesDone = false, missingDone = false;
            // missing starts non-null, so the final null proves the callback set it.
            byte[] missing = new byte[0];
            string got = null, error = null, posted = null, postError = null;

            HttpUtils.GetBytes(server.Url, b => { bytes = b; bytesDone = true; });
            HttpUtils.GetBytes(server.Url + "missing", b => { missing = b; missingDone = true; });
            HttpUtils.Get(server.Url, r => got = r.downloadHandler.text);
            // On a 404 only the error callback may run, or got would turn "wrong".
            HttpUtils.Get(server.Url + "missing", r => got = "wrong", e => error = e);
            HttpUtils.Post(server.Url, "{\"a\":1}", r => posted = r.GetResponseHeaders()["X-Echo"]);
            HttpUtils.Post(server.Url + "missing", "{}", r => posted = "wrong", e => postError = e);
            // All six requests are in flight together. postError is only waited on.
            FramesUntil(() => bytesDone && missingDone && got != null && error != null && posted != null && postError != null);

            Assert.Equal("hello", Encoding.UTF8.GetString(bytes));
            Assert.Null(missing);
            Assert.Equal("hello", got);
            // Post has to send a JSON content type for "json" to be echoed.
            Assert.Equal("POST {\"a\":1} json", posted);
            Assert.Contains("404", error);
        }
    }

    [Fact]
    public void TestGetPutsTheDownloadedImageIntoItsImage()
    {
        // The answer comes late: GetTexture waits for it over frames.
        using (var server = new LocalServer((request, body) => { System.Threading.Thread.Sleep(500); return LocalServer.Head("200 OK"); }))
        {
            // The answer is delayed 500 ms, so the texture arrives over several frames.
            server.Body = LocalServer.Png(32, 16);
            var go = new GameObject("TestGet");
            // The object is inactive while its fields are set, so Awake and OnEnable see them once
            // it is activated.
            go.SetActive(false);
            var script = go.AddComponent<TestGet>();
            script.url = server.Url;
            script.image = Add<Image>();
            go.SetActive(true);
            FramesUntil(() => script.image.sprite != null);

            // The sprite covers the whole 32x16 texture.
            Assert.Equal(32, script.image.sprite.rect.width);
            Assert.Equal(16, script.image.sprite.rect.height);
        }
    }

    [Fact]
    public void PingTest2PingsItsHostInALoop()
    {
        var go = new GameObject("pingTest2");
        go.SetActive(false);
        // The host is set before activation, for the same reason.
        go.AddComponent<pingTest2>().Host = "127.0.0.1";
        go.SetActive(true);

        // At least two marker lines show that the ping repeats.
        FramesUntil(() => Lines.FindAll(l => l.Contains(">>>>>>>>>>>123123123123")).Count >= 2);
    }
}
