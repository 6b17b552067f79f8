// Stand-in for Unity's renderer, text, texture, audio and 2D physics components: they hold what
// the game sets. Nothing is drawn or heard: the screen is blank and sounds are printed.
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.IO.Hashing;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;

		/// <summary>Its bounds, a unit square scaled by the object, overlap the view of an enabled orthographic camera.</summary>
		public bool isVisible
		{
			get
			{
				Camera cam = World.s_objects.Select(g => g.GetComponent<Camera>())
					.FirstOrDefault(c => c != null && c.enabled && c.orthographic);
				if(cam == null || !enabled) return false;
				Vector3 d = transform.position - cam.transform.position, s = transform.lossyScale;
				float h = cam.orthographicSize;
				return MathF.Abs(d.x) < MathF.Abs(s.x) / 2 + h * Screen.width / Screen.height && MathF.Abs(d.y) < MathF.Abs(s.y) / 2 + h;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];

		public void Clear()
		{
			vertices = new Vector3[0];
			uv = new Vector2[0];
			colors = new Color[0];
			triangles = new int[0];
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;

		public Material(string contents) { name = contents; }
		public Material(Material source) { name = source.name; color = source.color; }
	}

	public class Font : Object { }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public TextAnchor anchor;
		public float characterSize = 1;
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// A camera starts orthographic here, unlike Unity, where a new camera is perspective.
		/// </summary>
		public bool orthographic = true;
		public float orthographicSize = 5;
	}

	public enum TextureFormat { RGB24 = 3 }

	public class Texture2D : Object
	{
		public int width, height;
		private byte[] m_pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			m_pixels = new byte[width * height * 3];
		}

		/// <summary>The screen is blank here, so the pixels read stay black.</summary>
		public void ReadPixels(Rect source, int destX, int destY) { }

		public void Apply() { }

		/// <summary>An 8-bit RGB PNG of the pixels.</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream data = new MemoryStream();
			using(ZLibStream z = new ZLibStream(data, CompressionLevel.Optimal, true))
				for(int y = 0; y < height; y++)
				{
					z.WriteByte(0);
					z.Write(m_pixels, y * width * 3, width * 3);
				}
			byte[] header = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(header, width);
			BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
			header[8] = 8;
			header[9] = 2;
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			WriteChunk(png, "IHDR", header);
			WriteChunk(png, "IDAT", data.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static void WriteChunk(Stream s, string type, byte[] data)
		{
			byte[] chunk = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			byte[] number = new byte[4];
			BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
			s.Write(number);
			s.Write(chunk);
			BinaryPrimitives.WriteUInt32BigEndian(number, Crc32.HashToUInt32(chunk));
			s.Write(number);
		}
	}

	public class GUI
	{
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
	}

	public class AudioClip : Object
	{
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			// Length, channels, frequency and both flags are ignored, so the clip has only its
			// name, unlike Unity, which makes a clip with that many samples.
			return new AudioClip { name = name };
		}
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("Sound: " + clip.name);
		}
	}

	/// <summary>
	/// Holds no state and is never simulated, so bodies stay where they are put; in Unity a new
	/// Rigidbody2D is dynamic with gravity scale 1 and falls.
	/// </summary>
	public class Rigidbody2D : Component { }

	/// <summary>Triggers test the axis-aligned world bounds of two colliders.</summary>
	public abstract class Collider2D : Behaviour
	{
		internal abstract Vector2 HalfSize();

		internal bool Overlaps(Collider2D other)
		{
			Vector3 d = transform.position - other.transform.position;
			Vector2 a = HalfSize(), b = other.HalfSize();
			return MathF.Abs(d.x) < a.x + b.x && MathF.Abs(d.y) < a.y + b.y;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		internal override Vector2 HalfSize()
		{
			Vector3 s = transform.lossyScale;
			return new Vector2(MathF.Abs(s.x) * size.x / 2, MathF.Abs(s.y) * size.y / 2);
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override Vector2 HalfSize()
		{
			Vector3 s = transform.lossyScale;
			float r = radius * MathF.Max(MathF.Abs(s.x), MathF.Abs(s.y));
			return new Vector2(r, r);
		}
	}
}
