/*
 * Runs the animator relays, screen-fit scripts, layer setter and scene scripts through the frame
 * loop, and checks what they change on their objects or write to the log. Scripted builds each
 * script on an inactive object, so its setup runs before the script's Awake and OnEnable; only
 * then is the object activated. Several tests reach private fields through reflection to set or
 * read state that has no public member.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using VELBEVEX;
using Xunit;

/// <summary>The animator relays, screen fit, layers and the scene scripts.</summary>
public class ScriptTests : EngineTest
{
    /// <summary>
    /// Records each callback as "enter X" or "exit X" for the assertions.
    /// </summary>
    private class Actor : MonoBehaviour, IFSMStateEnterCallBack, IFSMStateExitCallBack
    {
        public readonly List<string> Calls = new List<string>();
        public void OnStateEnter(FSMType type) { Calls.Add("enter " + type); }
        public void OnStateExit(FSMType type) { Calls.Add("exit " + type); }
    }

    [Fact]
    public void AnimatorRelaysResetTriggersAndReachTheHandlers()
    {
        Actor parent = Add<Actor>();
        var child = new GameObject("Model");
        child.transform.SetParent(parent.transform);
        Animator animator = child.AddComponent<Animator>();
        AniEvent relay = child.AddComponent<AniEvent>();
        // These triggers are set so the relays can be seen clearing them.
        animator.SetTrigger("Sit");
        animator.SetTrigger("Walk");

        // The handler is found on the parent of the animator's object, where the Actor sits.
        new AniEnterFSM { m_FSMType = FSMType.Sitdown, EnterClears = new[] { "Sit" } }.OnStateEnter(animator, default, 0);
        new AniExitFSM { m_FSMType = FSMType.Move, EnterClears = new[] { "Walk" } }.OnStateExit(animator, default, 0);
        Assert.Equal(new[] { "enter Sitdown", "exit Move" }, parent.Calls);
        // m_Triggers is private, and both "Sit" and "Walk" must be gone from it.
        var triggers = (HashSet<int>)typeof(Animator).GetField("m_Triggers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(animator);
        Assert.Empty(triggers);

        Actor other = Add<Actor>();
        // After Init, calls go to the new object only.
        relay.Init(other.gameObject);
        relay.OnStateExit(FSMType.idle);
        Assert.Equal(new[] { "exit idle" }, other.Calls);
    }

    private static T Scripted<T>(Transform parent, System.Action<T> setup) where T : Component
    {
        var go = new GameObject(typeof(T).Name, typeof(RectTransform));
        go.transform.SetParent(parent);
        go.SetActive(false);
        T script = go.AddComponent<T>();
        setup(script);
        go.SetActive(true);
        return script;
    }

    [Fact]
    public void ScreenFitFollowsTheScreenAndTheParentSize()
    {
        // This screen is taller than the 1080x1920 reference.
        EngineHost.SetScreenSize(1080, 2340);
        ParticleSystem light = null;
        // The inactive particle child must still be scaled.
        Scripted<AutoScaleGroup>(null, g =>
        {
            light = new GameObject("Light").AddComponent<ParticleSystem>();
            light.transform.SetParent(g.transform);
            light.gameObject.SetActive(false);
        });
        var stretched = Scripted<AutoScaleGroup>(null, g =>
        {
            FieldInfo mode = typeof(AutoScaleGroup).GetField("m_ScaleMode", BindingFlags.NonPublic | BindingFlags.Instance);
            // The mode field is private. Value 0 stretches only y, as the checks below show.
            mode.SetValue(g, System.Enum.ToObject(mode.FieldType, 0));
        });

        var panel = (RectTransform)new GameObject("Panel", typeof(RectTransform)).transform;
        panel.sizeDelta = new Vector2(1200, 2400);
        var position = Scripted<UIEffectAutoPosition>(panel, p =>
        {
            p.referenceVal = new Vector2(1080, 1920);
            p.referenceEffectsSizeVal = new Vector2(108, 192);
        });
        var scale = Scripted<UIEffectAutoScale>(panel, s =>
        {
            s.referenceVal = new Vector3(1080, 1920);
            s.referenceEffectsSizeVal = new Vector3(1, 1, 3);
            s.isTest = true;
        });
        Frames(1);

        // 1080/2340 is about 0.4615, and divided by 1080/1920 = 0.5625 that gives about 0.8205 on
        // every axis.
        Near(Vector3.one * (1080f / 2340 / (1080f / 1920)), light.transform.localScale);
        // y is 2340/1920 = 1.21875, and x stays 1.
        Near(new Vector3(1, 2340f / 1920, 1), stretched.transform.localScale);
        // The reference offset follows the parent's size: 108 × 1200/1080 = 120 and 192 ×
        // 2400/1920 = 240.
        Near(new Vector2(120, 240), ((RectTransform)position.transform).anchoredPosition);
        // x is 1200/1080, about 1.11, y is 2400/1920 = 1.25, and z keeps 3.
        Near(new Vector3(1200f / 1080, 1.25f, 3), scale.transform.localScale);

        // Once the panel doubles its reference size, the next frame must give 2 on x and y.
        panel.sizeDelta = new Vector2(2160, 3840);
        Frames(1);
        Near(new Vector3(2, 2, 3), scale.transform.localScale);
    }

    [Fact]
    public void LayersSetAllOrOneAndRejectAnIndexPastTheEnd()
    {
        var layers = Add<SetUILayerMono>();
        layers.canvasList = new List<Canvas> { Add<Canvas>(), Add<Canvas>() };
        layers.effList = new List<ParticleSystem> { Add<ParticleSystem>() };
        ParticleSystemRenderer renderer = layers.effList[0].gameObject.AddComponent<ParticleSystemRenderer>();

        layers.SetCanvasLayer(5);
        // With an index only one entry changes. Index 2 of two canvases, and index 1 of one
        // effect, each log an error and change nothing.
        layers.SetCanvasLayer(7, 1);
        layers.SetCanvasLayer(9, 2);
        layers.SetEffLayer(3);
        layers.SetEffLayer(4, 1);

        Assert.Equal(new[] { 5, 7, 3 }, new[] { layers.canvasList[0].sortingOrder, layers.canvasList[1].sortingOrder, renderer.sortingOrder });
        Assert.Equal(2, Lines.FindAll(l => l.StartsWith("[Error]") && l.Contains("is error")).Count);
    }

    [Fact]
    public void RollItemAnnouncesItselfAndRefreshes()
    {
        var items = new List<RollVerticalGroup2Item>();
        EventManager.Instance.AddListener<RollVerticalGroup2Item>(GameEventType.NewRollVerticalGroup2Item, items.Add);
        // Adding the item broadcasts the item itself.
        var item = Add<RollVerticalGroup2Item>();
        int refreshed = -1;
        item.RegisterRefreshData(i => refreshed = i * 10 + item.CurID);

        // CurID is already 3 when the callback runs: 3 × 10 + 3 = 33.
        item.RefreshData(3);

        Assert.Equal(new[] { item }, items);
        Assert.Equal(33, refreshed);
    }

    [Fact]
    public void Test1LogsAppInfoTimesAndEachNetTime()
    {
        Add<Test1>();
        // App info is logged on the first frame, and after that each net-time broadcast is logged
        // as its value.
        Frames(1);
        EventManager.Instance.BroadCastEvent(GameEventType.OnNetTimeChange, 1893456000L);

        Assert.True(Logged("[Log] APPVer :"));
        Assert.True(Logged("[Log] ProName :"));
        Assert.True(Logged("[Log] CompName :"));
        // The time is shown as yyyy-MM-dd HH:mm:ss.
        Assert.Matches(@"^\[Log\] time2 :\d{4}-\d\d-\d\d \d\d:\d\d:\d\d$", Lines.Find(l => l.Contains("time2 :")));
        Assert.Contains("[Log] 1893456000", Lines);
    }

    [Fact]
    public void TestJsonReadsItsDataFile()
    {
        Add<TestJson>();
        Frames(1);

        // The data file's uid must come out as 123, with no exception logged.
        Assert.Contains("[Log] 123", Lines);
        Assert.DoesNotContain(Lines, l => l.StartsWith("[Exception]"));
    }
}
