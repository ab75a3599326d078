/*
 * Feeds one fixed triangle through each text mesh effect and compares the resulting vertex stream
 * with the input. Apply copies Glyph into a fresh VertexHelper, runs ModifyMesh on it and reads
 * the stream back, so each call starts from the same three vertices.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TextEffectTests
{
    /// <summary>
    /// A flat triangle at y=10 with x at 0, 50 and 100. Its uv1 of (1,1) makes any change to uv1
    /// visible.
    /// </summary>
    static readonly List<UIVertex> Glyph = new List<UIVertex>
    {
        new UIVertex { position = new Vector3(0, 10, 0), color = Color.white, uv1 = new Vector2(1, 1) },
        new UIVertex { position = new Vector3(50, 10, 0), color = Color.white, uv1 = new Vector2(1, 1) },
        new UIVertex { position = new Vector3(100, 10, 0), color = Color.white, uv1 = new Vector2(1, 1) },
    };

    public TextEffectTests()
    {
        EngineHost.Reset();
    }

    static List<UIVertex> Apply(BaseMeshEffect effect)
    {
        var vh = new VertexHelper();
        vh.AddUIVertexTriangleStream(Glyph);
        effect.ModifyMesh(vh);
        var verts = new List<UIVertex>();
        vh.GetUIVertexStream(verts);
        return verts;
    }

    [Fact]
    public void BetterOutlineDrawsEightShadowsUnderTheText()
    {
        Text text = Play.Make<Text>("title");
        var outline = text.gameObject.AddComponent<BetterOutline>();
        outline.effectDistance = new Vector2(2, 3);
        float d = 0.707f;
        // Eight shadow copies of the distance (2,3): four diagonals scaled by 0.707, then four
        // along the axes at full distance. Copy 0, for example, shifts by (-1.414, -2.121).
        float[,] offsets = { { -2 * d, -3 * d }, { -2 * d, 3 * d }, { 2 * d, -3 * d }, { 2 * d, 3 * d }, { -2, 0 }, { 2, 0 }, { 0, -3 }, { 0, 3 } };
        List<UIVertex> verts = Apply(outline);
        // Eight shadow triangles make 24 vertices. The original 3 come last and unchanged, so the
        // text draws over its outline.
        Assert.Equal(27, verts.Count);
        Assert.Equal(Glyph, verts.GetRange(24, 3));
        for (int i = 0; i < 24; i++)
        {
            Vector3 p = verts[i].position, o = Glyph[i % 3].position;
            // i/3 picks the shadow copy and i%3 the glyph vertex. The comparison is to 3 decimal
            // places.
            Assert.Equal(offsets[i / 3, 0], p.x - o.x, 3);
            Assert.Equal(offsets[i / 3, 1], p.y - o.y, 3);
            Assert.Equal(outline.effectColor, verts[i].color);
            Assert.Equal(new Vector2(1, 1), verts[i].uv1);
        }

        // With the Fancy Text shader, the shadows' uv1 is zeroed while the original text keeps
        // (1,1).
        text.material = new Material(Shader.Find("Text Effects/Fancy Text"));
        verts = Apply(outline);
        Assert.Equal(Glyph, verts.GetRange(24, 3));
        Assert.All(verts.GetRange(0, 24), v => Assert.Equal(Vector2.zero, v.uv1));
    }

    [Fact]
    public void CurveEffectRaisesTheMiddleOfTheText()
    {
        var curve = Play.Make<Text>("title").gameObject.AddComponent<CurveEffect>();
        curve.strength = 4;
        // With strength 4, the two ends stay put and the middle vertex at x=50 rises by 2.
        float[] raised = { 0, 2, 0 };
        List<UIVertex> verts = Apply(curve);
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(Glyph[i].position.y + raised[i], verts[i].position.y, 4);
        }
    }
}
