/*
 * Checks the logging and helper extensions by calling each helper and asserting on its results or
 * on the "[LogType] message" lines that EngineTest captures. Each test builds its own objects and
 * data and shares no state with the others. EngineTest quits the scene when each test ends.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Framework;
using Framework.Editor;
using SingletonHelperNamespace;
using UnityEngine;
using VELBEVEX;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Logging, the Utils helpers and the small helpers.</summary>
public class HelperTests : EngineTest
{
    [Fact]
    public void EachLevelReachesUnitysLogWithItsType()
    {
        // The expected line keeps the braces. EngineTest.LogFormat runs string.Format over the
        // format it gets, so the message has to reach the handler as an argument rather than as
        // the format.
        Log.Debug("d {\"a\":1}");
        Log.Info("i {0}", 1);
        Log.Warn("w");
        Log.Error("e");
        Log.Fatal("f {0}", 2);
        // The EditorLogger line carries a clock time with milliseconds and a [WARN] tag, so it is
        // matched by a pattern instead of being compared exactly.
        EditorLogger.Warn("x {0}", 3);
        // Debug and Info land as Log, Warn as Warning, and Error and Fatal both as Error.
        // GetRange(0, 5) works only because nothing else logs first.
        Assert.Equal(new[] { "[Log] d {\"a\":1}", "[Log] i 1", "[Warning] w", "[Error] e", "[Error] f 2" }, Lines.GetRange(0, 5));
        Assert.Matches(new Regex(@"^\[Warning\] \[\d\d:\d\d:\d\d\.\d{3}\]\[WARN\]x 3$"), Lines[5]);
        // A LogLevel value with no name gets a fallback text that holds its number, rather than an
        // exception.
        Assert.Equal("Unknon LogLevel 7", LogUtility.GetLogLevelName((LogLevel)7));

        // The test expects Log.Enabled = false to silence even a plain Debug.Log, so "hidden"
        // never reaches the handler.
        Log.Enabled = false;
        Debug.Log("hidden");
        Log.Enabled = true;
        Debug.Log("shown");
        Assert.Equal("[Log] shown", Lines[Lines.Count - 1]);
        Assert.DoesNotContain("[Log] hidden", Lines);
    }

    /// <summary>
    /// A minimal IWeight whose weight each test item sets for itself.
    /// </summary>
    private class Prize : IWeight
    {
        public int Weight { get; set; }
    }

    [Fact]
    public void RandomHelpersFollowWeightsAndBounds()
    {
        var never = new Prize { Weight = 0 };
        var always = new Prize { Weight = 5 };
        var later = new Prize { Weight = 5 };
        // Fifty rounds give a random mistake many chances to show. The weight-0 item must never be
        // picked, and with the argument 2 the third item, although it has the same weight, must
        // never be drawn either.
        for (int i = 0; i < 50; i++)
        {
            Assert.Same(always, new[] { never, always, later }.RandomDrawing(2));
            Assert.Same(always, new List<Prize> { never, always }.RandomDrawing());
        }
        // A list whose total weight is zero, or an empty list, gives null instead of throwing.
        Assert.Null(new[] { never }.RandomDrawing());
        Assert.Null(new Prize[0].RandomDrawing());
        Assert.Equal(4, new List<int> { 4 }.RandomNext());
        // RandomNext on an empty array gives default(int), 0.
        Assert.Equal(0, new int[0].RandomNext());
        // The assertions need 10000 to be a sure hit and 0 a sure miss.
        Assert.True(10000.RandomProResult());
        Assert.False(0.RandomProResult());
    }

    [Fact]
    public void ListAndArrayHelpersKeepTheirRules()
    {
        var array = new[] { 1, 2, 3 };
        // Swap(0, 2) turns 1,2,3 into 3,2,1. Swap(0, 3) is past the end and must leave the array
        // as it is, without throwing.
        array.Swap(0, 2);
        array.Swap(0, 3);
        Assert.Equal(new[] { 3, 2, 1 }, array);
        // GetByID reads by index, so index 1 gives 2, and index 3, past the end, gives 0.
        Assert.Equal(2, array.GetByID(1));
        Assert.Equal(0, array.GetByID(3));
        // CheckeID tests an index on a list and a key on a dictionary.
        Assert.False(new List<int>().CheckeID(0));
        Assert.True(new Dictionary<int, int> { [1] = 1 }.CheckeID(1));
        Assert.Equal(5, new Dictionary<int, int> { [1] = 5 }.GetByID(1));
        Assert.False(new List<int>().HasData());

        var list = new List<int> { 1, 2, 3, 4, 5, 6 };
        var invoked = new List<int>();
        // The callback gets each removed item in list order: 2, 4, 6.
        list.RemoveFunc(x => x % 2 == 0, invoked.Add);
        Assert.Equal(new[] { 1, 3, 5 }, list);
        Assert.Equal(new[] { 2, 4, 6 }, invoked);
        // The callback is optional.
        list.RemoveFunc(x => x == 3);
        Assert.Equal(new[] { 1, 5 }, list);
        // The list is now 1,5 and becomes 5,1. CopyTo replaces what copy held, so the 9 is gone.
        list.Swap(0, 1);
        var copy = new List<int> { 9 };
        list.CopyTo(copy);
        Assert.Equal(new[] { 5, 1 }, copy);
        copy.Release();
        Assert.Empty(copy);
        // GetInt joins every digit in the text: "Lv.12/30" gives 1230. A text with no digits gives
        // 0.
        Assert.Equal(1230, "Lv.12/30".GetInt());
        Assert.Equal(0, "none".GetInt());
    }

    [Fact]
    public void FilesAreWrittenReadAndCleared()
    {
        // The random folder does not exist yet, so CreateFile has to create the missing
        // directories. It returns the path it wrote.
        string file = Path.Combine(Path.GetTempPath(), "utils-test", Path.GetRandomFileName(), "a.txt");
        Assert.Equal(file, Utils.CreateFile(file, Encoding.UTF8.GetBytes("abc")));
        Assert.Equal("abc", Utils.ReadFile(file));
        Assert.Equal(3, Utils.ReadFileBytes(file).Length);
        // After clearing, the file is empty: ReadFile gives "", and ReadFileBytes gives null for
        // zero bytes.
        Utils.ClearFile(file);
        Assert.Equal("", Utils.ReadFile(file));
        Assert.Null(Utils.ReadFileBytes(file));
        // A path with a NUL character cannot be created, and CreateFile reports this as null
        // rather than throwing.
        Assert.Null(Utils.CreateFile(Path.Combine(file, "\0"), new byte[0]));
    }

    [Fact]
    public void TransformHelpersResetAnchorAndLayerEffects()
    {
        // The parent is unrotated and unscaled, which keeps the local positions below simple.
        var parent = new GameObject("Parent").transform;
        parent.position = new Vector3(5, 5, 5);
        var child = new GameObject("Child", typeof(RectTransform)).transform;
        child.SetParent(parent);
        child.localPosition = Vector3.one;
        child.localScale = Vector3.one * 2;
        child.localRotation = Quaternion.Euler(0, 0, 30);

        // Reset puts the world position at the origin, so the local position becomes (-5,-5,-5)
        // under the parent at (5,5,5).
        child.Reset();
        Assert.Equal(Vector3.zero, child.position);
        Assert.Equal(new Vector3(-5, -5, -5), child.localPosition);
        // ResetLocal zeroes the local position and sets the scale back to one.
        child.ResetLocal();
        Assert.Equal(Vector3.zero, child.localPosition);
        Assert.Equal(Vector3.one, child.localScale);

        var rect = (RectTransform)child;
        rect.sizeDelta = new Vector2(10, 10);
        // SetAnchor stretches the rect over its whole parent: anchorMax is (1,1) and sizeDelta is
        // zero.
        rect.SetAnchor();
        Assert.Equal(new Vector2(1, 1), rect.anchorMax);
        Assert.Equal(Vector2.zero, rect.sizeDelta);

        // One renderer sits on the effect's own object and one on a child. SetEffectLayer must set
        // the sorting order on both.
        var effect = new GameObject("Effect").AddComponent<ParticleSystem>();
        var inner = new GameObject("Inner").AddComponent<ParticleSystemRenderer>();
        inner.transform.SetParent(effect.transform);
        effect.gameObject.AddComponent<ParticleSystemRenderer>();
        effect.SetEffectLayer(12);
        Assert.All(effect.GetComponentsInChildren<ParticleSystemRenderer>(), r => Assert.Equal(12, r.sortingOrder));
        Assert.Equal(2, effect.GetComponentsInChildren<ParticleSystemRenderer>().Length);
    }

    [Fact]
    public void SmallHelpersHashCacheAndPool()
    {
        // The GameConst ids must equal the hashes of these exact state names, lower-case "idle"
        // included.
        Assert.Equal(Animator.StringToHash("idle"), GameConst.AM_Idle);
        Assert.Equal(Animator.StringToHash("SitdownIdleUp"), GameConst.AM_SitdownIdleUp);
        Assert.NotEqual(GameConst.AM_Sitdown, GameConst.AM_SitdownIdle);

        // GetRoot keeps returning the same object. Destroy takes effect only after a frame, and
        // the next call then makes a new root.
        GameObject root = SingletonHelper.GetRoot();
        Assert.Same(root, SingletonHelper.GetRoot());
        Object.Destroy(root);
        Frames(1);
        Assert.NotSame(root, SingletonHelper.GetRoot());

        // Wait objects are cached by their seconds value.
        Assert.Same(WaitForHelper.Instance.GetWaitForSecond(1), WaitForHelper.Instance.GetWaitForSecond(1));
        Assert.NotSame(WaitForHelper.Instance.GetWaitForSecond(1), WaitForHelper.Instance.GetWaitForSecond(2));

        // The released builder was filled, yet the next one handed out must be empty.
        StringBuilder builder = StringPool.GetStringBuilder();
        builder.Append("used");
        StringPool.Release(builder);
        Assert.Equal(0, StringPool.GetStringBuilder().Length);
    }
}
