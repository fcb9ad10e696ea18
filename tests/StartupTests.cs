/*
 * Starts the game by adding GameRoot and running one frame. It then checks the timed start-up log,
 * the registered modules, the GM keys, shut-down and the hot-fix helpers. Many assertions rest on
 * lines that the hot-fix code logs, so those tests depend on the hot-fix assemblies loading at
 * start-up.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Framework;
using UnityEngine;
using VELBEVEX;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Start-up, GM keys, shut-down and the hot-fix helpers.</summary>
public class StartupTests : EngineTest
{
    private GameObject StartGame()
    {
        GameObject root = Add<GameRoot>().gameObject;
        // One frame lets GameRoot's start-up run.
        Frames(1);
        return root;
    }

    [Fact]
    public void StartupTimesItsStepsRegistersModulesAndRunsTheHotFix()
    {
        StartGame();

        // Each start-up step is logged with its time in milliseconds.
        Assert.Contains(Lines, l => l.Contains("AppEntry.Startup()") && l.Contains("ms"));
        Assert.Contains(Lines, l => l.Contains("GameFrameworkEntry.Startup();") && l.Contains("ms"));
        Assert.Contains(Lines, l => l.Contains("ILRuntimeEntry.Instance.Startup();") && l.Contains("ms"));
        Assert.IsType<ResourcesManager>(GameFrameworkEntry.GetModel<IResourcesManager>());
        Assert.IsType<GameObjectPool>(GameFrameworkEntry.GetModel<IGameObjectPool>());
        Assert.True(Logged("Hot-fix started"));
        Assert.True(Logged("SDKManager.Init"));
        // NetConnected's heartbeat runs: it resolves its host on the next ticks.
        FramesUntil(() => Logged("[Log] 127.0.0.1"));
    }

    [Fact]
    public void KeysOPAndLBroadcastGmCodes()
    {
        StartGame();
        var codes = new List<int>();
        EventManager.Instance.AddListener<int>(GameEventType.GM, codes.Add);

        // Keys O, P and L must give codes 1, 2 and 3, in that order. The hot-fix gets code 3 after
        // one more frame.
        EngineHost.PressKey(KeyCode.O);
        Frames(1);
        EngineHost.PressKey(KeyCode.P);
        Frames(1);
        EngineHost.PressKey(KeyCode.L);
        Frames(2);

        Assert.Equal(new[] { 1, 2, 3 }, codes);
        Assert.True(Logged("Hot-fix got GM code 3"));
    }

    [Fact]
    public void DestroyingGameRootRunsTheHotFixDestroyAndClosesTheStreams()
    {
        GameObject root = StartGame();

        // Destroy takes effect after the frame.
        Object.Destroy(root);
        Frames(1);

        Assert.True(Logged("Hot-fix AppEntry.Destroy ran"));
        // fs is private. null means the stream was closed and dropped.
        FieldInfo stream = typeof(ILRuntimeEntry).GetField("fs", BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.Null(stream.GetValue(ILRuntimeEntry.Instance));
    }

    [Fact]
    public void HotFixHelpersListTypesLoadBytesAndRegisterTheModuleAdaptor()
    {
        StartGame();
        Assert.Contains("Game_HotFix.GameEntry", ILRuntimeEntry.Instance.GetLoadedTypes());
        Assert.Contains("FrameworkHotfix.AppEntry", ILRuntimeEntry.Instance.GetLoadedTypes());

        using (var server = new LocalServer((request, body) =>
            request.StartsWith("GET /missing") ? LocalServer.Head("404 Not Found") : LocalServer.Head("200 OK")))
        {
            server.Body = new byte[] { 1, 2, 3 };
            Assert.Equal(new byte[] { 1, 2, 3 }, ILRuntimeEntry.LoadByteWithWebRequestSync(server.Url));
            // A 404 gives null instead of bytes.
            Assert.Null(ILRuntimeEntry.LoadByteWithWebRequestSync(server.Url + "missing"));
        }

        // A fresh domain shows that the adaptor for IModule is registered by this call alone.
        var domain = new ILRuntime.Runtime.Enviorment.AppDomain();
        ILRuntimeHelper.RegisterCrossBindingAdaptor(domain);
        Assert.IsType<Adapter.IModuleAdapter>(domain.CrossBindingAdaptors[typeof(IModule)]);
    }
}
