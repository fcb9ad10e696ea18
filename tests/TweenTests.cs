/*
 * Runs the tweened UI scripts frame by frame and checks scale, position or angle at chosen
 * moments. Each component sits on a new GameObject with a RectTransform so that it has an
 * anchoredPosition. Elapsed time is the frame count multiplied by the frame length given to
 * Frames.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The tweened UI scripts, run on the stand-in's frames.</summary>
public class TweenTests : EngineTest
{
    /// <summary>
    /// anchoredPosition is set before T is added, so the component starts from the intended home
    /// position.
    /// </summary>
    private static T AddUI<T>(Vector2 anchoredPosition) where T : Component
    {
        var go = new GameObject(typeof(T).Name, typeof(RectTransform));
        ((RectTransform)go.transform).anchoredPosition = anchoredPosition;
        return go.AddComponent<T>();
    }

    [Fact]
    public void AutoScalingPulsesInFourLegsAndLoops()
    {
        var scaling = AddUI<UIAutoScaling>(Vector2.zero);
        scaling.StartScaling();
        var scales = new List<float>();
        for (int leg = 0; leg < 5; leg++)
        {
            // Each leg is 15 frames of 0.05 s (0.75 s), and the samples 0.95, 1, 1.05, 1, 0.95
            // show shrink, return, grow, return, then a restart.
            Frames(15, 0.05f);
            scales.Add(scaling.transform.localScale.x);
        }
        scaling.StopScaling();
        // After StopScaling, the scale stays at the last sample.
        Frames(5, 0.05f);

        Assert.Equal(new[] { 0.95f, 1f, 1.05f, 1f, 0.95f }, scales.ConvertAll(s => (float)System.Math.Round(s, 2)));
        Assert.Equal(scales[4], scaling.transform.localScale.x);
    }

    [Fact]
    public void UpAndDownMoveBouncesByOffAndKillReturnsHome()
    {
        var move = AddUI<UIUpAndDownMove>(new Vector2(5, 100));
        var rect = (RectTransform)move.transform;
        float low = float.MaxValue, high = float.MinValue;
        // Over 0.3 s, y stays between home (100) and about 110.
        for (int i = 0; i < 30; i++)
        {
            Frames(1, 0.01f);
            low = System.Math.Min(low, rect.anchoredPosition.y);
            high = System.Math.Max(high, rect.anchoredPosition.y);
        }
        move.Kill();
        Frames(5, 0.01f);

        Assert.InRange(low, 99.99f, 101f);
        Assert.InRange(high, 109f, 110.01f);
        // Kill restores the exact starting position.
        Assert.Equal(new Vector2(5, 100), rect.anchoredPosition);
    }

    [Fact]
    public void TurntableWrapsAroundEndsOnItsAngleAndCallsBackOnce()
    {
        var table = AddUI<UITurntable>(Vector2.zero);
        table.transform.localEulerAngles = new Vector3(0, 0, 30);
        int ended = 0;
        // RegisterEndEvent returns the table, which lets StartButton be chained; the turn from 30
        // to 90 degrees is unfinished at 1.2 s and done by 4.2 s, with one callback.
        table.RegisterEndEvent(() => ended++).StartButton(90);
        Frames(60, 0.02f);
        Assert.Equal(0, ended);
        Frames(150, 0.02f);

        Assert.Equal(90, table.transform.localEulerAngles.z, 1);
        Assert.Equal(1, ended);
    }

    [Fact]
    public void FloatingImagesFlyToTheTargetAndReportEach()
    {
        var parent = (RectTransform)new GameObject("Canvas", typeof(RectTransform)).transform;
        var arrived = new List<Image>();
        // Each of the three factory-made images flies to (100, 200) and is passed to the arrival
        // callback.
        ToolsUIFloating.Instance.Floating(new Vector3(0, 0, 0), new Vector3(100, 200, 0), 3, parent,
            () => AddUI<Image>(Vector2.zero), arrived.Add);
        Frames(60, 0.02f);

        Assert.Equal(3, arrived.Count);
        Assert.All(arrived, image => Near(new Vector3(100, 200, 0), image.transform.position));
    }

    [Fact]
    public void TestMovesWaitThenReachTheirTargets()
    {
        var marker = (RectTransform)new GameObject("Target", typeof(RectTransform)).transform;
        marker.position = new Vector3(100, 50, 2);
        var move = AddUI<TestMove>(new Vector2(0, 10));
        move.rect1 = (RectTransform)AddUI<Image>(new Vector2(300, 40)).transform;
        var path = AddUI<DoTweenTestMove>(Vector2.zero);
        path.target = marker;
        var rotate = Add<TransformAutoRotate>();

        // At 0.5 s the rotator is at 90 degrees and the movers are still waiting; by 4 s TestMove
        // has rect1's x of 300 with its own y of 10, and the path mover is at the marker.
        Frames(25, 0.02f);
        Assert.Equal(90, rotate.transform.localEulerAngles.z, 1);
        Frames(25, 0.02f);
        Assert.Equal(new Vector2(0, 10), ((RectTransform)move.transform).anchoredPosition);
        Assert.Equal(Vector3.zero, path.transform.position);
        Frames(150, 0.02f);

        Near(new Vector2(300, 10), ((RectTransform)move.transform).anchoredPosition);
        Near(marker.position, path.transform.position);
    }
}
