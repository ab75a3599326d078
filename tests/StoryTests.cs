/*
 * Exercises the story-scene components one at a time. Each test builds a small object tree with
 * Play.Make and sets the fields the component reads. It then advances game time with Play.Step at
 * 60 frames a second and asserts positions, rotations, scales or parenting. Several tests share
 * static MainGame fields such as isGiftBoxOpen and canvas2, so one test's leftover values can
 * reach the next unless they are reset or set again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this reset runs before each one. The fixed
    /// 1440x2560 screen keeps the position ranges below meaningful.
    /// </summary>
    public StoryTests()
    {
        EngineHost.Reset();
        Screen.width = 1440;
        Screen.height = 2560;
    }

    [Fact]
    public void ElfMovesKeepsEachElfOnItsHalf()
    {
        var left = Play.Make<ElfMoves>("elf0");
        var right = Play.Make<ElfMoves>("elf1");
        // The tags pair with the halves asserted below: elfNo_0 must stay within x -620..-50 and
        // elfNo_1 within 50..620.
        left.tag = "elfNo_0";
        right.tag = "elfNo_1";
        left.transform.localPosition = new Vector3(-100, 500, 0);
        right.transform.localPosition = new Vector3(100, 500, 0);
        left.isStart = right.isStart = true;
        float leftMin = 0, rightMax = 0;
        // 1200 frames of 1/60 s is 20 s of game time. The range is checked on every frame.
        for (int i = 0; i < 1200; i++)
        {
            Play.Step();
            Assert.InRange(left.transform.localPosition.x, -620, -50);
            Assert.InRange(right.transform.localPosition.x, 50, 620);
            leftMin = Math.Min(leftMin, left.transform.localPosition.x);
            rightMax = Math.Max(rightMax, right.transform.localPosition.x);
        }
        // Both extremes start at 0, so this only passes if each elf moved outward past its start
        // of ±100 by more than 10 units. An elf that stands still fails.
        Assert.True(leftMin < -110 && rightMax > 110);
    }

    [Fact]
    public void ElfShakeHandWavesAndThrowsAFlowerThatLands()
    {
        var canvas = Play.Make<MainGame>("canvas2");
        Play.Make<RectTransform>("flower0", canvas);
        var elf = Play.Make<RectTransform>("elf", canvas);
        elf.localPosition = new Vector3(-400, 300, 0);
        var hand = Play.Make<ElfShakeHand>("hand", elf);
        hand.tag = "elfNo_0";
        hand.transform.localPosition = new Vector3(50, 100, 0);
        float z = 0, step = 0;
        // Runs until the first flower is thrown, capped at 20 s so a hand that never throws ends
        // the loop.
        while (hand.flowerCnt == 0 && Time.time < 20)
        {
            Play.Step();
            // Per-frame change of the z angle, wrapped into -180..180. For example, going from 359
            // to 1 gives (1-359+540)%360-180 = 2, not -358.
            step = Math.Max(step, Math.Abs((hand.transform.localRotation.eulerAngles.z - z + 540) % 360 - 180));
            z = hand.transform.localRotation.eulerAngles.z;
        }
        // The throw must come between 11 and 17.3 s, with the arm near 310 degrees and no frame
        // turning it more than 3 degrees.
        Assert.InRange(Time.time, 11, 17.3f);
        Assert.InRange(z, 308, 312);
        Assert.InRange(step, 1, 3);

        Play.Step(4.5f);
        Assert.Equal(0, hand.transform.localRotation.eulerAngles.z);
        // flower0 was made first under the canvas, so it is child 0. After 4.5 s the hand is back
        // at 0 and the flower has settled, and it must not move over another second.
        Transform flower = MainGame.canvas2.GetChild(0);
        float landed = flower.localPosition.y;
        Assert.InRange(landed, -360, -40);
        Play.Step(1);
        Assert.Equal(landed, flower.localPosition.y);
    }

    [Fact]
    public void HandsUpRaisesAndLowersTheArm()
    {
        var left = Play.Make<HandsUp>("leftArm");
        left.tag = "Larm";
        left.status = 2;
        var right = Play.Make<HandsUp>("rightArm");
        right.status = 3;
        // Both arms have children named armU and armL. Index 0 of each array is the left arm,
        // index 1 the right.
        Transform[] upper = { Play.Make<Transform>("armU", left), Play.Make<Transform>("armU", right) };
        Transform[] lower = { Play.Make<Transform>("armL", left), Play.Make<Transform>("armL", right) };

        // At 1.9 s the left arm, with status 2, is raised and its upper part squashed to 0.3. The
        // right arm, with status 3, has not yet moved.
        Play.Step(1.9f);
        Assert.InRange(lower[0].localRotation.eulerAngles.z, 235, 245);
        Assert.Equal(0.3f, upper[0].localScale.y);
        Assert.Equal(0, lower[1].localRotation.eulerAngles.z);
        Play.Step(0.4f);
        Assert.InRange(lower[1].localRotation.eulerAngles.z, 270, 355);
        Assert.Equal(Vector3.one, upper[1].localScale);
        Play.Step(1);
        Assert.Equal(0, lower[1].localRotation.eulerAngles.z);
        Assert.Equal(Vector3.zero, lower[1].localPosition);
        Assert.Equal(Vector3.one, upper[1].localScale);

        // Switching the left arm to status 3 must bring it back to rest within 3 s.
        left.status = 3;
        Play.Step(3);
        Assert.Equal(0, lower[0].localRotation.eulerAngles.z);
        Assert.Equal(Vector3.one, upper[0].localScale);
    }

    [Fact]
    public void BirdHoversAtTheCentreDropsTheGiftBoxAndFliesOut()
    {
        var canvas = Play.Make<MainGame>("canvas2");
        var bird = Play.Make<BirdFly>("RedBird");
        bird.transform.localPosition = new Vector3(600, 1000, 0);
        Play.Make<Transform>("lWing", bird);
        Play.Make<Transform>("rWing", bird);
        var box = Play.Make<Transform>("Gift_box", bird);
        box.localPosition = new Vector3(0, -100, 0);
        Play.Make<Image>("sparkle2", Play.Make<Image>("whiteSparkle"));
        MainGame.isGiftBoxOpen = true;

        // Starting from (600,1000), the bird must reach x -23..-13 by 3.5 s and hover there for a
        // second, still carrying the box.
        Play.Step(3.5f);
        float x = bird.transform.localPosition.x;
        Assert.InRange(x, -23, -13);
        Play.Step(1);
        Assert.Equal(x, bird.transform.localPosition.x);
        Assert.Same(bird.transform, box.parent);

        // Two seconds later the box has been reparented to the canvas at the hover x. The bird has
        // moved on left and the open flag set above is cleared.
        Play.Step(2);
        Assert.Same(canvas.transform, box.parent);
        Assert.Equal(new Vector3(x, 0, 0), box.localPosition);
        Assert.True(bird.transform.localPosition.x < x - 100);
        Assert.False(MainGame.isGiftBoxOpen);
        Assert.False(bird.isOut);

        Play.Step(8);
        Assert.True(bird.isOut);
        // After leaving, the bird is parked at a fixed off-screen spot with isOut set.
        Assert.Equal(new Vector3(-1000, 1040, 0), bird.transform.localPosition);
    }

    [Fact]
    public void DetectTouchOpensTheGiftBox()
    {
        Play.Make<DetectTouch>("Gift_box");
        MainGame.isGiftBoxOpen = false;
        // Tap finds the object by name, sends a pointer down and steps one frame, which is enough
        // to flip the flag from false.
        Play.Tap("Gift_box");
        Assert.True(MainGame.isGiftBoxOpen);
    }
}
