// Stands in for Unity's rendering, particle and audio parts as plain holders of their values:
// Material, Shader, Texture, Texture2D, Sprite, Renderer, MeshRenderer, Mesh, MeshFilter, LineRenderer,
// ParticleSystem (with its modules), AudioClip, AudioSource (reports what is heard: "[audio] ...").
using System;
using System.Collections.Generic;
using Stubs;

namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			// Unity returns null for a shader name it cannot find, but this stub always returns a
			// new Shader that only carries the given name.
			return new Shader { name = name };
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public Material(Shader shader)
		{
			name = shader == null ? "" : shader.name;
		}

		public Texture mainTexture { get { return values.TryGetValue("_MainTex", out object t) ? (Texture)t : null; } }

		public void SetColor(string property, Color color) { values[property] = color; }
		public void SetFloat(string property, float value) { values[property] = value; }
		public void SetTexture(string property, Texture texture) { values[property] = texture; }
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		internal Texture2D()
		{
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; internal set; }

		internal Sprite()
		{
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Color[] colors = new Color[0];
	}

	// mesh: like Unity, the filter's own copy of the shared mesh, made at the first use.
	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		[NonSerialized] bool ownMesh;

		public Mesh mesh
		{
			get
			{
				if (!ownMesh && sharedMesh != null)
				{
					sharedMesh = new Mesh { name = sharedMesh.name, vertices = (Vector3[])sharedMesh.vertices.Clone(), colors = (Color[])sharedMesh.colors.Clone() };
					ownMesh = true;
				}
				return sharedMesh;
			}
		}
	}

	public class LineRenderer : Renderer
	{
		public Color startColor = Color.white, endColor = Color.white;
		Vector3[] positions = new Vector3[0];

		public int positionCount { get { return positions.Length; } set { Array.Resize(ref positions, value); } }

		public void SetPositions(Vector3[] values)
		{
			positions = (Vector3[])values.Clone();
			Array.Resize(ref positions, positionCount);
		}
	}

	public enum ParticleSystemGradientMode
	{
		Color = 0,
		TwoColors = 2,
	}

	// The modules are views on their system (as in Unity): setting a module's value sets the system's.
	public class ParticleSystem : Component
	{
		float mainDuration = 5f, forceX;
		int maxParticles = 1000;
		MinMaxGradient startColor = new MinMaxGradient { color = Color.white };
		MinMaxCurve startSpeed = 5f, startLifetime = 5f, rateOverTime = 10f;

		public bool isPlaying { get; private set; }
		public float duration { get { return mainDuration; } }
		public MainModule main { get { return new MainModule { ps = this }; } }
		public EmissionModule emission { get { return new EmissionModule { ps = this }; } }
		public ForceOverLifetimeModule forceOverLifetime { get { return new ForceOverLifetimeModule { ps = this }; } }

		/// <summary>
		/// Play and Stop only set isPlaying here, so no particles are emitted or simulated, unlike
		/// Unity.
		/// </summary>
		public void Play(bool withChildren = true) { isPlaying = true; }
		public void Stop(bool withChildren = true) { isPlaying = false; }
		/// <summary>
		/// The body is empty, while Unity's Clear removes the system's live particles.
		/// </summary>
		public void Clear(bool withChildren = true) { }

		public struct MainModule
		{
			internal ParticleSystem ps;

			public float duration { get { return ps.mainDuration; } set { ps.mainDuration = value; } }
			public int maxParticles { get { return ps.maxParticles; } set { ps.maxParticles = value; } }
			public MinMaxGradient startColor { get { return ps.startColor; } set { ps.startColor = value; } }
			public MinMaxCurve startSpeed { get { return ps.startSpeed; } set { ps.startSpeed = value; } }
			public MinMaxCurve startLifetime { get { return ps.startLifetime; } set { ps.startLifetime = value; } }
		}

		public struct EmissionModule
		{
			internal ParticleSystem ps;

			public MinMaxCurve rateOverTime { get { return ps.rateOverTime; } set { ps.rateOverTime = value; } }
		}

		public struct ForceOverLifetimeModule
		{
			internal ParticleSystem ps;

			public float xMultiplier { get { return ps.forceX; } set { ps.forceX = value; } }
		}

		public struct MinMaxCurve
		{
			public float constantMax;

			public static implicit operator MinMaxCurve(float constant)
			{
				return new MinMaxCurve { constantMax = constant };
			}
		}

		public struct MinMaxGradient
		{
			public ParticleSystemGradientMode mode;
			public Color color, colorMin, colorMax;
		}
	}

	public class AudioClip : Object
	{
		internal AudioClip()
		{
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = clip != null;
			if (isPlaying)
			{
				Report.Line("audio", "play " + clip.name);
			}
		}

		public void Pause()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			if (clip != null && volume * volumeScale > 0f)
			{
				Report.Line("audio", clip.name);
			}
		}
	}
}
