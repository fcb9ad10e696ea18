/*
 * Tests timers and events by advancing engine frames with EngineTest's Frames helper and checking
 * counters that lambdas capture. Delays hang off a plain object, listeners are registered on the
 * EventManager singleton, and frame hooks belong to components created with Add. SemctlBool and
 * BufferingQueue are called directly, without frames.
 */
using System.Collections.Generic;
using VELBEVEX;
using VELBEVEX.Timers;
using Xunit;

/// <summary>Delays, events, frame listeners, SemctlBool and BufferingQueue.</summary>
public class TimerEventTests : EngineTest
{
    [Fact]
    public void DelaysRunOnceAfterTheirTimeAndCancelledOnesNever()
    {
        var owner = new object();
        int first = 0, second = 0, third = 0, cancelled = 0;
        owner.Delay(0.5f, () => first++);
        owner.Delay(() => second++, 0.3f);
        // With no delay given, the callback still waits for a frame, and it has run after the
        // first 0.1 s frame.
        owner.Delay(() => third++);
        ulong id = owner.Delay(0.2f, () => cancelled++);

        // Cancelling works once, and the same id then reports false; the cancelled callback never
        // fires, even after 1.4 s.
        Assert.True(owner.CancelDelay(id));
        Assert.False(owner.CancelDelay(id));
        Frames(1, 0.1f);
        Assert.Equal(new[] { 0, 0, 1 }, new[] { first, second, third });
        // At 0.4 s the 0.3 s delay has fired but the 0.5 s one has not.
        Frames(3, 0.1f);
        Assert.Equal(new[] { 0, 1, 1 }, new[] { first, second, third });
        Frames(10, 0.1f);
        Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { first, second, third, cancelled });
    }

    [Fact]
    public void ListenersGetBroadcastsOfTheirTypeAndArgument()
    {
        var codes = new List<int>();
        var texts = new List<string>();
        EventManager.Instance.AddListener<int>(GameEventType.GM, codes.Add);
        EventManager.Instance.AddListener<string>(GameEventType.GM, texts.Add);

        EventManager.Instance.BroadCastEvent(GameEventType.GM, 7);
        EventManager.Instance.BroadCastEvent(GameEventType.GM, "x");
        // Dispatch matches both the event type and the argument type, so NetStatus reaches no GM
        // listener and the long 9L is not delivered to the int listener.
        EventManager.Instance.BroadCastEvent(GameEventType.NetStatus, 8);
        EventManager.Instance.BroadCastEvent(GameEventType.GM, 9L);

        Assert.Equal(new[] { 7 }, codes);
        Assert.Equal(new[] { "x" }, texts);
    }

    private class Counter : Mono2Base
    {
        public int Updates;
        public int FixedUpdates;
        public void Listen() { AddOnUpdate(); AddOnFixedUpdate(); }
        public void Unlisten() { RemoveOnUpdate(); }
        protected override void OnUpdate() { Updates++; }
        protected override void OnFixedUpdate() { FixedUpdates++; }
    }

    private class PlainCounter : MonoBase
    {
        public int Updates;
        public void Listen() { AddOnUpdate(); }
        protected override void OnUpdate() { Updates++; }
        protected override void OnFixedUpdate() { }
    }

    [Fact]
    public void FrameListenersRunEachFrameStopOnDisableAndMono2BaseReAdds()
    {
        Counter counter = Add<Counter>();
        PlainCounter plain = Add<PlainCounter>();
        counter.Listen();
        // The second Listen must not double the count: three frames give exactly three updates.
        counter.Listen();
        plain.Listen();
        Frames(3);
        Assert.Equal(new[] { 3, 3, 3 }, new[] { counter.Updates, counter.FixedUpdates, plain.Updates });

        // While inactive, neither class counts; on enable Mono2Base adds its hooks again (3 to 5)
        // but MonoBase stays at 3.
        counter.gameObject.SetActive(false);
        plain.gameObject.SetActive(false);
        Frames(2);
        counter.gameObject.SetActive(true);
        plain.gameObject.SetActive(true);
        Frames(2);
        Assert.Equal(new[] { 5, 5, 3 }, new[] { counter.Updates, counter.FixedUpdates, plain.Updates });

        // Removed on purpose, it stays removed across a disable and enable.
        counter.Unlisten();
        counter.gameObject.SetActive(false);
        counter.gameObject.SetActive(true);
        Frames(2);
        // Only the update hook was removed, so fixed updates go from 5 to 7.
        Assert.Equal(new[] { 5, 7 }, new[] { counter.Updates, counter.FixedUpdates });
    }

    [Fact]
    public void SemctlBoolActsOncePerChangeAndBufferingQueueSwaps()
    {
        int begins = 0, ends = 0;
        var semctl = new SemctlBool(() => begins++, () => ends++);
        // An End before any Begin does nothing, and repeats are ignored, so only the first Begin,
        // the first End and the last Begin fire.
        semctl.End();
        semctl.Begin();
        semctl.Begin();
        semctl.End();
        semctl.End();
        semctl.Begin();
        Assert.Equal(new[] { 2, 1 }, new[] { begins, ends });

        var queue = new BufferingQueue<int>();
        queue.Add(1);
        queue.Add(new List<int> { 2, 3 });
        List<int> filled = queue.Get();
        Assert.Equal(new[] { 1, 2, 3 }, filled);
        queue.Add(4);
        Assert.Equal(new[] { 4 }, queue.Get());
        // The list from the first Get is empty by the time the second Get returns, so a caller
        // must be done with one result before the next Get.
        Assert.Empty(filled);
    }
}
