/*
 * Tests single scripts on bare objects instead of scene "main". The constructor loads an empty
 * scene, which clears the objects, routines and contacts left by earlier tests. The assembly
 * attribute runs the test classes one at a time, because both classes share Frames, PlayerPrefs
 * and Console.
 */
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
    public ScriptTests()
    {
        PlayerPrefs.values.Clear();
        Frames.Register("empty", () => { });
        Frames.Load("empty");
    }

    [Fact]
    public void PieceSpeedFollowsTheScoreTierAndMovesAlongItsHeading()
    {
        // Each row pairs a score with the speed range expected after one frame. Edges such as 5
        // and 6 fall in different ranges.
        var tiers = new (int count, float min, float max)[] {
            (0, 0.7f, 0.7f), (1, 1.5f, 2f), (5, 1.5f, 2f), (6, 2.5f, 3f), (8, 2.5f, 3f),
            (9, 3.5f, 3.9f), (12, 3.9f, 4f), (14, 3.9f, 4f), (15, 4.5f, 4.5f) };
        foreach (var tier in tiers)
        {
            PlayerPrefs.SetInt("Count", tier.count);
            // Earlier pieces stay live and keep moving, but only the new piece is checked.
            AutoMove piece = new GameObject("piece").AddComponent<AutoMove>();
            Frames.Step(1);
            Assert.InRange(piece.speed, tier.min, tier.max);
            float heading = piece.transform.eulerAngles.z * System.MathF.PI / 180;
            // Starting from (0, 0), one frame moves the piece exactly its speed along its heading.
            Assert.Equal(piece.speed * System.MathF.Cos(heading), piece.transform.position.x, 3);
            Assert.Equal(piece.speed * System.MathF.Sin(heading), piece.transform.position.y, 3);
        }
    }

    [Fact]
    public void HeldButtonsTurnTheRingBySliderValueAndReleaseStopsIt()
    {
        GameObject slider = new GameObject("slider");
        slider.AddComponent<Slider>().value = 4;
        GameObject ring = new GameObject("ring");
        ring.AddComponent<CircleMove>().slider = slider;
        GameObject segment = new GameObject("segment");
        segment.transform.position = new Vector3(300, 0, 0);
        segment.transform.parent = ring.transform;
        MoveScript left = new GameObject("left").AddComponent<MoveScript>();
        left.direction = 1;
        MoveScript right = new GameObject("right").AddComponent<MoveScript>();
        right.direction = -1;

        left.OnPointerDown(new PointerEventData());
        // 3 frames at slider value 4 gives 12°.
        Frames.Step(3);
        Assert.Equal(12, ring.transform.eulerAngles.z, 3);
        right.OnPointerDown(new PointerEventData());
        Frames.Step(1);
        // Pressing right replaces left's turn rather than adding to it: 12 − 4 = 8.
        Assert.Equal(8, ring.transform.eulerAngles.z, 3);
        right.OnPointerUp(new PointerEventData());
        Frames.Step(5);
        // Releasing right stops the turn even though left was never released.
        Assert.Equal(8, ring.transform.eulerAngles.z, 3);
        // The segment was placed at (300, 0) before parenting and turns with the ring: y = 300 sin
        // 8°, about 41.75.
        Assert.Equal(300 * System.MathF.Sin(8 * System.MathF.PI / 180), segment.transform.position.y, 3);
    }

    [Fact]
    public void OnlyStatusAboveZeroIsSuccess()
    {
        Assert.True(CommonTypesUtil.StatusIsSuccess(ResponseStatus.Success));
        // Zero counts as failure, just like negative values.
        Assert.False(CommonTypesUtil.StatusIsSuccess((ResponseStatus)0));
        Assert.False(CommonTypesUtil.StatusIsSuccess(ResponseStatus.Failure));
    }
}
