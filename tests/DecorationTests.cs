/*
 * Steps each decoration component on a reset engine host and checks what it changes: rotation,
 * scale pulses, colour and visibility blinks, where a spawned object lands, timed hiding and
 * sprite swaps.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DecorationTests
{
    public DecorationTests()
    {
        EngineHost.Reset();
    }

    [Fact]
    public void AutoRotateTurnsAtItsSpeed()
    {
        var rotate = Play.Make<AutoRotate>("star");
        rotate.speed = new Vector3(0, 0, 90);
        Play.Step(0.5f);
        // 90 degrees a second for 0.5 s gives 45 degrees, checked to a tenth of a degree.
        Assert.InRange(rotate.transform.localRotation.eulerAngles.z, 44.9f, 45.1f);
    }

    [Fact]
    public void BlastEffectGrowsThenResets()
    {
        var blast = Play.Make<BlastEffect>("blast");
        blast.transform.localScale = Vector3.one * 0.1f;
        blast.isActing = true;
        Play.Step(0.1f);
        Assert.InRange(blast.transform.localScale.x, 0.15f, 0.6f);
        Play.Step(0.5f);
        // By 0.6 s the act is over: the scale is back to exactly its starting 0.1 and isActing is
        // cleared, and the run below grows again from there.
        Assert.Equal(0.1f, blast.transform.localScale.x);
        Assert.False(blast.isActing);

        blast.isActing = true;
        Play.Step(0.1f);
        Assert.InRange(blast.transform.localScale.x, 0.15f, 0.6f);
    }

    [Fact]
    public void BlinkEffectAndHeartBlinkBlink()
    {
        Image glow = Play.Make<Image>("glow");
        glow.gameObject.AddComponent<BlinkEffect>();
        Image heart = Play.Make<Image>("heart");
        heart.gameObject.AddComponent<HeartBlink>();
        Play.Step(0.4f);
        // By 0.4 s the glow has moved off white but stays within these green and alpha bounds; the
        // heart is hidden at 0.4 s and visible again at 0.75 s.
        Assert.InRange(glow.color.g, 180 / 255f, 254 / 255f);
        Assert.InRange(glow.color.a, 190 / 255f, 254 / 255f);
        Assert.False(heart.enabled);
        Play.Step(0.35f);
        Assert.True(heart.enabled);
    }

    [Fact]
    public void ButtonBlinkPulsesWithinItsBoundsAndResetsOffScreen()
    {
        var blink = Play.Make<ButtonBlink>("button");
        float min = 1, max = 1;
        for (int i = 0; i < 180; i++)
        {
            Play.Step();
            min = Math.Min(min, blink.transform.localScale.x);
            max = Math.Max(max, blink.transform.localScale.x);
        }
        // min and max start at 1, so a scale that never moved would fail; over 180 frames the
        // pulse peaks between 1.03 and 1.036 and dips between 0.966 and 0.97.
        Assert.InRange(max, 1.03f, 1.036f);
        Assert.InRange(min, 0.966f, 0.97f);

        ((RectTransform)blink.transform).anchoredPosition = new Vector2(1200, 0);
        Play.Step();
        Assert.Equal(Vector3.one, blink.transform.localScale);
    }

    [Fact]
    public void BoomSpawnsItsObjectAtTheDummy()
    {
        var prefabs = Play.Make<Transform>("prefabs");
        Play.Make<Transform>("boom", prefabs).position = new Vector3(5, 5, 0);
        // With the prefab parent inactive, its own boom is out of GameObject.Find's reach, so the
        // object found below is the one ShowBoom placed, at the dummy rather than at (5, 5, 0).
        prefabs.gameObject.SetActive(false);
        var boom = Play.Make<Boom>("block");
        boom.boomObject = prefabs.GetChild(0).gameObject;
        // The dummy sits at the block's origin, so moving the block to (100, 200, 0) carries the
        // dummy there too.
        boom.boomDummy = Play.Make<Transform>("dummy", boom);
        boom.transform.position = new Vector3(100, 200, 0);
        boom.ShowBoom();
        Assert.Equal(new Vector3(100, 200, 0), GameObject.Find("boom").transform.position);
    }

    [Fact]
    public void DestroySelfHidesItsObjectAfterItsTime()
    {
        var go = new GameObject("effect");
        go.SetActive(false);
        go.AddComponent<DestroySelf>().destroyTime = 1;
        // destroyTime is set before the object first becomes active.
        go.SetActive(true);
        Play.Step(0.9f);
        Assert.True(go.activeSelf);
        Play.Step(0.2f);
        Assert.False(go.activeSelf);
    }

    [Fact]
    public void SparkleEffectAlternatesItsSprites()
    {
        var heart = Play.Make<SparkleEffect>("heart");
        heart.tag = "Heart";
        Image heartImage = Play.Make<Image>("Image_effect", heart);
        var flower = Play.Make<SparkleEffect>("flower");
        Image flowerImage = Play.Make<Image>("Image_effect", flower);
        var at = (RectTransform)flower.transform;
        at.anchoredPosition = new Vector2(0, 100);

        // The tag picks the sprite set: Heart gives heartSparkle frames, no tag flowerSparkle
        // ones; at y = 100 the flower's effect image stays hidden.
        Play.Step(0.4f);
        Assert.Equal("heartSparkle1", heartImage.sprite.name);
        Play.Step(0.3f);
        Assert.Equal("heartSparkle0", heartImage.sprite.name);
        Assert.False(flowerImage.gameObject.activeSelf);

        // At y = -10 the image shows, first with no sprite and by 0.7 s with flowerSparkle0.
        at.anchoredPosition = new Vector2(0, -10);
        Play.Step(0.4f);
        Assert.True(flowerImage.gameObject.activeSelf);
        Assert.Null(flowerImage.sprite);
        Play.Step(0.3f);
        Assert.Equal("flowerSparkle0", flowerImage.sprite.name);
    }

    [Fact]
    public void FlapWingsAlternateTheWingSprites()
    {
        Image fairy = Play.Make<Image>("fairy");
        fairy.gameObject.AddComponent<FlapWings>();
        SpriteRenderer elf = Play.Make<SpriteRenderer>("elf");
        elf.gameObject.AddComponent<FlapWings4New>();
        Play.Step();
        Assert.Equal("item200", fairy.sprite.name);
        Assert.Equal("item200", elf.sprite.name);
        Play.Step(0.55f);
        Assert.Equal("item200_", fairy.sprite.name);
        Assert.Equal("item200_", elf.sprite.name);
        // Both show item200_ by 0.55 s, but only FlapWings is back to item200 0.2 s later.
        Play.Step(0.2f);
        Assert.Equal("item200", fairy.sprite.name);
        Assert.Equal("item200_", elf.sprite.name);
    }
}
