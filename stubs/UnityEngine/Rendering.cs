// Stand-in for the Unity engine: renderers, materials, animation, sound, particles and assets. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Shares its material until `material` is read, which gives it its own copy.
	/// </summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		[NonSerialized]
		bool m_Own;

		public Material material
		{
			get
			{
				// The copy keeps the source's name. Unity appends " (Instance)" to the copied
				// material's name.
				if (!m_Own) sharedMaterial = sharedMaterial ? new Material(sharedMaterial) : new Material();
				m_Own = true;
				return sharedMaterial;
			}
			set { sharedMaterial = value; m_Own = true; }
		}

		/// <summary>
		/// Size comes from the transform's scale alone. Unity derives renderer bounds from the
		/// mesh.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class Material : Object
	{
		public Color color = Color.white;
		readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			m_Floats = new Dictionary<string, float>(source.m_Floats);
		}

		public void SetFloat(string property, float value) { m_Floats[property] = value; }
		public float GetFloat(string property) { float v; return m_Floats.TryGetValue(property, out v) ? v : 0f; }
	}

	/// <summary>
	/// Keeps its parameters; a trigger reads back as a true bool.
	/// </summary>
	public class Animator : Behaviour
	{
		[NonSerialized]
		readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { m_Bools[name] = value; }
		public bool GetBool(string name) { bool v; return m_Bools.TryGetValue(name, out v) && v; }
		public void SetTrigger(string name) { m_Bools[name] = true; }
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
		bool m_Playing;
		public bool isPlaying { get { return m_Playing; } }
		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class ParticleSystem : Component
	{
		bool m_Playing;
		public bool isPlaying { get { return m_Playing; } }
		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class TextAsset : Object
	{
		public string text;
		public TextAsset(string text) { this.text = text; }
	}

	public class Font : Object { }

	public class Sprite : Object { }

	public class Texture : Object { }

	public class RenderTexture : Texture
	{
		public int width, height, depth;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
	}

	public class ScriptableObject : Object { }
}
