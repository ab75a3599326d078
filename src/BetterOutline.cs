/*
 * Draws an outline around UI Text by adding eight copies of the glyph mesh in effectColor, four
 * offset diagonally and four along the axes. ModifyMesh reads the triangle stream, has the
 * inherited shadow helper duplicate the latest block once per offset, and writes the grown stream
 * back.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;


[AddComponentMenu("UI/ToJ Effects/Better Outline")]
[RequireComponent(typeof(Text))]
public class BetterOutline : Shadow {
	
	protected BetterOutline () {}
	
	public override void ModifyMesh(VertexHelper vh){
		if (!IsActive())
			return;
		
		List<UIVertex> verts = new List<UIVertex>();
		vh.GetUIVertexStream(verts);
		
		int start = 0, end = 0;
		var neededCapacity = verts.Count * 5;
		if (verts.Capacity < neededCapacity)
			verts.Capacity = neededCapacity;
		
		int count = verts.Count;
		// Skipping any pair with a zero leaves the four diagonals; scaling them by 0.707 keeps
		// their reach close to the axis offsets below.
		for(int x = -1; x <= 1; x++){
			for(int y = -1; y <= 1; y++){
				if(x == 0 || y == 0)
					continue;
				// With N source vertices the calls cover 0..N, then N..2N, and so on. Each call
				// shifts that block and appends unshifted copies, so the originals stay in the
				// last N and eight calls end at 9N.
				start = end;
				end = verts.Count;
				
				ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, x * effectDistance.x * 0.707f, y * effectDistance.y * 0.707f);
				
			}
		}
		
		start = end;
		end = verts.Count;
		ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, -effectDistance.x, 0f);
		
		start = end;
		end = verts.Count;
		ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, effectDistance.x, 0f);
		
		start = end;
		end = verts.Count;
		ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, 0, -effectDistance.y);
		
		start = end;
		end = verts.Count;
		ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, 0, effectDistance.y);
		
		//zero out uv1 to separate from curved text effect
		if(GetComponent<Text>().material.shader == Shader.Find("Text Effects/Fancy Text")){
			// verts.Count - count spans the 8N outline copies, so the original glyphs at the tail
			// keep their uv1.
			for (int i = 0; i < verts.Count - count; i++) {
				UIVertex v = verts[i];
				v.uv1 = new Vector2(0, 0);
				verts[i] = v;
			}
		}
		
		vh.Clear();
		vh.AddUIVertexTriangleStream(verts);
	}
	
}
