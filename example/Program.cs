// The start: plays the host's (Unity's) part and no more. It builds the scene, a GameRoot object
// plus each script named on the command line on an object of its own, then runs the engine
// stand-in's frames at about 60 a second. Each line typed presses the key it names in the next
// frame; end of input destroys every object and exits.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using Framework;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        // Dialled hosts point at this machine unless these settings name another.
        string host = Environment.GetEnvironmentVariable("GAME_NET_HOST") ?? "localhost";
        HttpUnixTimestamp.url1 = Environment.GetEnvironmentVariable("GAME_TIME_URL") ?? "http://localhost/";
        NetConnected.Host = host;
        EngineHost.SetScreenSize(1080, 1920);

        new GameObject("GameRoot").AddComponent<GameRoot>();
        foreach (string script in args)
        {
            Type type = typeof(GameRoot).Assembly.GetType(script);
            if (type == null || !typeof(MonoBehaviour).IsAssignableFrom(type))
            {
                Console.Error.WriteLine("No script named " + script);
                return 2;
            }
            // Inactive while its fields are set, as a scene's serialized values are set before Awake.
            var go = new GameObject(script);
            go.SetActive(false);
            Component added = go.AddComponent(type);
            if (added is pingTest2 ping)
            {
                ping.Host = host;
            }
            if (added is TestGet get)
            {
                get.url = Environment.GetEnvironmentVariable("GAME_IMAGE_URL") ?? "http://localhost/";
                get.image = new GameObject("Image").AddComponent<UnityEngine.UI.Image>();
            }
            go.SetActive(true);
        }

        var keys = new ConcurrentQueue<string>();
        bool ended = false;
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                keys.Enqueue(line.Trim());
            }
            Volatile.Write(ref ended, true);
        });
        reader.IsBackground = true;
        reader.Start();

        var clock = Stopwatch.StartNew();
        double last = 0;
        while (true)
        {
            bool end = Volatile.Read(ref ended);
            while (keys.TryDequeue(out string key))
            {
                if (Enum.TryParse(key, true, out KeyCode code))
                {
                    EngineHost.PressKey(code);
                }
            }
            double now = clock.Elapsed.TotalSeconds;
            EngineHost.RunFrame((float)(now - last));
            last = now;
            if (end)
            {
                break;
            }
            Thread.Sleep(16);
        }
        EngineHost.Quit();
        return 0;
    }
}
