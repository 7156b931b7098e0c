// Stand-in for Unity's input, camera, 2D physics, rendering, audio and particle components: plain state
// that the scripts set and read. Nothing is drawn or heard; EngineStandIn moves bodies and sends triggers.
namespace UnityEngine
{
	public static class Input
	{
		internal static bool released;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonUp(int button) => button == 0 && released;
	}

	/// <summary>An orthographic camera: orthographicSize world units from the centre to the top edge.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 9.6f;
		public int pixelWidth = 1080, pixelHeight = 1920;

		/// <summary>
		/// Any camera serves here; Unity's gives the first enabled one tagged MainCamera.
		/// </summary>
		public static Camera main => FindObjectOfType<Camera>();

		float Unit => 2 * orthographicSize / pixelHeight;

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3(c.x + (p.x - pixelWidth / 2f) * Unit, c.y + (p.y - pixelHeight / 2f) * Unit, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var c = transform.position;
			return new Vector3((w.x - c.x) / Unit + pixelWidth / 2f, (w.y - c.y) / Unit + pixelHeight / 2f, w.z - c.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			var s = WorldToScreenPoint(w);
			return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class Collider2D : Behaviour { }

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal float WorldRadius => radius * Mathf.Abs(transform.lossyScale.x);
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text;
		public Color color = Color.white;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
	}

	public class Animator : Behaviour
	{
		/// <summary>
		/// Does nothing here; Unity's switches to the named state.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime) { }
	}

	public class AudioClip : Object { }

	/// <summary>Keeps the clips it was asked to play, the last one in lastPlayed.</summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public AudioClip lastPlayed;
		public void PlayOneShot(AudioClip clip) => lastPlayed = clip;
	}

	/// <summary>The modules are views that write through to the system, as Unity's do.</summary>
	public class ParticleSystem : Component
	{
		int max = 1000;
		MinMaxCurve lifetime = 5, size = 1, rate = 10;
		Burst[] bursts = new Burst[0];

		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public MainModule main => new MainModule { s = this };
		public EmissionModule emission => new EmissionModule { s = this };

		public struct MainModule
		{
			internal ParticleSystem s;
			public int maxParticles { get => s.max; set => s.max = value; }
			public MinMaxCurve startLifetime { get => s.lifetime; set => s.lifetime = value; }
			public MinMaxCurve startSize { get => s.size; set => s.size = value; }
		}

		public struct EmissionModule
		{
			internal ParticleSystem s;
			public MinMaxCurve rateOverTime { get => s.rate; set => s.rate = value; }
			public void SetBursts(Burst[] bursts) => s.bursts = (Burst[])bursts.Clone();
			public int burstCount => s.bursts.Length;
			public Burst GetBurst(int index) => s.bursts[index];
		}

		public struct MinMaxCurve
		{
			public float constant, constantMin, constantMax;
			public MinMaxCurve(float constant) : this() { this.constant = constant; }
			public MinMaxCurve(float min, float max) : this() { constantMin = min; constantMax = max; }
			public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
		}

		public struct Burst
		{
			public short minCount, maxCount;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}
}
