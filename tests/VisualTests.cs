/*
 * Checks the visual helper components one at a time on an empty scene, driving frames by hand:
 * grayscale material intensity, floating text, a delayed animation start, background scrolling,
 * tween cleanup, line sorting layers and the best-fit font size.
 */
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VisualTests
{
    public VisualTests() => Frames.EmptyScene();

    [Fact]
    public void GrayscaleGivesEachRendererItsOwnClampedIntensity()
    {
        // Each EDUGrayscale has its own material, so colouring a leaves b at full effect, while a
        // keeps the same material object throughout.
        var a = new GameObject("a").AddComponent<EDUGrayscale>();
        var b = new GameObject("b").AddComponent<EDUGrayscale>();
        var material = a.GetComponent<SpriteRenderer>().material;
        Assert.Equal("Sprites/EDUGrayScale", material.name);
        Assert.Equal(1, material.GetFloat("_EffectAmount"));

        a.SetColored();
        Assert.Equal(0, material.GetFloat("_EffectAmount"));
        Assert.Equal(1, b.GetComponent<SpriteRenderer>().material.GetFloat("_EffectAmount"));

        // A value written to the private field is applied on the next frame, while the Intensity
        // setter applies at once and clamps 3 down to 1.
        EngineLoop.SetField(a, "_intensity", 0.5f);
        EngineLoop.Frame();
        Assert.Equal(0.5f, material.GetFloat("_EffectAmount"));
        a.Intensity = 3;
        Assert.Equal(1, material.GetFloat("_EffectAmount"));
    }

    [Fact]
    public void FloatingTextStartsAtItsPositionAndFliesUpRight()
    {
        // The font is loaded from the given resources path, and the text starts exactly at the
        // given x and y.
        FloatingText.makeFloatingText("Bravo!", new Vector3(2, 3, 0), Color.white, "Fonts/Arial");
        var text = Object.FindObjectOfType<TextMesh>();
        Assert.Equal("Bravo!", text.text);
        Assert.Equal("Fonts/Arial", text.font.name);
        Assert.Equal(2, text.transform.position.x);
        Assert.Equal(3, text.transform.position.y);

        // After some frames it has moved right past 2.1 and upward; normalRotation wraps 720
        // degrees to 0.
        Assert.True(Frames.Until(() => text.transform.position.x > 2.1f));
        Assert.True(text.transform.position.y > 3);
        Assert.Equal(0, Geom.normalRotation(720));
    }

    [Fact]
    public void AnimationStartsAfterItsRandomDelay()
    {
        var go = new GameObject("anim");
        // Inactive while set up, so its start logic runs at SetActive(true), after the 1 to 2
        // second delay range has been set.
        go.SetActive(false);
        var anim = go.AddComponent<AnimRandomStart>();
        anim.AnimationControler = go.GetComponent<Animator>();
        anim.MinStartTime = 1;
        anim.MaxStartTime = 2;
        go.SetActive(true);

        var started = Time.time;
        Assert.False(anim.AnimationControler.enabled);
        Assert.True(Frames.Until(() => anim.AnimationControler.enabled));
        // The animator stays disabled until at least the minimum delay of one second of game time
        // has passed.
        Assert.True(Time.time - started >= 1);
    }

    [Fact]
    public void BackgroundScrollsLeftAndWraps()
    {
        var background = new GameObject("bg").AddComponent<BackgroundRepeater>();
        background.transform.position = new Vector3(5, 1, 0);
        background.scrollSpeed = 2;
        background.tileSizeZ = 0.5f;

        // Trace: with speed 2 and tile size 0.5, at time 0.6 x is 5 - Repeat(1.2, 0.5) = 5 - 0.2 =
        // 4.8, and y stays 1.
        for (int i = 0; i < 10; i++)
        {
            EngineLoop.Frame();
            Assert.Equal(5 - Mathf.Repeat(Time.time * 2, 0.5f), background.transform.position.x, 4);
            Assert.Equal(1, background.transform.position.y);
        }
    }

    [Fact]
    public void CleanerDestroysItsObjectAfterDone()
    {
        var cleaner = new GameObject("tween").AddComponent<DOTweenCleaner>();
        EngineLoop.Frame();
        // fireDone does not destroy the object at once; it is gone within five seconds of frames,
        // and Unity's overloaded == makes the destroyed component equal null.
        cleaner.fireDone();
        Assert.True(cleaner != null);
        Assert.True(Frames.Until(() => cleaner == null, 5));
    }

    [Fact]
    public void LineLayerAppliesANonEmptySortingLayer()
    {
        var layer = new GameObject("line").AddComponent<LineRendererLayer>();
        var renderer = layer.GetComponent<LineRenderer>();
        // An empty layer name is not applied, which leaves Default; a named layer is applied on
        // the next frame.
        layer.sortingLayer = "";
        EngineLoop.Frame();
        Assert.Equal("Default", renderer.sortingLayerName);
        layer.sortingLayer = "Top";
        EngineLoop.Frame();
        Assert.Equal("Top", renderer.sortingLayerName);
    }

    [Fact]
    public void ActualFontSizeReportsTheBestFitSize()
    {
        var go = new GameObject("text");
        go.AddComponent<Text>().fontSize = 27;
        // After a frame, FontSize reports the size best fit used, and that size here is the 27 set
        // on the text.
        var size = go.AddComponent<ActualFontSize>();
        EngineLoop.Frame();
        Assert.Equal(27, size.FontSize);
    }
}
