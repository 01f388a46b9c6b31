// A plain stand-in for the Unity engine: the components and assets that the scripts use. Nothing is drawn or heard.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Camera : Behaviour { }

	public class BoxCollider : Component { }

	public class Renderer : Component
	{
		public bool enabled = true;
		Material held = new Material((Shader)null);
		bool owned;

		/// <summary>Reading it gives this renderer its own copy of the material it holds, as in Unity.</summary>
		public Material material
		{
			get {
				if (!owned && held != null) held = new Material(held);
				owned = true;
				return held;
			}
			set { held = value; owned = false; }
		}

		internal override Component Clone(GameObject go)
		{
			Renderer r = (Renderer)base.Clone(go);
			r.owned = false;
			return r;
		}
	}

	public class MeshRenderer : Renderer { }

	public class Shader : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Shader shader;
		public Texture2D mainTexture;

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			shader = source.shader;
			mainTexture = source.mainTexture;
			colors = new Dictionary<string, Color>(source.colors);
		}

		public void SetColor(string name, Color color) { colors[name] = color; }

		public Color GetColor(string name)
		{
			Color c;
			colors.TryGetValue(name, out c);
			return c;
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public class Font : Object { }

	public enum TextAlignment { Left, Center, Right }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public TextAlignment alignment;
		public TextAnchor anchor;
		public float characterSize = 1.0f;
		public int fontSize;
		public FontStyle fontStyle;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1.0f;
		/// <summary>
		/// This stub never acts on playOnAwake, while Unity starts the clip when the object is
		/// activated.
		/// </summary>
		public bool playOnAwake = true;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// In this stub isPlaying stays true until Stop, while in Unity it turns false when a clip
		/// that does not loop ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}

	public class Texture2D : Object
	{
		public readonly int width, height;

		internal Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public static class Resources
	{
		/// <summary>Reads the size of Resources/NAME.png in the build output; null when there is none.</summary>
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".png");
			if (!File.Exists(file)) return null;
			byte[] png = File.ReadAllBytes(file);
			return new Texture2D(BigEndian(png, 16), BigEndian(png, 20)) as T;
		}

		static int BigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }
	}
}
