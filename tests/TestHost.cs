using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using Framework;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs in a fresh scene of the engine stand-in: its log is captured, and the scene is
/// quit (every object destroyed) when the test ends.
/// </summary>
public abstract class EngineTest : IDisposable, ILogHandler
{
    private readonly ILogHandler m_Previous;
    private readonly List<string> m_Lines = new List<string>();

    [ModuleInitializer]
    internal static void PointHostsHere()
    {
        // No test dials an outside host: a closed local port unless a test sets its own.
        HttpUnixTimestamp.url1 = "http://127.0.0.1:9/";
        NetConnected.Host = "127.0.0.1";
    }

    protected EngineTest()
    {
        m_Previous = Debug.unityLogger.logHandler;
        Debug.unityLogger.logHandler = this;
        Debug.unityLogger.logEnabled = true;
        EngineHost.SetScreenSize(1080, 1920);
        EngineHost.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public void Dispose()
    {
        EngineHost.Quit();
        EngineHost.Reachability = null;
        Debug.unityLogger.logHandler = m_Previous;
    }

    public void LogFormat(LogType logType, Object context, string format, params object[] args)
    {
        lock (m_Lines)
        {
            m_Lines.Add("[" + logType + "] " + string.Format(format, args));
        }
    }

    public void LogException(Exception exception, Object context)
    {
        lock (m_Lines)
        {
            m_Lines.Add("[Exception] " + exception);
        }
    }

    /// <summary>The captured log lines, as "[LogType] message".</summary>
    protected List<string> Lines
    {
        get { lock (m_Lines) { return m_Lines.ToList(); } }
    }

    protected bool Logged(string part)
    {
        return Lines.Any(l => l.Contains(part));
    }

    protected static void Frames(int count, float deltaTime = 0.02f)
    {
        for (int i = 0; i < count; i++)
        {
            EngineHost.RunFrame(deltaTime);
        }
    }

    /// <summary>Runs frames in real time until the condition holds; fails after the timeout.</summary>
    protected static void FramesUntil(Func<bool> condition, float seconds = 10, float deltaTime = 0.05f)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(seconds);
        while (!condition())
        {
            Assert.True(DateTime.UtcNow < end, "timed out");
            EngineHost.RunFrame(deltaTime);
            Thread.Sleep(5);
        }
    }

    protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
    {
        Assert.True((expected - actual).magnitude < tolerance, "expected " + expected + " but was " + actual);
    }

    protected static T Add<T>(string name = null) where T : Component
    {
        return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
    }
}

/// <summary>
/// A small HTTP server on 127.0.0.1 whose answers the test writes whole, so it
/// can leave out any header (HttpListener always sends Date).
/// </summary>
public sealed class LocalServer : IDisposable
{
    private readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
    private readonly Func<string, string, string> m_Answer;

    /// <summary>answer(request line and headers, body) gives the whole response head; a body
    /// follows it from Body.</summary>
    public LocalServer(Func<string, string, string> answer)
    {
        m_Answer = answer;
        m_Listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public string Url => "http://127.0.0.1:" + ((IPEndPoint)m_Listener.LocalEndpoint).Port + "/";

    public byte[] Body = Array.Empty<byte>();

    public static string Head(string status, params string[] headers)
    {
        return "HTTP/1.1 " + status + "\r\n" + string.Concat(headers.Select(h => h + "\r\n"));
    }

    private void Serve()
    {
        try
        {
            while (true)
            {
                TcpClient client = m_Listener.AcceptTcpClient();
                new Thread(() => Answer(client)) { IsBackground = true }.Start();
            }
        }
        catch (Exception)
        {
            // Stopped.
        }
    }

    private void Answer(TcpClient client)
    {
        try
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                var head = new StringBuilder();
                while (!head.ToString().EndsWith("\r\n\r\n"))
                {
                    int b = stream.ReadByte();
                    if (b < 0) return;
                    head.Append((char)b);
                }
                string request = head.ToString();
                string length = request.Split("\r\n").FirstOrDefault(l => l.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase));
                byte[] body = new byte[length == null ? 0 : int.Parse(length.Substring(15).Trim())];
                for (int read = 0; read < body.Length;)
                {
                    read += stream.Read(body, read, body.Length - read);
                }
                byte[] answer = Encoding.ASCII.GetBytes(m_Answer(request, Encoding.UTF8.GetString(body)) +
                    "Content-Length: " + Body.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(answer, 0, answer.Length);
                stream.Write(Body, 0, Body.Length);
            }
        }
        catch (Exception)
        {
            // The client gave up on this request.
        }
    }

    public void Dispose()
    {
        m_Listener.Stop();
    }

    /// <summary>A PNG header (signature and IHDR) of the given size: enough for LoadImage.</summary>
    public static byte[] Png(int width, int height)
    {
        var png = new byte[33];
        new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82 }.CopyTo(png, 0);
        png[18] = (byte)(width >> 8); png[19] = (byte)width;
        png[22] = (byte)(height >> 8); png[23] = (byte)height;
        return png;
    }
}
