// Stand-in for the Unity engine: Resources.Load reads the project's Resources folder (text files as TextAsset, fonts as Font, images and missing art as blank Texture2D placeholders, a missing sound as a silent AudioClip, a missing prefab as a blank model GameObject).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private byte[] m_bytes;

		public TextAsset(byte[] p_bytes)
		{
			m_bytes = p_bytes;
		}

		public string text { get { return Encoding.UTF8.GetString(m_bytes); } }
		public byte[] bytes { get { return m_bytes; } }
	}

	public enum TextureFormat
	{
		RGB24 = 3,
		ARGB32 = 5,
	}

	public class Texture : Object
	{
		protected int m_width;
		protected int m_height;

		public int width { get { return m_width; } }
		public int height { get { return m_height; } }
	}

	/// <summary>Pixels are kept (blank until set); nothing is drawn.</summary>
	public class Texture2D : Texture
	{
		private Color[] m_pixels;

		public Texture2D(int p_width, int p_height)
		{
			m_width = p_width;
			m_height = p_height;
		}

		public Texture2D(int p_width, int p_height, TextureFormat p_format, bool p_mipmap) : this(p_width, p_height)
		{
		}

		public Color GetPixel(int p_x, int p_y)
		{
			if (null == m_pixels || p_x < 0 || p_y < 0 || p_x >= m_width || p_y >= m_height)
			{
				return new Color(0f, 0f, 0f, 0f);
			}
			return m_pixels[p_y * m_width + p_x];
		}

		public void SetPixel(int p_x, int p_y, Color p_color)
		{
			if (p_x < 0 || p_y < 0 || p_x >= m_width || p_y >= m_height)
			{
				return;
			}
			if (null == m_pixels)
			{
				m_pixels = new Color[m_width * m_height];
			}
			m_pixels[p_y * m_width + p_x] = p_color;
		}

		/// <summary>Nothing to upload: the pixels are already kept.</summary>
		public void Apply()
		{
		}
	}

	public class AsyncOperation
	{
		public bool isDone { get { return true; } }
	}

	public static class Resources
	{
		private static string[] TEXT_EXTENSIONS = { ".txt", ".json", ".bytes", ".xml", ".csv", "" };
		private static string[] FONT_EXTENSIONS = { ".ttf", ".otf" };
		private static string[] BONES = { "Bip01_Pelvis-node", "Bip01_Prop1-node", "Bip01_R_Finger0-node", "Bip01_L_Finger0-node" };

		private static string s_root;
		private static Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

		/// <summary>The Resources folder; by default the first one found walking up from the current folder, then from the program's folder.</summary>
		public static string root
		{
			get
			{
				if (null == s_root)
				{
					s_root = findRoot(Directory.GetCurrentDirectory()) ?? findRoot(AppContext.BaseDirectory) ?? "Resources";
				}
				return s_root;
			}
			set
			{
				s_root = value;
				s_loaded.Clear();
			}
		}

		private static string findRoot(string p_from)
		{
			for (DirectoryInfo dir = new DirectoryInfo(p_from); null != dir; dir = dir.Parent)
			{
				string candidate = Path.Combine(dir.FullName, "Resources");
				if (Directory.Exists(candidate))
				{
					return candidate;
				}
			}
			return null;
		}

		public static Object Load(string p_path)
		{
			return Load(p_path, null);
		}

		/// <summary>The same path gives the same object until it is unloaded. A path with no file gives a blank placeholder of the type asked: a silent AudioClip, a blank model GameObject, else a blank Texture2D.</summary>
		public static Object Load(string p_path, Type p_type)
		{
			Object asset;
			if (!s_loaded.TryGetValue(p_path, out asset))
			{
				asset = read(p_path) ?? placeholder(p_type);
				asset.name = p_path;
				s_loaded[p_path] = asset;
			}
			return asset;
		}

		private static Object read(string p_path)
		{
			string file = Path.Combine(root, p_path);
			string dir = Path.GetDirectoryName(file);
			if (Directory.Exists(dir))
			{
				foreach (string extension in TEXT_EXTENSIONS)
				{
					if (File.Exists(file + extension))
					{
						return new TextAsset(File.ReadAllBytes(file + extension));
					}
				}
				foreach (string extension in FONT_EXTENSIONS)
				{
					if (File.Exists(file + extension))
					{
						return new Font();
					}
				}
				if (File.Exists(file + ".png"))
				{
					return pngPlaceholder(file + ".png");
				}
			}
			return null;
		}

		private static Object placeholder(Type p_type)
		{
			if (typeof(AudioClip) == p_type)
			{
				return new AudioClip();
			}
			if (typeof(GameObject) == p_type)
			{
				return modelPlaceholder();
			}
			return new Texture2D(1, 1);
		}

		/// <summary>A blank model with what the game's models carry: a renderer, an animation, a "Text" child with a TextMesh, and a skeleton tagged "Bone" whose bones stand at about a player's hip height (35 units, 10 a foot).</summary>
		private static GameObject modelPlaceholder()
		{
			GameObject model = new GameObject();
			model.AddComponent<Renderer>();
			model.AddComponent<Animation>();
			GameObject label = new GameObject("Text");
			label.AddComponent<TextMesh>();
			label.transform.parent = model.transform;
			GameObject skeleton = new GameObject("Bip01-node");
			skeleton.tag = "Bone";
			skeleton.transform.parent = model.transform;
			for (int i = 0; i < BONES.Length; i++)
			{
				GameObject bone = new GameObject(BONES[i]);
				bone.tag = "Bone";
				bone.transform.parent = skeleton.transform;
				bone.transform.localPosition = new Vector3(0f, 35f, 0 == i ? 0f : 5f);
			}
			return model;
		}

		/// <summary>A blank texture of the image's size, read from the PNG header.</summary>
		private static Texture2D pngPlaceholder(string p_file)
		{
			byte[] header = new byte[24];
			using (FileStream stream = File.OpenRead(p_file))
			{
				stream.ReadExactly(header, 0, 24);
			}
			int width = (header[16] << 24) | (header[17] << 16) | (header[18] << 8) | header[19];
			int height = (header[20] << 24) | (header[21] << 16) | (header[22] << 8) | header[23];
			return new Texture2D(width, height);
		}

		public static void UnloadAsset(Object p_asset)
		{
			foreach (KeyValuePair<string, Object> pair in s_loaded)
			{
				if (pair.Value == p_asset)
				{
					s_loaded.Remove(pair.Key);
					return;
				}
			}
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation();
		}
	}
}
