/*
 * Renders, lays out and inspects effect and editor components, checking the lines they log, the
 * transforms they set and whether they stay enabled. Render adds a Camera, renders once and splits
 * the captured console text into one line per Blit. Names joins child names in order. Several
 * tests set Application.isPlaying first because the components behave differently in edit and play
 * mode.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ToolTests : EngineTest
{
    /// <summary>
    /// RemoveEmptyEntries drops the empty entry that a trailing newline would leave.
    /// </summary>
    static string[] Render(Component c) => Scene.Log(c.gameObject.AddComponent<Camera>().Render).Split('\n', StringSplitOptions.RemoveEmptyEntries);
    static string Names(Transform t) => string.Concat(Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name));

    [Fact]
    public void ImageEffectHalvesThroughShader()
    {
        // A scale of 0.5 blits 1920x1080 down to 960x540 and back up, and TemporaryCount 0 shows
        // the temporary texture was released. The private material is read through reflection to
        // check that _Amount is 0.5.
        ImageEffect_0 e = Scene.Make<ImageEffect_0>(setup: c => { c.CustomShader = new Shader(); c.ScaleAmount = 0.5f; });
        Assert.Equal(new[] { "Blit 1920x1080 -> 960x540 pass -1", "Blit 960x540 -> 1920x1080 pass -1" }, Render(e));
        Assert.Equal(0, RenderTexture.TemporaryCount);
        Material m = (Material)typeof(ImageEffect_0).GetField("CustomMaterial", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(e);
        Assert.Equal(0.5f, m.GetFloat("_Amount"));

        // Without a shader a single full-size copy is made. Disabling the component destroys the
        // material, which is why the destroyed object compares as false.
        e.CustomShader = null;
        Assert.Equal(new[] { "Blit 1920x1080 -> 1920x1080 pass -1" }, Render(e));
        e.enabled = false;
        Assert.False(m);
    }

    [Fact]
    public void BloomBlursAtHalfSize()
    {
        // At half size with BlurCount 2 there are two 960x540 passes between the down and up
        // blits. _PixelSizeX is FilterOffset over the width: 2 / 1920.
        TestBloom b = Scene.Make<TestBloom>(setup: c => { c.FilterMat = new Material(null); c.screensize = TestBloom.ScreenSize.half; c.BlurCount = 2; c.FilterOffset = 2; });
        Assert.Equal(new[] { "Blit 1920x1080 -> 960x540 pass 0", "Blit 960x540 -> 960x540 pass 0", "Blit 960x540 -> 960x540 pass 0", "Blit 960x540 -> 1920x1080 pass 0" }, Render(b));
        Assert.Equal(0, RenderTexture.TemporaryCount);
        Assert.Equal(2f / 1920, b.FilterMat.GetFloat("_PixelSizeX"));
    }

    [Fact]
    public void TransformArrayPlacesByNumber()
    {
        // Interval (2, 1, 0) and HeightValue 3 place "a@7" at (4, 5, 0) and "c@1" at the origin.
        // The test does not check "b", which has no number.
        Application.isPlaying = false;
        TransformArray t = Scene.Make<TransformArray>(setup: c => { c.Interval = new Vector3(2, 1, 0); c.HeightValue = 3; });
        Transform[] kids = new[] { "a@7", "b", "c@1" }.Select(n => new GameObject(n).transform).ToArray();
        foreach (Transform k in kids)
            k.parent = t.transform;
        t.SendMessage("OnChildArray", t.transform);
        Assert.Equal(new Vector3(4, 5, 0), kids[0].localPosition);
        Assert.Equal(Vector3.zero, kids[2].localPosition);

        // Laying out a single transform named "d@6" puts it at (2, 4, 0).
        t.SendMessage("OnArray", kids[1].parent = new GameObject("d@6").transform);
        Assert.Equal(new Vector3(2, 4, 0), kids[1].parent.localPosition);
    }

    [Theory]
    [InlineData(false, "abc")]
    [InlineData(true, "cab")]
    public void ChildSortSortsOnlyInEditMode(bool playing, string order)
    {
        // Children are added as c, a, b. In edit mode they come out sorted "abc" and the component
        // stays enabled, while in play mode the order is left as "cab" and the component turns
        // itself off.
        Application.isPlaying = playing;
        TransformChildSort s = Scene.Make<TransformChildSort>(setup: c => { foreach (string n in new[] { "c", "a", "b" }) new GameObject(n).transform.parent = c.transform; });
        Assert.Equal(order, Names(s.transform));
        Assert.Equal(!playing, s.enabled);
    }

    [Fact]
    public void AniPlayFreezesAnimatorInEditMode()
    {
        // In edit mode the animator is frozen at speed 0 on "Run" at 0.4.
        Application.isPlaying = false;
        Editor_AniPlay e = Scene.Make<Editor_AniPlay>(setup: c => { c.PlayAniName = "Run"; c.PlayTimePos = 0.4f; });
        Host.Frame(0.02f);
        Assert.Equal(0f, e.animator.speed);
        Assert.Equal("Run", e.animator.StateName);
        Assert.Equal(0.4f, e.animator.StateTime);

        // After the name and time change, the next frame still shows "Run" at 0.4.
        e.PlayAniName = "R";
        e.PlayTimePos = 0.9f;
        Host.Frame(0.02f);
        Assert.Equal("Run", e.animator.StateName);
        Assert.Equal(0.4f, e.animator.StateTime);
    }

    [Fact]
    public void GizmoIconDrawnBehindObject()
    {
        // The icon is drawn at the object's x and y with z -2. The name "S" draws nothing.
        DrawGizmos d = Scene.Make<DrawGizmos>(3, 4, c => c.ImgName = "Star");
        Assert.Equal("DrawIcon Star at (3.00, 4.00, -2.00)", Scene.Log(() => d.SendMessage("OnDrawGizmos")).Trim());
        d.ImgName = "S";
        Assert.Empty(Scene.Log(() => d.SendMessage("OnDrawGizmos")));
    }

    [Theory]
    [InlineData(false, "Player / Talk / Help")]
    [InlineData(true, null)]
    public void SpeechBubbleLabelOnlyInEditMode(bool playing, string text)
    {
        // In edit mode the label reads "Player / Talk / Help" and the component stays enabled. In
        // play mode the text stays null and the component turns itself off.
        Application.isPlaying = playing;
        Trigger_SpeechBubble_ED e = Scene.Make<Trigger_SpeechBubble_ED>(setup: c => {
            c.sc_Trigger_SpeechBubble.Type = EnumList.UNITTYPE.Player;
            c.sc_Trigger_SpeechBubble.gameObject.AddComponent<BoxCollider>();
        });
        Assert.Equal(text, e.sc_TextMesh.text);
        Assert.Equal(!playing, e.enabled);
    }

    [Fact]
    public void KeptObjectSurvivesSceneLoad()
    {
        // One frame runs before the load. The kept object and its child survive LoadScene, and the
        // unrelated object is destroyed, so it compares as false.
        DontDestroyGameObject d = Scene.Make<DontDestroyGameObject>();
        GameObject child = new GameObject("c"), other = new GameObject("o");
        child.transform.parent = d.transform;
        Host.Frame(0.02f);
        SceneManager.LoadScene("Store");
        Assert.True(d.gameObject && child);
        Assert.False(other);
    }

    [Fact]
    public void TestMethodLogsSeconds()
    {
        Application.isPlaying = false;
        // The logged text must parse as seconds between 1e-9 and 10.
        Assert.InRange(double.Parse(Scene.Log(() => Scene.Make<TestMethod>())), 1e-9, 10);
    }
}
