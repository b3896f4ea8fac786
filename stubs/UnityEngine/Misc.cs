// Stand-in for the Unity engine (not rebuilt here): camera, colliders, renderers, assets, audio, input, platform statics.
using System;
using System.Collections.Generic;
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60, orthographicSize = 5;
		public bool orthographic;
		public Camera() => Engine.cams.Add(this);
		public static Camera main => Engine.cams.Find(c => !c.dead && c.enabled && c.gameObject.Live && c.tag == "MainCamera");
		public float aspect => (float)Screen.width / Screen.height;
		float H(float z) => orthographic ? orthographicSize : Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2) * z;
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			var d = transform.InverseTransformDirection(p - transform.position);
			float h = H(d.z);
			return new Vector3(d.x / (h * aspect) / 2 + 0.5f, d.y / h / 2 + 0.5f, d.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = H(v.z);
			return transform.position + transform.TransformDirection(new Vector3((v.x - 0.5f) * 2 * h * aspect, (v.y - 0.5f) * 2 * h, v.z));
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
	}
	public class Collider : Behaviour { }
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one, center;
	}
	public class Renderer : Behaviour
	{
		[SerializeField] internal Material m;
		bool own;
		public Material material
		{
			get
			{
				if (!own)
				{
					m = m ? new Material(m) : new Material();
					own = true;
				}
				return m;
			}
			set
			{
				m = value;
				own = true;
			}
		}
	}
	public class MeshRenderer : Renderer { }
	public class ParticleRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
	}
	public class MeshFilter : Component
	{
		[SerializeField] internal Mesh m;
		public Mesh mesh { get => m ??= new Mesh(); set => m = value; }
	}
	public class ParticleAnimator : Component
	{
		public Color[] colorAnimation = new Color[5];
	}
	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
	}
	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Material() { }
		public Material(Material o)
		{
			name = o.name;
			color = o.color;
			mainTexture = o.mainTexture;
		}
		public void SetColor(string n, Color c)
		{
			if (n == "_Color")
				color = c;
		}
	}
	public class Texture : Object { }
	public class Texture2D : Texture
	{
		public Texture2D(int w, int h) { }
	}
	public class TextAsset : Object
	{
		public string text;
		public TextAsset(string name, string text) { this.name = name; this.text = text; }
	}
	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// This stub prints the clip name instead of playing it, and isPlaying stays true until
		/// Stop. In Unity it turns false once the clip ends.
		/// </summary>
		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("Sound " + clip?.name);
		}
		public void PlayOneShot(AudioClip c) => Console.WriteLine("Sound " + c?.name);
		public void Stop() => isPlaying = false;
	}
	public enum KeyCode { Escape = 27 }
	public struct Touch
	{
		public Vector2 deltaPosition;
	}
	public static class Input
	{
		public static Vector3 acceleration;
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		public static bool GetKey(KeyCode k) => Engine.keys.Contains(k);
	}
	public static class Screen
	{
		public static int width = 480, height = 800, sleepTimeout;
	}
	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
	public enum SystemLanguage { English, French, German }
	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static SystemLanguage systemLanguage;
		public static void LoadLevel(int i) => Engine.pending = i;
		public static void OpenURL(string u) => Console.WriteLine("OpenURL " + u);
		public static void Quit()
		{
			Console.WriteLine("Quit");
			Engine.quit = true;
		}
	}
	public static class SystemInfo
	{
		/// <summary>
		/// This stub always gives one fixed string. Unity gives a value per device.
		/// </summary>
		public static string deviceUniqueIdentifier => "0123456789abcdef";
	}
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1;
	}
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> d = new Dictionary<string, object>();
		public static int GetInt(string k) => d.TryGetValue(k, out var o) && o is int i ? i : 0;
		public static string GetString(string k) => d.TryGetValue(k, out var o) && o is string s ? s : "";
		public static void SetInt(string k, int v) => d[k] = v;
		public static void SetString(string k, string v) => d[k] = v;
		public static bool HasKey(string k) => d.ContainsKey(k);
		/// <summary>
		/// The stub keeps values only in memory, so Save writes nothing. Unity's Save writes them
		/// to storage.
		/// </summary>
		public static void Save() { }
	}
	public static class Resources
	{
		public static Object Load(string n) => Engine.res.TryGetValue(n, out var o) ? o : null;
	}
	public static class Debug
	{
		public static void Log(object m) => Console.WriteLine(m);
		public static void LogError(object m) => Console.WriteLine(m);
	}
	public struct LayerMask
	{
		public static int NameToLayer(string n) => n == "Default" ? 0 : n == "ignore Collisions" ? 8 : -1;
	}
	public static class RenderSettings
	{
		public static Material skybox;
	}
	public class WWW
	{
		/// <summary>
		/// This stub only prints the address and never sends a request. Unity's WWW starts a
		/// download.
		/// </summary>
		public WWW(string u)
		{
			Console.WriteLine("WWW " + u);
		}
	}
	public class WaitForSeconds
	{
		internal float s;
		public WaitForSeconds(float s) => this.s = s;
	}
	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard cur;
		public string text;
		public bool done;
		public static TouchScreenKeyboard Open(string t) => cur = new TouchScreenKeyboard { text = t };
		public static void Close(string t)
		{
			if (cur == null)
				return;
			cur.text = t;
			cur.done = true;
			cur = null;
		}
	}
	public class GUIStyle { }
	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }
	public enum PrimitiveType { Sphere }
}
