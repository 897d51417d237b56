// Stand-in for the Unity 4 player on Android: animation, sound, cameras, lights, renderers and blank
// placeholder art (textures, clips, fonts, meshes) that has a name and a size.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width = 64, height = 64;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class AudioClip : Object { }
	public class AnimationClip : Object { }
	public class Font : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public struct BoneWeight
	{
		public float weight0;
		public int boneIndex0;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public BoneWeight[] boneWeights = new BoneWeight[0];
		public Matrix4x4[] bindposes = new Matrix4x4[0];
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] _materials;
		public Material[] materials { get { return _materials ?? (_materials = new[] { new Material() }); } set { _materials = value; } }
		public Material material { get { return materials[0]; } set { materials = new[] { value }; } }
		// A unit mesh: the bounds are the object's scale about its position.
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public Transform[] bones;
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		public AnimationClip clip;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		public bool isPlaying { get { return playing != null; } }
		public bool IsPlaying(string name) { return playing == name; }
		/// <summary>
		/// With no clip set, the previous name or an empty one stays playing and true comes back;
		/// Unity's Play returns false when there is no default clip.
		/// </summary>
		public bool Play() { playing = clip != null ? clip.name : playing ?? ""; return true; }
		/// <summary>
		/// A name with no state gets a new one and plays; Unity returns false for it.
		/// </summary>
		public bool Play(string name) { playing = this[name].name; return true; }
		/// <summary>
		/// Switches at once, so fadeLength has no effect, where Unity blends over that many
		/// seconds.
		/// </summary>
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void Stop() { playing = null; }
	}

	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() { PlayOneShot(clip); }
		public void PlayOneShot(AudioClip clip)
		{
			if (clip == null || AudioListener.pause || AudioListener.volume <= 0) return;
			Host.sounds.Add(clip.name);
			Host.Print("sound: " + clip.name);
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float far = 1000f;
		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
				return g == null ? null : g.camera;
			}
		}
		// A screen point counts from the bottom left.
		public Ray ScreenPointToRay(Vector3 p)
		{
			float t = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			float nx = p.x / Screen.width * 2f - 1f, ny = p.y / Screen.height * 2f - 1f;
			var d = new Vector3(nx * t * Screen.width / Screen.height, ny * t, 1f);
			return new Ray(transform.position, transform.rotation * d);
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public class GUIText : Behaviour
	{
		string _text = "";
		public Material material = new Material();
		public string text
		{
			get { return _text; }
			set { if (value != _text) Host.Print("text " + name + ": " + value); _text = value; }
		}
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		string _text = "";
		public string text
		{
			get { return _text; }
			set { if (value != _text) Host.Print("text " + (transform.parent != null ? transform.parent.name + "/" : "") + name + ": " + value); _text = value; }
		}
	}
}
