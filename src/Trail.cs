/*
 * Draws a ribbon behind the object from a list of timestamped points, newest first, and rebuilds a
 * separate mesh from them each Update or FixedUpdate. UpdatePoints adds or refreshes points,
 * RemoveExpired drops any older than lifeTime, and UpdateMesh turns each point into two vertices
 * that fade toward clear with age. The "Trail" object's transform is borrowed to place vertices,
 * then put back at the origin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Trail : MonoBehaviour
{
	public int lifeTime = 10;
	public bool onFixedUpdate;
	public Color materialColour;
	public Material material;

	Material m_instanceMaterial;
	/// <summary>
	/// Extra age added to every point's fade; once it reaches lifeTime, the whole trail draws
	/// clear.
	/// </summary>
	float m_acceleration;
	GameObject m_trail;
	Transform m_transform, m_trailTransform;
	Mesh m_mesh;
	Quaternion m_lastRotation;
	
	/// <summary>
	/// Index 0 is the head at the object's current transform; higher indices are older.
	/// </summary>
	List<Point> m_pointsList = new List<Point>();
	ListArray<Vector3> m_vertices = new ListArray<Vector3>();
	ListArray<Vector2> m_uvs = new ListArray<Vector2>();
	ListArray<int> m_triangles = new ListArray<int>();
	ListArray<Color> m_meshColors = new ListArray<Color>();

	public void Accelerate()
	{
		StartCoroutine(Accleration());
	}

	void Start()
	{
		m_trail = new GameObject("Trail");
		m_trailTransform = m_trail.transform;
		
		m_transform = transform;

		m_mesh = ((MeshFilter)m_trail.AddComponent(typeof(MeshFilter))).mesh;

		m_trail.AddComponent(typeof(MeshRenderer));
		m_instanceMaterial = new Material(material);
		m_trail.renderer.material = m_instanceMaterial;
		
		m_lastRotation = m_transform.rotation;
		
		// Starts with two points because the rotation branch of UpdatePoints reads index 1.
		m_pointsList.Add(new Point(m_transform));
		m_pointsList.Add(new Point(m_transform));
	}
	void OnDestroy()
	{
		Destroy(m_trail);
		Destroy(m_instanceMaterial);
	}
	void Update()
	{
		if(!onFixedUpdate && m_pointsList.Count > 0)
		{
			UpdatePoints();
			RemoveExpired();
			UpdateMesh();
		}
	}

	void FixedUpdate()
	{
		if(onFixedUpdate && m_pointsList.Count > 0)
		{
			UpdatePoints();
			RemoveExpired();
			UpdateMesh();
		}
	}
	
	void UpdatePoints()
	{
		// A turn of more than one degree inserts corner points so the ribbon bends; otherwise the
		// head only moves or a new one is added.
		if(Quaternion.Angle(m_transform.rotation, m_lastRotation) > 1)
		{
			m_lastRotation = m_transform.rotation;
			
			m_trailTransform.position = m_pointsList[0].position;
			m_trailTransform.rotation = m_pointsList[0].rotation;

			Vector3 p = m_pointsList[0].position;
			m_pointsList[0].UpdatePosition(m_trailTransform.TransformPoint(-0.5f, 0, 0));

			// If the old head lies on the straight segment from point 1 to the moved head, point 1
			// adds nothing to the shape and is dropped.
			if( IsInBetween(p, m_pointsList[1].position, m_pointsList[0].position) ) 
			{
				m_pointsList.RemoveAt(1);
			}
			
			m_pointsList.Insert(0, new Point(m_pointsList[0]));
			m_pointsList[0].UpdatePosition(m_trailTransform.TransformPoint(0.5f, 0, 0));
			m_pointsList.Insert(0, new Point(m_pointsList[0]));
			m_pointsList[0].UpdatePosition(m_trailTransform.TransformPoint(0, -0.5f, 0));
			
			m_pointsList[0].UpdateRotation(m_transform.rotation);
			m_pointsList.Insert(0, new Point(m_transform));
		}
		else
		{
			if(m_pointsList.Count > 1)
			{
				// Pushes a new head once the previous one is older than lifeTime/15 seconds (about
				// 0.67 s for lifeTime 10). Otherwise, the head follows the object and its age
				// resets.
				if(m_pointsList[1].timeAlive > lifeTime / 15.0f)
				{
					m_pointsList.Insert(0, new Point(m_transform));
				}
				else
				{
					m_pointsList[0].Update(m_transform);
				}
			}
		}
	}
	
	void UpdateMesh()
	{
		m_vertices.Clear();
		m_uvs.Clear();
		m_triangles.Clear();
		m_meshColors.Clear();
		
		float ts = 1.0f;
		
		if(m_pointsList.Count > 1 && m_pointsList[m_pointsList.Count - 1].timeAlive > m_pointsList[0].timeAlive)
		{
			// Maps point ages onto U from 0 at the head to 1 at the tail; with equal ages U stays 0.
			ts = 1.0f / (m_pointsList[m_pointsList.Count - 1].timeAlive - m_pointsList[0].timeAlive);
		}
		
		for(int i = 0; i < m_pointsList.Count; i++)
		{
			Point p = m_pointsList[i];
			
			// With lifeTime 10 and no acceleration, a 5 s old point sits halfway between
			// materialColour and clear.
			Color c = Color.Lerp(materialColour, Color.clear, 
			                     (p.timeAlive + m_acceleration)/ lifeTime);
			                                        
			m_meshColors.Add(c);
			m_meshColors.Add(c);
			
			m_trailTransform.position = p.position;
			m_trailTransform.rotation = p.rotation;
			
			m_vertices.Add(m_trailTransform.TransformPoint(0, 0.5f, 0));
			m_vertices.Add(m_trailTransform.TransformPoint(0, -0.5f, 0));
			
			float f = (p.timeAlive - m_pointsList[0].timeAlive) * ts;
			
			m_uvs.Add(new Vector2(f, 0));
			m_uvs.Add(new Vector2(f, 1));
			
			if(i > 0)
			{
				// Point i owns vertices 2i and 2i+1; for i=1 this adds triangles (3,0,1) and
				// (0,3,2).
				int j = i * 2;
				
				m_triangles.Add(j + 1);
				m_triangles.Add(j - 2);
				m_triangles.Add(j - 1);
				m_triangles.Add(j - 2);
				m_triangles.Add(j + 1);
				m_triangles.Add(j);
			}
		}
		
		// Vertices are world positions, so an identity transform draws them in place.
		m_trailTransform.position = Vector3.zero;
		m_trailTransform.rotation = Quaternion.identity;
		
		m_mesh.Clear();
		m_mesh.vertices = m_vertices.ToArray();
		m_mesh.uv = m_uvs.ToArray();
		m_mesh.colors = m_meshColors.ToArray();
		m_mesh.triangles = m_triangles.ToArray();
	}

	IEnumerator Accleration()
	{
		while(m_acceleration < lifeTime)
		{
			// Grows by 15 per second until it reaches lifeTime and never shrinks.
			m_acceleration += 15.0f * Time.smoothDeltaTime;
			yield return null;
		}
	}

	void RemoveExpired()
	{
		// Walks backwards so RemoveAt doesn't shift entries not yet checked.
		for(int i = m_pointsList.Count - 1; i >= 0; i--)
		{
			if(m_pointsList[i].timeAlive > lifeTime)
				m_pointsList.RemoveAt(i);
		}
	}

	bool IsInBetween(Vector3 a, Vector3 b, Vector3 c)
	{
		// This is zero when b lies on the segment from a to c.
		var test = (a - b).magnitude + (b - c).magnitude - (a - c).magnitude;

		if(test < 0.001 && test > -0.001)
			return true;
		else 
			return false;
	}

	/// <summary>Resizable array</summary>
	class ListArray<T> : List<T>
	{
		/// <summary>
		/// Reuses one buffer across frames while Count stays the same.
		/// </summary>
		private T[] array;
		
		public ListArray(int size = 0)
		{
			array = new T[size];
		}
		
		/// <summary>
		/// Returns the same buffer while Count is unchanged, and each call overwrites it.
		/// </summary>
		public new T[] ToArray()
		{
			if(array.Length != Count)
				ResizeArray(Count);
			
			for(int i = 0; i < Count; i++)
				array[i] = this[i];
			
			return array;
		}
		
		private void ResizeArray(int size)
		{
			System.Array.Resize(ref array, size);
		}
	}
	
	private class Point
	{
		public float timeCreated, fadeAlpha;
		public Vector3 position = Vector3.zero;
		public Quaternion rotation = Quaternion.identity;
		
		public Point(Transform trans)
		{
			position = trans.position;
			rotation = trans.rotation;
			timeCreated = Time.time;
		}
		
		/// <summary>
		/// Copies the place but stamps the current time, so the copy starts at age zero.
		/// </summary>
		public Point(Point point)
		{
			position = point.position;
			rotation = point.rotation;
			timeCreated = Time.time;
		}
		
		public float timeAlive
		{
			get
			{
				return Time.time - timeCreated;
			}
		}
		
		public void Update(Transform trans)
		{
			position = trans.position;
			rotation = trans.rotation;
			timeCreated = Time.time;
		}
		
		public void UpdatePosition(Vector3 newPosition)
		{
			position = newPosition;
		}
		
		public void UpdateRotation(Quaternion newRotation)
		{
			rotation = newRotation;
		}
	}
}
