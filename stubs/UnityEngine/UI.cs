// Stand-in for Unity's UI Graphic: no canvas draws it; each rebuild keeps the vertices that
// OnFillVBO gives.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public struct UIVertex
	{
		public Vector3 position;
	}

	public class Graphic : MonoBehaviour
	{
		/// <summary>What the graphic draws since its last rebuild.</summary>
		public List<UIVertex> vertices { get; } = new List<UIVertex>();

		public virtual bool Raycast(Vector2 sp, Camera eventCamera)
		{
			return enabled;
		}

		/// <summary>A unit quad.</summary>
		protected virtual void OnFillVBO(List<UIVertex> vbo)
		{
			foreach(Vector3 p in new[] { new Vector3(0, 0), new Vector3(0, 1), new Vector3(1, 1), new Vector3(1, 0) })
				vbo.Add(new UIVertex { position = p });
		}

		/// <summary>Rebuilt when enabled.</summary>
		private void OnEnable()
		{
			vertices.Clear();
			OnFillVBO(vertices);
		}
	}
}
