/*
 * Checks the tween library by attaching tweens to engine objects with RunTween and stepping a
 * simulated engine with EngineHost.RunFrames, then asserting values part-way through and at the
 * end. Each test starts with EngineHost.Reset so that no objects or running tweens carry over from
 * another test. The later tests work below the components: they call the easing table directly,
 * step value simulators by hand and play async scenarios on the same frame loop.
 */
using System.Collections.Generic;
using Hive.Async.Scenarios;
using Hive.Async.Scenarios.Impl;
using Hive.Simulators;
using Hive.ValueProviders;
using Tween;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TweenTests
{
    [Fact]
    public void PositionToMovesOverTheFramesAndEndsExactlyAtItsEnd()
    {
        EngineHost.Reset();
        var transform = new GameObject("Moved").transform;
        transform.localPosition = new Vector3(1f, 2f, 7f);
        var end = new Vector3(0.1f, 0.3f, 0.7f);

        transform.RunTween(new PositionTo(end, 0.5f));
        EngineHost.RunFrames(15);
        Assert.InRange(transform.localPosition.x, 0.2f, 0.9f);
        Assert.InRange(transform.localPosition.z, 0.8f, 6.9f);

        // Exact equality here: a finished tween must land on its stored end value, not merely near
        // it.
        EngineHost.RunFrames(20);
        Assert.Equal(end.x, transform.localPosition.x);
        Assert.Equal(end.y, transform.localPosition.y);
        Assert.Equal(end.z, transform.localPosition.z);
    }

    [Fact]
    public void UnionScalesRotatesAndColoursASpriteTogether()
    {
        EngineHost.Reset();
        var sprite = new GameObject("Flash").AddComponent<tk2dSprite>();
        var color = new Color(0.3f, 0.1f, 0.7f, 0.25f);

        // The rotation lasts 0.5 seconds and the scale and colour last 1 second, so after 36
        // frames the rotation is done while the others are part-way; the rotation must then hold
        // 90 while they finish.
        sprite.RunTween(new Union(
            new ScaleTo(new Vector3(3f, 3f, 3f), 1f, Axes.All),
            new RotationBy(new Vector3(0f, 0f, 90f), 0.5f, Space.Self),
            new ColorTo(color, 1f, ColorChannels.RGBA)));
        EngineHost.RunFrames(36);
        Assert.Equal(90f, sprite.transform.localEulerAngles.z, 2);
        Assert.InRange(sprite.transform.localScale.x, 1.5f, 2.9f);
        Assert.InRange(sprite.color.a, 0.3f, 0.9f);

        EngineHost.RunFrames(30);
        Assert.Equal(new[] { 3f, 3f, 3f }, new[] { sprite.transform.localScale.x, sprite.transform.localScale.y, sprite.transform.localScale.z });
        Assert.Equal(new[] { color.r, color.g, color.b, color.a }, new[] { sprite.color.r, sprite.color.g, sprite.color.b, sprite.color.a });
        Assert.Equal(90f, sprite.transform.localEulerAngles.z, 3);
    }

    [Fact]
    public void SequenceRunsItsPartsInOrderEachFromWhereTheLastEnded()
    {
        EngineHost.Reset();
        var transform = new GameObject("Seq").transform;
        var atInvoke = Vector3.zero;

        // PositionBy adds to wherever PositionTo left the transform, and the InvokeAction between
        // them runs once the first move ends, so it records (2, 0, 0) and the end is (2, 3, 0).
        transform.RunTween(new Sequence(
            new PositionTo(new Vector3(2f, 0f, 0f), 0.5f),
            new InvokeAction(() => atInvoke = transform.localPosition),
            new PositionBy(new Vector3(0f, 3f, 0f), 0.5f)));
        EngineHost.RunFrames(15);
        Assert.InRange(transform.localPosition.x, 0.5f, 1.5f);
        Assert.Equal(0f, transform.localPosition.y);

        EngineHost.RunFrames(30);
        Assert.Equal(new Vector3(2f, 0f, 0f), atInvoke);
        Assert.InRange(transform.localPosition.y, 1f, 2.9f);

        EngineHost.RunFrames(20);
        Assert.Equal(2f, transform.localPosition.x);
        Assert.Equal(3f, transform.localPosition.y);
    }

    [Fact]
    public void StopAllTweensStopsThemAndStopTweenOnlyTheTagged()
    {
        EngineHost.Reset();
        var transform = new GameObject("Stopped").transform;
        var tagged = new PositionTo(new Vector3(10f, 0f, 0f), 1f);
        // The tag lets StopTween(5) stop this move alone; the untagged ScaleTo runs on until
        // StopAllTweens.
        tagged.Tag = 5;
        transform.RunTween(tagged);
        transform.RunTween(new ScaleTo(4f, 4f, 1f));
        EngineHost.RunFrames(10);

        transform.StopTween(5);
        var x = transform.localPosition.x;
        EngineHost.RunFrames(10);
        Assert.Equal(x, transform.localPosition.x);
        Assert.True(transform.localScale.x > 1.5f);

        transform.StopAllTweens();
        var scale = transform.localScale.x;
        EngineHost.RunFrames(60);
        Assert.Equal(scale, transform.localScale.x);
    }

    [Fact]
    public void BounceInnerShrinksAndSpringsBackToExactlyOne()
    {
        EngineHost.Reset();
        var transform = new GameObject("Button").transform;
        // Scale z is 2 so the test can see that the bounce leaves z alone.
        transform.localScale = new Vector3(1f, 1f, 2f);

        // BounceInner starts 5 frames into a running BounceOuter, so it must take over that bounce
        // and still end at exactly 1.
        transform.BounceOuter();
        EngineHost.RunFrames(5);
        transform.BounceInner();
        var smallest = 1f;
        // The dip is only visible mid-way, so the smallest x over 40 frames is kept, and it must
        // fall between 0.75 and 0.85.
        for (var i = 0; i < 40; i++)
        {
            EngineHost.RunFrame();
            smallest = Mathf.Min(smallest, transform.localScale.x);
        }

        Assert.InRange(smallest, 0.75f, 0.85f);
        Assert.Equal(new[] { 1f, 1f, 2f }, new[] { transform.localScale.x, transform.localScale.y, transform.localScale.z });
    }

    [Fact]
    public void FlyAwayFadesAndLiftsTheLabelThenDestroysIt()
    {
        EngineHost.Reset();
        "+5".FlyAway(null, 40, Color.red, new Vector3(0f, 10f, 0f), 100f);
        var label = GameObject.Find("FlyAwayText").GetComponent<TextLabel>();

        EngineHost.RunFrames(45);
        Assert.InRange(label.Color.a, 0.1f, 0.9f);
        Assert.Equal(1f, label.Color.r);
        Assert.InRange(label.transform.localPosition.y, 60f, 110f);

        EngineHost.RunFrames(50);
        // Destroyed engine objects compare equal to null, so this checks that the label removed
        // itself.
        Assert.True(label == null);
    }

    [Fact]
    public void OpacityToOnATweenTargetGoesThroughItsColourAndKeepsTheRgb()
    {
        EngineHost.Reset();
        var go = new GameObject("Mesh");
        var mesh = new Mesh { vertices = new Vector3[3], colors = new[] { Color.red, Color.red, Color.red } };
        go.AddComponent<MeshFilter>().sharedMesh = mesh;
        var target = go.AddComponent<MeshTweenTarget>();

        // EaseSinOut only bends the timing; once the half-second tween ends, every vertex has
        // alpha 0.2 and keeps its red.
        target.RunTween(new EaseSinOut(new OpacityTo(0.2f, 0.5f)));
        EngineHost.RunFrames(40);
        Assert.All(go.GetComponent<MeshFilter>().mesh.colors, c => Assert.Equal(new Color(1f, 0f, 0f, 0.2f), c));
    }

    [Fact]
    public void AxesMasksLeaveTheOtherAxesAlone()
    {
        EngineHost.Reset();
        var transform = new GameObject("Masked").transform;
        transform.localPosition = new Vector3(5f, 5f, 7f);
        transform.localScale = new Vector3(1f, 1f, 4f);

        // Axes.XY moves only x and y, so z stays 7; the two-value ScaleTo likewise leaves scale z
        // at 4.
        transform.RunTween(new PositionTo(-300f, 0f, 0f, 0.5f, Space.Self, Axes.XY));
        transform.RunTween(new ScaleTo(2f, 3f, 0.5f));
        EngineHost.RunFrames(40);
        Assert.Equal(new Vector3(-300f, 0f, 7f), transform.localPosition);
        Assert.Equal(new Vector3(2f, 3f, 4f), transform.localScale);
    }

    [Fact]
    public void EaseWrappersBendTimeTheirWayAndStillEndAtTheEnd()
    {
        EngineHost.Reset();
        var fast = new GameObject("Out").transform;
        var slow = new GameObject("In").transform;
        // At the same frame, exponential out is nearly there and exponential in has barely moved;
        // both still end on exactly one, with PositionBy adding one to the zero start.
        fast.RunTween(Tween.Tween.EaseExponentialOut(Tween.Tween.PositionTo(Vector3.one, 1f)));
        slow.RunTween(Tween.Tween.EaseExponentialIn(Tween.Tween.PositionBy(Vector3.one, 1f)));

        EngineHost.RunFrames(30);
        Assert.True(fast.localPosition.x > 0.9f);
        Assert.True(slow.localPosition.x < 0.1f);

        EngineHost.RunFrames(35);
        Assert.Equal(Vector3.one, fast.localPosition);
        Assert.Equal(Vector3.one, slow.localPosition);
    }

    [Fact]
    public void RepeatForeverRestartsItsTweenWithTheTimeLeftOver()
    {
        EngineHost.Reset();
        var transform = new GameObject("Finger").transform;
        int loops = 0, instants = 0;

        // Eight frames of 0.25 seconds make 2 seconds. The half-second loop counts its first start
        // plus one per half second used up, leftover frame time included: 1 + 2 / 0.5 = 5. The
        // instant action takes no time, so it runs once per frame: 8.
        transform.RunTween(new RepeatForever(new Sequence(new InvokeAction(() => loops++), new Delay(0.5f))));
        transform.RunTween(new RepeatForever(new InvokeAction(() => instants++)));
        EngineHost.RunFrames(8, 0.25f);

        Assert.Equal(5, loops);
        Assert.Equal(8, instants);
    }

    [Fact]
    public void EveryEaseTypeStartsAtTheStartEndsAtTheEndAndLeansItsWay()
    {
        EngineHost.Reset();
        // Stepping by 4 from QuadOut relies on each curve family taking four consecutive EaseType
        // values in the order out, in, in-out, out-in, all before EndValue.
        for (var type = EaseType.QuadOut; type < EaseType.EndValue; type += 4)
        {
            var easeOut = EaseFunctionPerformer.Ease[type];
            var easeIn = EaseFunctionPerformer.Ease[type + 1];
            var inOut = EaseFunctionPerformer.Ease[type + 2];
            var outIn = EaseFunctionPerformer.Ease[type + 3];
            foreach (var ease in new[] { easeOut, easeIn, inOut, outIn })
            {
                // The arguments read as elapsed time, start, change and duration: time 0 gives the
                // start 0, and the full 2 seconds gives 0 + 8.
                Assert.Equal(0f, ease(0f, 0f, 8f, 2f), 3);
                Assert.Equal(8f, ease(2f, 0f, 8f, 2f), 3);
            }
            // At half the time, an out curve is past half the change (4) and an in curve is short
            // of it; in-out and out-in are checked at a quarter of the time against a quarter of
            // the change (2).
            Assert.True(easeOut(1f, 0f, 8f, 2f) > 4f, type.ToString());
            Assert.True(easeIn(1f, 0f, 8f, 2f) < 4f, type.ToString());
            Assert.True(inOut(0.5f, 0f, 8f, 2f) < 2f, type.ToString());
            Assert.True(outIn(0.5f, 0f, 8f, 2f) > 2f, type.ToString());
        }
        // Linear at 1 of 2 seconds gives 0 + 6 × 1 / 2 = 3; EndValue gives start plus change even
        // at zero time.
        Assert.Equal(3f, EaseFunctionPerformer.Ease[EaseType.Linear](1f, 0f, 6f, 2f));
        Assert.Equal(6f, EaseFunctionPerformer.Ease[EaseType.EndValue](0f, 0f, 6f, 0f));
    }

    [Fact]
    public void EachSimulatorDrivesItsValueKindThroughTheFactorysProvider()
    {
        EngineHost.Reset();
        var go = new GameObject("Sim");
        var audio = go.AddComponent<AudioSource>();
        var camera = go.AddComponent<Camera>();
        camera.orthographic = true;
        var material = new Material();
        material.color = Color.white;
        var mesh = new GameObject("Mesh").AddComponent<MeshFilter>();
        mesh.mesh.vertices = new Vector3[2];
        mesh.mesh.colors = new[] { Color.white, Color.white };
        var counter = 0;
        var linear = new EaseSimulateFunction(EaseFunctionPerformer.Ease[EaseType.Linear]);
        // All of these use the linear curve over 1 second. To heads for the value given, while
        // Shift adds it to the start: volume goes from the engine default 1 toward 0.25, so
        // half-way is 1 + (0.25 − 1) × 0.5 = 0.625, and orthographic size goes 5 → 6 → 7. The int
        // simulator reads and writes counter through the proxy, 0 → 5 → 10.
        var simulators = new ISimulator[]
        {
            new FloatTweenSimulator(go, ValueKind.Float_AudioVolume, 0.25f, 1f, linear, TweenEndValueType.To),
            new FloatTweenSimulator(go, ValueKind.Float_CameraOrthoSize, 2f, 1f, linear, TweenEndValueType.Shift),
            new ColorTweenSimulator(material, ValueKind.Color_Main, Color.black, 1f, linear, TweenEndValueType.To),
            new ColorTweenSimulator(mesh, ValueKind.Color_Main, Color.black, 1f, linear, TweenEndValueType.To),
            new IntTweenSimulator(new ProxyValueProvider<int>(() => counter, v => counter = v), null, 10, 1f, linear, TweenEndValueType.To),
            new QuaternionTweenSimulator(go, ValueKind.Quaternion_TransformLocalAngle, new Vector3(0f, 0f, 90f), 1f, linear, TweenEndValueType.To),
        };

        foreach (var simulator in simulators) simulator.Simulate(0.5f);
        Assert.Equal(0.625f, audio.volume, 4);
        Assert.Equal(6f, camera.orthographicSize, 4);
        Assert.Equal(0.5f, material.color.g, 4);
        Assert.Equal(5, counter);
        Assert.Equal(45f, go.transform.localEulerAngles.z, 2);

        foreach (var simulator in simulators) simulator.Simulate(1f);
        Assert.Equal(0.25f, audio.volume, 4);
        Assert.Equal(7f, camera.orthographicSize, 4);
        Assert.Equal(0f, material.color.g, 4);
        Assert.Equal(new[] { Color.black, Color.white }, mesh.mesh.colors);
        Assert.Equal(10, counter);
        Assert.Equal(90f, go.transform.localEulerAngles.z, 2);
    }

    [Fact]
    public void AsyncScenarioWaitsItsTimeThenRunsItsAction()
    {
        EngineHost.Reset();
        var ran = false;

        // The action item waits for the one-second wait item: 50 frames fall short of it and 65
        // cover it.
        new AsyncScenario(new TimeWaiterScenarioItem(1f), new ActionScenarioItem(() => ran = true)).Play();
        EngineHost.RunFrames(50);
        Assert.False(ran);

        EngineHost.RunFrames(15);
        Assert.True(ran);
    }

    [Fact]
    public void ScenarioTweensStartFromTheValueWhenPlayedAndReachTheirEnd()
    {
        EngineHost.Reset();
        var go = new GameObject("Ui");
        var rect = go.AddComponent<RectTransform>();
        var image = go.AddComponent<Image>();
        rect.sizeDelta = new Vector2(10f, 10f);
        // The size item is built at 10 × 10, but sizeDelta is set to 100 × 100 right after Play
        // and before the quarter-second wait ends, so the tween starts from 100 × 100. Part-way, x
        // lies between 100 and 300 and y between 100 and 50, while the fill item after it has not
        // yet touched the fill amount.
        var size = new SizeTweenScenarioItem(rect, new Vector2(300f, 50f), 0.5f, EaseType.QuadOut);

        new AsyncScenario(new TimeWaiterScenarioItem(0.25f), size, new SpriteFillTweenScenarioItem(go, 0.4f)).Play();
        rect.sizeDelta = new Vector2(100f, 100f);
        EngineHost.RunFrames(30);
        Assert.InRange(rect.sizeDelta.x, 110f, 290f);
        Assert.InRange(rect.sizeDelta.y, 51f, 99f);
        Assert.Equal(1f, image.fillAmount);

        EngineHost.RunFrames(30);
        Assert.Equal(300f, rect.sizeDelta.x, 3);
        Assert.Equal(50f, rect.sizeDelta.y, 3);
        Assert.Equal(0.4f, image.fillAmount, 5);
    }
}
