using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>An empty graphic with no renderer that can receive raycast events.</summary>
public class Touchable : Graphic
{
	/// <summary>
	/// Every point counts as a hit, so this invisible area catches all touches within its rect.
	/// </summary>
	public override bool Raycast (Vector2 sp, Camera eventCamera)
	{
		return true;
	}

	/// <summary>
	/// Emits no vertices, so nothing is drawn.
	/// </summary>
	protected override void OnFillVBO (List<UIVertex> vbo)
	{
	}
}
