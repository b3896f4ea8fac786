// Stand-in for the Unity engine (not rebuilt here): objects, components, transforms, messages and the host loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
namespace UnityEngine
{
	public class Object
	{
		static int ids;
		internal int id = ++ids;
		internal bool dead;
		string nm = "";
		public virtual string name { get => nm; set => nm = value; }
		static bool Alive(Object o) => o is not null && !o.dead;
		public static bool operator ==(Object a, Object b) => Alive(a) ? (object)a == b : !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);
		public override bool Equals(object o) => o is Object x ? this == x : o == null && dead;
		public override int GetHashCode() => id;
		public static void Destroy(Object o, float t = 0) => Engine.dying.Add((o, Time.time + t));
		public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;
		public static Object Instantiate(Object o) => Engine.Clone(o, null);
		public static Object Instantiate(Object o, Vector3 p, Quaternion r) => Engine.Clone(o, (p, r));
	}
	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool prefab, kept, self = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }
		public GameObject gameObject => this;
		public GameObject(string name)
		{
			this.name = name;
			Attach(transform = new Transform());
			Engine.all.Add(this);
		}
		internal void Attach(Component c)
		{
			c.gameObject = this;
			comps.Add(c);
		}
		internal bool Live => !dead && self && !prefab && (transform.par?.gameObject.Live ?? true);
		internal bool Pre => prefab || (transform.par?.gameObject.Pre ?? false);
		public bool activeSelf => self;
		public bool activeInHierarchy => self && (transform.par?.gameObject.activeInHierarchy ?? true);
		public void SetActive(bool v)
		{
			self = v;
			Engine.Wake(Tree());
		}
		internal List<GameObject> Tree(List<GameObject> l = null, bool all = true)
		{
			l ??= new List<GameObject>();
			if (all || self)
			{
				l.Add(this);
				foreach (var k in transform.kids)
					k.gameObject.Tree(l, all);
			}
			return l;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			var c = (Component)Activator.CreateInstance(t, true);
			Attach(c);
			Engine.Wake(new List<GameObject> { this });
			return c;
		}
		public Component GetComponent(Type t) => comps.Find(t.IsInstanceOfType);
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component[] GetComponentsInChildren(Type t) => Tree(null, false).SelectMany(g => g.comps).Where(t.IsInstanceOfType).ToArray();
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren(typeof(T)).Cast<T>().ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		/// <summary>
		/// Every MonoBehaviour on the object is called even when the object is inactive; Unity
		/// sends no messages to inactive objects.
		/// </summary>
		public void SendMessage(string n, object a = null, SendMessageOptions o = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			foreach (var c in comps.ToArray())
				any |= Engine.Call(c, n, a);
			if (!any && o == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + n + " has no receiver!");
		}
		/// <summary>
		/// A tag that no live object carries gives null here, and tags are never checked; Unity
		/// throws when the tag is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string t) => Engine.all.Find(g => g.tag == t && g.Live);
		public static GameObject CreatePrimitive(PrimitiveType t)
		{
			var g = new GameObject(t.ToString());
			g.AddComponent<MeshFilter>();
			g.AddComponent<MeshRenderer>();
			// Only spheres get a SphereCollider here, and every other shape gets a BoxCollider;
			// Unity gives capsules and cylinders capsule colliders, and planes and quads mesh
			// colliders.
			g.AddComponent(t == PrimitiveType.Sphere ? typeof(SphereCollider) : typeof(BoxCollider));
			return g;
		}
		public Renderer renderer => GetComponent<Renderer>();
	}
	public class Component : Object
	{
		internal bool awoken, on, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component[] GetComponentsInChildren(Type t) => gameObject.GetComponentsInChildren(t);
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public void SendMessage(string n, SendMessageOptions o) => gameObject.SendMessage(n, null, o);
		public void SendMessage(string n, object a = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(n, a, o);
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Camera camera => GetComponent<Camera>();
		public Collider collider => GetComponent<Collider>();
	}
	public class Behaviour : Component
	{
		[SerializeField] bool en = true;
		public bool enabled { get => en; set { en = value; Engine.Sync(this); } }
	}
	public sealed class Coroutine
	{
		internal MonoBehaviour b;
		internal IEnumerator e;
		internal float due;
		internal int frame;
		internal bool done;
	}
	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string n, float t) => Engine.invokes.Add((this, n, Time.time + t));
		public void CancelInvoke() => Engine.invokes.RemoveAll(i => (object)i.b == this);
		/// <summary>
		/// Starts even on an inactive object here; Unity refuses with an error when the game object
		/// is inactive.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator e)
		{
			var c = new Coroutine { b = this, e = e };
			Engine.Step(c);
			if (!c.done)
				Engine.cos.Add(c);
			return c;
		}
		/// <summary>
		/// Returns null here, while Unity returns a Coroutine for the started method.
		/// </summary>
		public Coroutine StartCoroutine(string n, object a = null)
		{
			Engine.Call(this, n, a);
			return null;
		}
		public void StopAllCoroutines() => Engine.cos.ForEach(c => c.done |= (object)c.b == this);
	}
	public class Transform : Component
	{
		internal Transform par;
		internal List<Transform> kids = new List<Transform>();
		public Vector3 localPosition, localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;
		internal Transform() { }
		internal void SetPar(Transform t)
		{
			par?.kids.Remove(this);
			par = t;
			t?.kids.Add(this);
		}
		public Transform parent
		{
			get => par;
			set
			{
				Vector3 p = position, s = lossyScale, ps = value?.lossyScale ?? Vector3.one;
				var r = rotation;
				SetPar(value);
				position = p;
				rotation = r;
				if (ps.x * ps.y * ps.z != 0)
					localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
				Engine.Wake(gameObject.Tree());
			}
		}
		public Vector3 position { get => par is null ? localPosition : par.TransformPoint(localPosition); set => localPosition = par is null ? value : par.InverseTransformPoint(value); }
		public Quaternion rotation { get => par is null ? localRotation : par.rotation * localRotation; set => localRotation = par is null ? value : Quaternion.Inverse(par.rotation) * value; }
		public Vector3 lossyScale => par is null ? localScale : Vector3.Scale(par.lossyScale, localScale);
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		/// <summary>
		/// Write-only here; Unity's localEulerAngles can also be read.
		/// </summary>
		public Vector3 localEulerAngles { set => localRotation = Quaternion.Euler(value); }
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 TransformPoint(Vector3 p)
		{
			p = localPosition + localRotation * Vector3.Scale(localScale, p);
			return par is null ? p : par.TransformPoint(p);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (par is not null)
				p = par.InverseTransformPoint(p);
			p = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
		public void Rotate(Vector3 axis, float a, Space s = Space.Self) => Turn(Quaternion.AngleAxis(a, axis), s);
		void Turn(Quaternion q, Space s)
		{
			if (s == Space.Self)
				localRotation = localRotation * q;
			else
				rotation = q * rotation;
		}
		public void RotateAround(Vector3 p, Vector3 axis, float a)
		{
			var q = Quaternion.AngleAxis(a, axis);
			position = p + q * (position - p);
			rotation = q * rotation;
		}
		public void LookAt(Vector3 t, Vector3 up)
		{
			if ((t - position).sqrMagnitude > 0)
				rotation = Quaternion.LookRotation(t - position, up);
		}
		public int childCount => kids.Count;
		public Transform GetChild(int i) => kids[i];
		/// <summary>
		/// Only direct children match, by exact name, here; Unity's Find also takes slash-separated
		/// paths through descendants.
		/// </summary>
		public Transform Find(string n) => kids.Find(k => k.name == n);
	}
	public static class Engine
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal static List<(Object o, float t)> dying = new List<(Object, float)>();
		internal static List<(MonoBehaviour b, string n, float t)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static List<Coroutine> cos = new List<Coroutine>();
		internal static List<Camera> cams = new List<Camera>();
		internal static Dictionary<string, Object> res = new Dictionary<string, Object>();
		static Dictionary<int, Action> levels = new Dictionary<int, Action>();
		static Dictionary<(Type, string), (MethodInfo m, Type p)> methods = new Dictionary<(Type, string), (MethodInfo, Type)>();
		static Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
		static HashSet<long> touching = new HashSet<long>();
		internal static bool holding;
		internal static int pending = -1;
		public static bool quit;
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static void Reset()
		{
			foreach (var g in all.ToArray())
				if (g.transform.par is null)
					Kill(g);
			all.Clear(); dying.Clear(); invokes.Clear(); cos.Clear(); cams.Clear(); res.Clear(); levels.Clear(); touching.Clear(); keys.Clear(); PlayerPrefs.d.Clear();
			holding = quit = false;
			pending = -1;
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Time.frameCount = Application.loadedLevel = 0;
			Random.seed = 0;
			Screen.width = 480;
			Screen.height = 800;
			// The phone reports the machine's language: the process's UI culture, English when SystemLanguage names none
			Application.systemLanguage = Enum.TryParse(CultureInfo.GetCultureInfo(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName).EnglishName, out SystemLanguage l) ? l : SystemLanguage.English;
			Input.acceleration = Vector3.zero;
			Input.touches = new Touch[0];
			TouchScreenKeyboard.cur = null;
		}
		public static void RegisterLevel(int i, Action builder) => levels[i] = builder;
		public static GameObject[] Objects() => all.Where(g => !g.Pre).ToArray();
		public static void AddResource(string n, Object o) => res[n] = o;
		public static GameObject Prefab(GameObject g) { g.prefab = true; return g; }
		public static void LoadLevel(int i)
		{
			pending = -1;
			foreach (var g in all.ToArray())
				if (g.transform.par is null && !g.kept && !g.prefab)
					Kill(g);
			RenderSettings.skybox = null;
			holding = true;
			levels[i]();
			holding = false;
			Application.loadedLevel = i;
			Wake(all.ToList());
			Reap();
		}
		static void Reap()
		{
			var ds = dying.FindAll(d => d.t <= Time.time);
			dying.RemoveAll(d => d.t <= Time.time);
			ds.ForEach(d => Kill(d.o));
		}
		public static void Frames(int n) { while (n-- > 0) Frame(); }
		public static void Frame()
		{
			// deltaTime is fixed at a thirtieth of a second times timeScale, where Unity's varies
			// with each frame's real length.
			Time.deltaTime = 1f / 30 * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			var live = all.Where(g => g.Live).SelectMany(g => g.comps).OfType<MonoBehaviour>().ToArray();
			foreach (var c in live)
				if (c.on && !c.started)
				{
					c.started = true;
					Call(c, "Start");
				}
			Triggers();
			foreach (var c in live)
				if (c.on && c.started)
					Call(c, "Update");
			var due = invokes.FindAll(i => i.t <= Time.time);
			invokes.RemoveAll(i => i.t <= Time.time);
			foreach (var i in due)
				if (!i.b.dead)
					Call(i.b, i.n);
			foreach (var c in cos.ToArray())
				if (!c.done && !c.b.dead && Time.frameCount > c.frame && Time.time >= c.due)
					Step(c);
			cos.RemoveAll(c => c.done || c.b.dead);
			foreach (var c in live)
				if (c.on && c.started)
					Call(c, "LateUpdate");
			Reap();
			if (pending >= 0)
				LoadLevel(pending);
		}
		internal static void Step(Coroutine c)
		{
			if (!c.e.MoveNext())
			{
				c.done = true;
				return;
			}
			c.frame = Time.frameCount;
			// Any other yielded value, a Coroutine included, resumes after one frame; Unity waits
			// until a yielded Coroutine has finished.
			c.due = c.e.Current is WaitForSeconds w ? Time.time + w.s : 0;
		}
		internal static void Wake(List<GameObject> gs)
		{
			if (holding)
				return;
			foreach (var g in gs)
				foreach (var c in g.comps.ToArray())
					if (!c.awoken && g.Live)
					{
						c.awoken = true;
						Call(c, "Awake");
					}
			foreach (var g in gs)
				foreach (var c in g.comps.ToArray())
					Sync(c);
		}
		internal static void Sync(Component c)
		{
			var g = c.gameObject;
			bool want = !c.dead && c.awoken && g.Live && (c is not Behaviour b || b.enabled);
			if (holding || want == c.on)
				return;
			c.on = want;
			if (!g.Live)
				cos.ForEach(k => k.done |= (object)k.b == c);
			Call(c, want ? "OnEnable" : "OnDisable");
		}
		static void Kill(Object o)
		{
			if (!o)
				return;
			var gs = (o as GameObject)?.Tree();
			var cs = gs?.SelectMany(x => x.comps).ToList() ?? new List<Component> { (Component)o };
			foreach (var c in cs)
				if (c.on)
				{
					c.on = false;
					Call(c, "OnDisable");
				}
			foreach (var c in cs)
			{
				if (c.awoken)
					Call(c, "OnDestroy");
				c.dead = true;
			}
			if (gs == null)
				((Component)o).gameObject.comps.Remove((Component)o);
			else
			{
				gs.ForEach(x => x.dead = true);
				gs[0].transform.SetPar(null);
				all.RemoveAll(x => x.dead);
			}
		}
		internal static bool Call(Component c, string n, object a = null)
		{
			if (c is not MonoBehaviour b)
				return false;
			var key = (c.GetType(), n);
			if (!methods.TryGetValue(key, out var m))
			{
				MethodInfo f = null;
				for (var t = key.Item1; f == null && t != typeof(MonoBehaviour); t = t.BaseType)
					f = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == n && x.GetParameters().Length < 2);
				methods[key] = m = (f, f?.GetParameters().FirstOrDefault()?.ParameterType);
			}
			if (m.m == null)
				return false;
			if (m.p != null && a is IConvertible && !m.p.IsInstanceOfType(a))
				a = Convert.ChangeType(a, m.p);
			if (m.m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.p == null ? null : new[] { a }, null) is IEnumerator e)
				b.StartCoroutine(e);
			return true;
		}
		internal static Object Clone(Object o, (Vector3, Quaternion)? pose)
		{
			var src = o as GameObject ?? ((Component)o).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var g = Copy(src, null, map);
			foreach (var (s, d) in map)
				if (s is Component && s is not Transform)
					foreach (var f in Fields(s.GetType()))
						f.SetValue(d, Remap(f.GetValue(s), map));
			g.name = src.name + "(Clone)";
			if (pose is (Vector3 p, Quaternion r))
			{
				g.transform.localPosition = p;
				g.transform.localRotation = r;
			}
			Wake(g.Tree());
			return map[o];
		}
		static GameObject Copy(GameObject s, Transform par, Dictionary<Object, Object> map)
		{
			var g = new GameObject(s.name) { tag = s.tag, layer = s.layer, self = s.self };
			Transform t = g.transform, st = s.transform;
			map[s] = g;
			map[st] = t;
			t.localPosition = par is null ? st.position : st.localPosition;
			t.localRotation = par is null ? st.rotation : st.localRotation;
			t.localScale = st.localScale;
			t.SetPar(par);
			foreach (var c in s.comps.Skip(1))
			{
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(n);
				map[c] = n;
			}
			foreach (var k in st.kids)
				Copy(k.gameObject, t, map);
			return g;
		}
		static bool Ser(Type t) => t.IsValueType || t.IsArray || typeof(Object).IsAssignableFrom(t) || ((t.Namespace ?? "").StartsWith("System") ? t == typeof(string) || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) : t.IsDefined(typeof(SerializableAttribute), false));
		static FieldInfo[] Fields(Type t)
		{
			if (!fields.TryGetValue(t, out var r))
			{
				var l = new List<FieldInfo>();
				for (var x = t; x != typeof(Component); x = x.BaseType)
					l.AddRange(x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && Ser(f.FieldType)));
				fields[t] = r = l.ToArray();
			}
			return r;
		}
		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o)
				return map.TryGetValue(o, out var r) ? r : o;
			if (v is Array a)
			{
				var n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++)
					n.SetValue(Remap(n.GetValue(i), map), i);
				return n;
			}
			if (v is IList l && v.GetType().IsGenericType)
			{
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (var x in l)
					n.Add(Remap(x, map));
				return n;
			}
			return v;
		}
		/// <summary>
		/// Only OnTriggerEnter is sent, once when a pair begins to overlap, and only for pairs
		/// holding at least one sphere, so two boxes never trigger. Unity also sends OnTriggerStay
		/// and OnTriggerExit, tests boxes against boxes, and needs a trigger collider plus a
		/// rigidbody, neither of which is checked here. Colliders on layer 8 are left out.
		/// </summary>
		static void Triggers()
		{
			var cs = all.Where(g => g.Live && g.layer != 8).SelectMany(g => g.comps).OfType<Collider>().Where(c => c.enabled).Select(c =>
			{
				Transform t = c.transform;
				Vector3 s = t.lossyScale;
				return c is SphereCollider k ? (c, p: t.TransformPoint(k.center), r: k.radius * Mathf.Max(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)))
					: (c, p: t.TransformPoint(((BoxCollider)c).center), r: Vector3.Scale(((BoxCollider)c).size, s).magnitude / 2);
			}).OrderBy(x => x.p.x - x.r).ToArray();
			var now = new HashSet<long>();
			var ev = new List<(Collider, Collider)>();
			for (int i = 0; i < cs.Length; i++)
				for (int j = i + 1; j < cs.Length && cs[j].p.x - cs[j].r <= cs[i].p.x + cs[i].r; j++)
				{
					var (a, pa, ra) = cs[i];
					var (b, pb, rb) = cs[j];
					bool sa = a is SphereCollider, sb = b is SphereCollider;
					if ((pa - pb).sqrMagnitude >= (ra + rb) * (ra + rb) || !sa && !sb || (object)a.gameObject == b.gameObject
						|| !sa && !Hit((BoxCollider)a, pb, rb) || !sb && !Hit((BoxCollider)b, pa, ra))
						continue;
					long k = a.id < b.id ? (long)a.id << 32 | (uint)b.id : (long)b.id << 32 | (uint)a.id;
					now.Add(k);
					if (!touching.Contains(k))
						ev.Add((a, b));
				}
			touching = now;
			foreach (var (a, b) in ev)
			{
				Tell(a, b);
				Tell(b, a);
			}
		}
		static bool Hit(BoxCollider b, Vector3 p, float r)
		{
			var t = b.transform;
			Vector3 l = t.InverseTransformPoint(p) - b.center, h = b.size / 2;
			var q = new Vector3(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y), Mathf.Clamp(l.z, -h.z, h.z)) + b.center;
			return (t.TransformPoint(q) - p).sqrMagnitude < r * r;
		}
		static void Tell(Collider c, Collider other)
		{
			foreach (var m in c.gameObject.comps.ToArray())
				Call(m, "OnTriggerEnter", other);
		}
	}
}
