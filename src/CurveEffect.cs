/*
 * Bends UI Text by raising each vertex by strength times an AnimationCurve. The curve is sampled
 * at the vertex's x position, normalised to 0..1 across either the glyph bounds or the whole
 * RectTransform. Setting curve or strength through the properties marks the graphic's vertices
 * dirty, so ModifyMesh runs again on the next rebuild.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[AddComponentMenu("UI/ToJ Effects/Curve Effect", 6)]
[RequireComponent(typeof(Text))]
public class CurveEffect : BaseMeshEffect {
	
	/// <summary>
	/// TextArea measures the horizontal span from the glyph vertices; FullRect uses the
	/// RectTransform's rect instead.
	/// </summary>
	public enum CurveMode {
		TextArea = 0x0,
		FullRect = 0x1,
	}
	
	[SerializeField]
	CurveMode m_CurveMode = CurveMode.TextArea;
	
	/// <summary>
	/// Gets the curve data.
	/// </summary>
	/// <value>Curve data.</value>
	public AnimationCurve curve{
		get{
			return m_Curve;
		}
		set {
			// Equal values return early so the mesh is not marked dirty and rebuilt for no change.
			if(m_Curve == value)
				return;	
			
			m_Curve = value;
			
			if (graphic != null)
				graphic.SetVerticesDirty ();
		}
	}
	/// <summary>
	/// The curve data of curve effect.
	/// </summary>
	[SerializeField]
	AnimationCurve m_Curve = new AnimationCurve (new Keyframe (0f, 0f, 0f, +2f), new Keyframe (1f, 0f, -2f, 0f));

	/// <summary>
	/// Gets or sets the strength.
	/// </summary>
	/// <value>The strength.</value>
	public float strength{
		get{
			return m_Strength;
		}
		set{
			if (m_Strength == value)
				return;
			
			m_Strength = value;
			
			if (graphic != null)
				graphic.SetVerticesDirty ();
			
		}
	}
	[SerializeField]
	float m_Strength = 1.0f;
	
	protected CurveEffect () {}
	
	public override void ModifyMesh (VertexHelper vh)
	{
		if (!IsActive())
			return;
		
		List<UIVertex> verts = new List<UIVertex>();
		vh.GetUIVertexStream(verts);
		
		// An empty mesh returns early, which also keeps the verts[0] seed below in range.
		if(verts.Count == 0)
			return;
		
		Vector2 min = Vector2.zero;
		Vector2 max = Vector2.zero;

		if (m_CurveMode == CurveMode.FullRect) {
			var rectTransform = GetComponent<RectTransform>();
			Rect rect = rectTransform.rect;
			// min holds the left and top edges, max the right and bottom; only the x values feed
			// width.
			min = new Vector2(rect.xMin, rect.yMax);
			max = new Vector2(rect.xMax, rect.yMin);
		} else {
			min = verts [0].position;
			max = verts [verts.Count - 1].position;
			for (int i = 0; i < verts.Count; i++) {
				if (verts [i].position.x < min.x)
					min.x = verts [i].position.x;
				if (verts [i].position.y > min.y)
					min.y = verts [i].position.y;

				if (verts [i].position.x > max.x)
					max.x = verts [i].position.x;
				if (verts [i].position.y < max.y)
					max.y = verts [i].position.y;
			}
		}
		float width = max.x - min.x;
		
		for (int i = 0; i < verts.Count; i ++) {
			UIVertex v = verts [i];			
			// t runs from 0 at the left edge to 1 at the right. With min.x -100 and width 200, a
			// vertex at x 0 gets t 0.5. The default arch curve gives 0.5 there, so strength 40
			// lifts it 20 units.
			v.position.y += curve.Evaluate ((v.position.x - min.x) / width) * strength;
			verts [i] = v;
		}
		
		vh.Clear();
		vh.AddUIVertexTriangleStream(verts);
	}
}
