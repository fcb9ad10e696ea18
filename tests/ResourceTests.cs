/*
 * Checks that ResourcesManager loads, instantiates and turns bytes into sprites, and that
 * GameObjectPool hands objects back out, deactivates them on release and skips destroyed ones. The
 * pool tests call GameFrameworkEntry.Startup before building a pool.
 */
using System.Collections.Generic;
using Framework;
using UnityEngine;
using UnityEngine.UI;
using VELBEVEX;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>ResourcesManager and GameObjectPool.</summary>
public class ResourceTests : EngineTest
{
    [Fact]
    public void ResourcesLoadInstantiateAndTurnBytesIntoSprites()
    {
        var manager = new ResourcesManager();
        Transform parent = new GameObject("Parent").transform;

        // The clone keeps the engine's "(Clone)" name and is placed under the given parent.
        GameObject item = manager.LoadAsset<GameObject>("Item", parent);
        Assert.Equal("Item(Clone)", item.name);
        Assert.Same(parent, item.transform.parent);
        Assert.Contains("\"uid\":123", manager.LoadAsset<TextAsset>("AllJsonDatas/123", parent).text);
        // A missing asset gives null, with or without a parent.
        Assert.Null(manager.LoadAsset<TextAsset>("Missing", parent));
        Assert.Null(manager.LoadAsset<TextAsset>("Missing"));
        // The folder holds exactly one text asset.
        Assert.Single(manager.LoadAll<TextAsset>("AllJsonDatas"));

        TextAsset loaded = null;
        manager.LoadAssetAsync<TextAsset>("AllJsonDatas/123", a => loaded = a);
        Image image = Add<Image>();
        manager.GetBytesToSprite(LocalServer.Png(300, 200), image);
        // The async load and the sprite must both be finished within five frames.
        Frames(5);

        Assert.NotNull(loaded);
        // The sprite spans the whole 300x200 image.
        Assert.Equal(new Rect(0, 0, 300, 200), image.sprite.rect);
    }

    [Fact]
    public void PoolReusesByTypeAndReleasesByTypeNameAndList()
    {
        GameFrameworkEntry.Startup();
        var pool = new GameObjectPool();
        int cleared = 0;
        pool.AddAutoReleaseEvent(() => cleared++);

        // An unknown name gives null.
        Assert.Null(pool.Get("Other", (string)null));
        GameObject first = pool.Get("Item");
        // Release deactivates the object, and Get hands the same one back active.
        pool.Release(first);
        Assert.False(first.activeSelf);
        Assert.Same(first, pool.Get("Item"));
        Assert.True(first.activeSelf);

        pool.Release("Item", first);
        GameObject again = pool.Get("Item", "Item");
        pool.Release(new List<Transform> { again.transform });
        Assert.False(again.activeSelf);
        // Clear fires the auto-release event once.
        pool.Clear();
        Assert.Equal(1, cleared);
    }

    [Fact]
    public void PoolLogsASecondReleaseAndReplacesADestroyedObject()
    {
        GameFrameworkEntry.Startup();
        var pool = new GameObjectPool();
        GameObject item = pool.Get("Item");

        // The object was reactivated by hand, and the second release is logged instead of being
        // pooled again. One Get returns it, and the next must make a new object.
        pool.Release(item);
        item.SetActive(true);
        pool.Release(item);
        Assert.True(Logged("already released to pool"));
        Assert.Same(item, pool.Get("Item"));
        GameObject fresh = pool.Get("Item");
        Assert.NotSame(item, fresh);

        pool.Release(fresh);
        // Destroy takes effect after the frame, leaving a dead entry in the pool.
        Object.Destroy(fresh);
        Frames(1);
        GameObject replaced = pool.Get("Item", "Item");
        // The engine's == treats a destroyed object as null, so this checks for a live
        // replacement.
        Assert.True(replaced != null);
        Assert.True(replaced.activeSelf);
    }
}
