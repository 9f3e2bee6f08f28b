// Stand-in for the Unity engine (UnityEngine), not Unity itself: the members that the game's scripts
// call, with the least behaviour that lets them run, and Engine, the host's side: scenes, the player
// loop and input delivery, which example/ and tests/ drive.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		static Object Alive(Object o) { return o ? o : null; }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(Alive(a), Alive(b)); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		internal Object Copy() { return (Object)MemberwiseClone(); }

		/// <summary>
		/// Takes only a GameObject: a component passed as original fails the cast, where Unity
		/// clones its GameObject and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.Clone((GameObject)original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (!Engine.building) Engine.Tree(copy).Where(g => g.activeInHierarchy).ToList().ForEach(Engine.Wake);
			return copy;
		}

		/// <summary>
		/// Nothing is sent when the object goes at the end of the frame, neither OnDisable nor
		/// OnDestroy, which Unity calls.
		/// </summary>
		public static void Destroy(Object obj) { Engine.destroying.Add(obj); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public void SetActive(bool value)
		{
			List<GameObject> tree = Engine.Tree(this);
			List<GameObject> before = tree.Where(g => g.activeInHierarchy).ToList();
			active = value;
			if (Engine.building) return;
			foreach (GameObject g in tree.Where(g => before.Contains(g) != g.activeInHierarchy))
			{
				if (value) Engine.Wake(g); else Engine.Sleep(g);
			}
		}

		/// <summary>
		/// Matches the name exactly: a path such as Parent/Child, which Unity follows through the
		/// hierarchy, finds nothing here.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		/// <summary>
		/// A tag that no object carries gives an empty array, even when it is undefined, where
		/// Unity throws for an undefined tag.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && !Engine.building && activeInHierarchy)
			{
				b.awoken = true;
				Engine.Send(b, "Awake", null);
				Engine.Send(b, "OnEnable", null);
			}
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public T[] GetComponentsInChildren<T>() where T : Component { return Engine.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray(); }
		/// <summary>
		/// A method that no script has is skipped silently; Unity's default SendMessage logs an
		/// error when there is no receiver.
		/// </summary>
		public void SendMessage(string method, object value = null) { Engine.Send(this, method, value); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string method, object value = null) { gameObject.SendMessage(method, value); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: setting it sends neither OnEnable nor OnDisable, unlike Unity's property.
		/// </summary>
		public bool enabled = true;
		public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string method, float time) { Engine.invokes.Add(new Engine.Invocation { target = this, method = method, due = Time.timeSinceLevelLoad + time }); }
		public void StopAllCoroutines() { }
		public static void print(object message) { Debug.Log(message); }
	}

	public enum Space { Self }

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localEulerAngles;
		public Vector3 localPosition;
		/// <summary>
		/// localScale is kept but never applied, and world angles are local ones summed up the
		/// parents, so results match Unity only without scale and for turns about one axis.
		/// </summary>
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position, e = eulerAngles;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				eulerAngles = e;
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.TransformDirection(localPosition); }
			set { localPosition = parent == null ? value : Turn(parent.eulerAngles, value - parent.position, true); }
		}

		public Vector3 eulerAngles
		{
			get { return parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parent == null ? value : value - parent.eulerAngles; }
		}

		public Quaternion rotation { get { return new Quaternion { euler = eulerAngles }; } set { eulerAngles = value.euler; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }
		public void Rotate(Vector3 angles) { localEulerAngles += angles; }
		/// <summary>
		/// The Space argument is ignored, and the angles are added to the Euler angles instead of
		/// being composed as rotations, as Unity does.
		/// </summary>
		public void Rotate(float x, float y, float z, Space space) { Rotate(new Vector3(x, y, z)); }
		public void Translate(float x, float y, float z) { position += TransformDirection(new Vector3(x, y, z)); }
		public void LookAt(Transform target) { LookAt(target.position); }
		public Vector3 TransformDirection(Vector3 direction) { return Turn(eulerAngles, direction, false); }

		public void LookAt(Vector3 point)
		{
			Vector3 d = point - position;
			eulerAngles = new Vector3(-Degrees(d.y, (float)Math.Sqrt(d.x * d.x + d.z * d.z)), Degrees(d.x, d.z), 0);
		}

		static float Degrees(float y, float x) { return (float)(Math.Atan2(y, x) * 180 / Math.PI); }

		// Unity's order: about z, then x, then y; the inverse undoes them backwards.
		static Vector3 Turn(Vector3 e, Vector3 v, bool inverse)
		{
			if (inverse) return Axis(Axis(Axis(v, 1, -e.y), 0, -e.x), 2, -e.z);
			return Axis(Axis(Axis(v, 2, e.z), 0, e.x), 1, e.y);
		}

		static Vector3 Axis(Vector3 v, int axis, float degrees)
		{
			double a = degrees * Math.PI / 180;
			float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
			if (axis == 0) return new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
			if (axis == 1) return new Vector3(v.x * c + v.z * s, v.y, -v.x * s + v.z * c);
			return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}
	}

	public class Camera : Behaviour
	{
		const float PixelsPerUnit = 10;

		public static Camera main { get { return Engine.Cameras().FirstOrDefault(c => c.tag == "MainCamera"); } }

		// One fixed projection: the camera looks along +z, ten pixels a unit, its position at the
		// screen's centre.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			// The camera's rotation, field of view and orthographic size play no part, unlike
			// Unity, so every camera maps as if facing +z.
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2f, (p.y - c.y) * PixelsPerUnit + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 c = transform.position;
			return new Vector3((s.x - Screen.width / 2f) / PixelsPerUnit + c.x, (s.y - Screen.height / 2f) / PixelsPerUnit + c.y, s.z + c.z);
		}

		public Ray ScreenPointToRay(Vector3 s) { return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), Vector3.forward); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		/// <summary>
		/// The box ignores the object's rotation and scale, which Unity applies to a BoxCollider's
		/// center and size.
		/// </summary>
		Vector3 Min { get { return transform.position + center - size * 0.5f; } }
		Vector3 Max { get { return transform.position + center + size * 0.5f; } }

		internal bool Overlaps(Collider other)
		{
			for (int i = 0; i < 3; i++)
			{
				if (Max[i] < other.Min[i] || other.Max[i] < Min[i]) return false;
			}
			return true;
		}

		// A ray that starts inside the box does not hit it.
		internal bool Hit(Ray ray, out float distance)
		{
			float enter = float.MinValue, exit = float.MaxValue;
			distance = 0;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i];
				if (d == 0)
				{
					if (o < Min[i] || o > Max[i]) return false;
					continue;
				}
				float a = (Min[i] - o) / d, b = (Max[i] - o) / d;
				enter = Math.Max(enter, Math.Min(a, b));
				exit = Math.Min(exit, Math.Max(a, b));
			}
			distance = enter;
			return enter <= exit && enter > 0;
		}
	}

	public class BoxCollider : Collider { }

	public class Collision
	{
		public Collider collider;
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Nothing simulates the body: there is no gravity, and velocity and drag never move it,
		/// unlike Unity's physics.
		/// </summary>
		public bool isKinematic;
		public Vector3 velocity;
		public float drag;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = RaycastAll(new Ray(origin, direction)).Where(h => h.distance <= distance).OrderBy(h => h.distance).FirstOrDefault();
			return hit.collider != null;
		}

		public static RaycastHit[] RaycastAll(Ray ray)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Engine.Colliders())
			{
				float distance;
				if (c.Hit(ray, out distance)) hits.Add(new RaycastHit { collider = c, distance = distance });
			}
			return hits.ToArray();
		}
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }
	public enum AudioRolloffMode { Linear }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool playOnAwake = true, loop, isPlaying;
		public float volume = 1;
		public AudioRolloffMode rolloffMode;
		/// <summary>
		/// Only a flag: no sound plays, and isPlaying stays true until Stop, where Unity clears it
		/// when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void PlayOneShot(AudioClip clip) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AnimationState { public float speed = 1; }

	public class Animation : Component
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		/// <summary>
		/// Any name yields a state, created on first use, where Unity gives null for a clip that
		/// the component lacks.
		/// </summary>
		public AnimationState this[string name] { get { if (!states.ContainsKey(name)) states[name] = new AnimationState(); return states[name]; } }
		public void Play(string name) { playing = name; }
		public void Stop() { playing = null; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	public class TextMesh : Component { public string text = ""; }
	public class Material { public Color color = Color.white; }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Sprite sprite; }

	public static class Gizmos
	{
		public static Color color;
		public static readonly List<(Color color, Vector3 from, Vector3 to)> lines = new List<(Color, Vector3, Vector3)>();
		public static void DrawLine(Vector3 from, Vector3 to) { lines.Add((color, from, to)); }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
			Engine.log.Add(message + "");
		}
	}

	public static class Resources
	{
		// The blank placeholders under src/Resources, copied beside the program.
		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (!Directory.Exists(Path.GetDirectoryName(file)) || Directory.GetFiles(Path.GetDirectoryName(file), Path.GetFileName(file) + ".*").Length == 0) return null;
			Object asset = (Object)Activator.CreateInstance(type);
			asset.name = Path.GetFileName(path);
			return asset;
		}
	}

	public static class Screen
	{
		public static int width = 960, height = 640;
	}

	public enum RuntimePlatform { Android, IPhonePlayer }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

		public static void Quit()
		{
			Engine.Behaviours().ForEach(b => Engine.Send(b, "OnApplicationQuit", null));
			Engine.quit = true;
		}
	}

	public class AndroidJavaObject
	{
		protected readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }
		public void Call(string method, params object[] args) { Debug.Log("Android " + className + "." + method + "(" + string.Join(", ", args) + ")"); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		/// <summary>
		/// No Java runs: the call is logged, and the result is a new T built from the class name.
		/// </summary>
		public T CallStatic<T>(string method, params object[] args)
		{
			Call(method, args);
			return (T)Activator.CreateInstance(typeof(T), className);
		}
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> values = new Dictionary<string, string>();
		public static int GetInt(string key, int defaultValue = 0) { return values.ContainsKey(key) ? int.Parse(values[key]) : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value + ""; }
		public static void SetString(string key, string value) { values[key] = value; }

		public static void Save()
		{
			if (Engine.prefsFile != null) File.WriteAllLines(Engine.prefsFile, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Time
	{
		public static float deltaTime, unscaledDeltaTime, timeSinceLevelLoad, timeScale = 1;
	}

	public enum KeyCode { Escape }
	public struct Touch { }

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool mouseUp;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		/// <summary>
		/// A key added by Engine.Key reads as both down and up in the same frame, where Unity
		/// reports the release in the frame it happens.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButtonUp(int button) { return mouseUp && button == 0; }
	}

	public static class Random
	{
		internal static readonly System.Random generator = new System.Random();
		public static int Range(int min, int max) { return generator.Next(min, max); }
	}

	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public class ExecuteInEditMode : Attribute { }

	/// <summary>
	/// The host's side of the engine: scenes registered by name, the player loop, and the taps,
	/// drags and keys the host delivers.
	/// </summary>
	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due;
		}

		public static readonly List<string> log = new List<string>();
		public static float frameLength = 0.0625f;
		public static string prefsFile, loadedScene;
		public static bool quit;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroying = new List<Object>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static string levelToLoad;
		internal static bool building;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		static GameObject pointer;
		static Vector3 pointerAt, pointerDrag;

		public static void Register(string name, Action build) { scenes[name] = build; }

		/// <summary>PlayerPrefs come from this file, and Save() writes them to it.</summary>
		public static void UsePrefs(string file)
		{
			prefsFile = file;
			PlayerPrefs.values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}

		/// <summary>Takes an object out of the scene, as a prefab that Instantiate copies.</summary>
		public static GameObject Prefab(GameObject asset)
		{
			objects.Remove(asset);
			return asset;
		}

		public static void Load(string name)
		{
			objects.ForEach(Kill);
			objects = new List<GameObject>();
			invokes.Clear();
			contacts.Clear();
			destroying.Clear();
			levelToLoad = null;
			loadedScene = name;
			Time.timeSinceLevelLoad = 0;
			building = true;
			scenes[name]();
			building = false;
			objects.Where(g => g.activeInHierarchy).ToList().ForEach(Wake);
		}

		public static void Frame(float seconds)
		{
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			// What a Start switches on starts in the same frame, before any Update.
			List<MonoBehaviour> fresh;
			while ((fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0)
			{
				foreach (MonoBehaviour b in fresh.Where(b => b.isActiveAndEnabled && !b.started))
				{
					b.started = true;
					Send(b, "Start", null);
				}
			}
			if (pointer)
			{
				Input.mousePosition = pointerAt;
				// Down, drag and up all arrive in one frame, before Update, where Unity spreads
				// them over the frames the touch lasts.
				pointer.SendMessage("OnMouseDown");
				if (pointerDrag != Vector3.zero)
				{
					Input.mousePosition = pointerAt + pointerDrag;
					pointer.SendMessage("OnMouseDrag");
				}
				pointer.SendMessage("OnMouseUp");
				Input.mouseUp = true;
			}
			pointer = null;
			Each("Update");
			foreach (Invocation i in invokes.Where(i => i.due <= Time.timeSinceLevelLoad).ToList())
			{
				invokes.Remove(i);
				if (i.target) Send(i.target, i.method, null);
			}
			Each("LateUpdate");
			// Contacts come after LateUpdate, while Unity's physics step sends its trigger and
			// collision messages before Update; OnTriggerExit and the Stay messages are never
			// sent.
			Contacts();
			Input.keys.Clear();
			Input.mouseUp = false;
			foreach (Object o in destroying.ToList()) Remove(o);
			destroying.Clear();
			if (levelToLoad != null) Load(levelToLoad);
		}

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 0.0001f && !quit; t += frameLength) Frame(frameLength);
		}

		/// <summary>A tap on the object, or a drag from it by a screen offset, through the first
		/// enabled camera whose ray hits a collider there; delivered in one frame, then one more.</summary>
		public static void Tap(GameObject target) { Drag(target, Vector3.zero); }

		public static void Drag(GameObject target, Vector3 offset)
		{
			Collider area = target.GetComponent<Collider>();
			Vector3 point = target.transform.position + (area ? area.center : Vector3.zero);
			foreach (Camera cam in Cameras())
			{
				Vector3 at = cam.WorldToScreenPoint(point);
				RaycastHit hit = Physics.RaycastAll(cam.ScreenPointToRay(at)).OrderBy(h => h.distance).FirstOrDefault();
				if (hit.collider == null) continue;
				pointer = hit.collider.gameObject;
				pointerAt = at;
				pointerDrag = offset;
				break;
			}
			if (!pointer) Debug.Log("Nothing to touch at " + target.name);
			Frame(frameLength);
			Frame(frameLength);
		}

		/// <summary>A key pressed and released in one frame; a second frame lets what it opened start.</summary>
		public static void Key(KeyCode key)
		{
			Input.keys.Add(key);
			Frame(frameLength);
			Frame(frameLength);
		}

		internal static List<GameObject> Tree(GameObject root)
		{
			List<GameObject> tree = new List<GameObject> { root };
			foreach (Transform child in root.transform.children) tree.AddRange(Tree(child.gameObject));
			return tree;
		}

		/// <summary>The objects of the scene that are active in its hierarchy.</summary>
		public static List<GameObject> Objects() { return objects.Where(g => g.activeInHierarchy).ToList(); }
		public static List<MonoBehaviour> Behaviours() { return Objects().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList(); }
		internal static List<Camera> Cameras() { return Objects().SelectMany(g => g.components.OfType<Camera>()).Where(c => c.enabled).ToList(); }
		internal static List<Collider> Colliders() { return Objects().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList(); }

		static void Each(string method)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.started && b.isActiveAndEnabled) Send(b, method, null);
			}
		}

		internal static void Wake(GameObject g)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
			{
				if (!b.awoken)
				{
					b.awoken = true;
					Send(b, "Awake", null);
				}
				if (b.isActiveAndEnabled) Send(b, "OnEnable", null);
			}
		}

		internal static void Sleep(GameObject g)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => b.awoken && b.enabled).ToList()) Send(b, "OnDisable", null);
		}

		internal static void Send(GameObject g, string method, object arg)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Send(b, method, arg);
		}

		internal static void Send(MonoBehaviour b, string method, object arg)
		{
			MethodInfo m;
			if (!methods.TryGetValue((b.GetType(), method), out m))
			{
				m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == method);
				methods[(b.GetType(), method)] = m;
			}
			if (m == null) return;
			try
			{
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				// The script's exception leaves Frame and skips the rest of that frame, where
				// Unity logs an exception from a callback and goes on.
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		internal static GameObject Clone(GameObject source, Transform parent)
		{
			bool wasBuilding = building;
			building = true;
			GameObject copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name) { tag = source.tag, active = source.active };
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				// A shallow copy: fields of copied scripts still point at the original's objects,
				// where Unity's Instantiate points references within the hierarchy at the copies.
				Component k = (Component)c.Copy();
				k.gameObject = copy;
				if (k is MonoBehaviour) ((MonoBehaviour)k).awoken = ((MonoBehaviour)k).started = false;
				copy.components.Add(k);
			}
			foreach (Transform child in source.transform.children.ToList()) Clone(child.gameObject, copy.transform);
			building = wasBuilding;
			return copy;
		}

		static void Remove(Object o)
		{
			GameObject g = o as GameObject;
			if (g == null)
			{
				((Component)o).gameObject.components.Remove((Component)o);
				o.destroyed = true;
				return;
			}
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			foreach (GameObject part in Tree(g))
			{
				objects.Remove(part);
				Kill(part);
			}
		}

		static void Kill(GameObject g)
		{
			g.destroyed = true;
			g.components.ForEach(c => c.destroyed = true);
		}

		// Overlaps of each moving, non-kinematic body's colliders with the others, as the physics
		// step reports them: a trigger on either side makes it OnTriggerEnter, else OnCollisionEnter.
		static void Contacts()
		{
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<Collider> all = Colliders();
			// Kinematic bodies are skipped, so a kinematic body gets no trigger messages, where
			// Unity still sends them when its colliders enter triggers.
			foreach (Rigidbody body in Objects().Select(g => g.rigidbody).Where(r => r != null && !r.isKinematic))
			{
				List<Collider> own = body.GetComponentsInChildren<Collider>().Where(c => c.enabled).ToList();
				foreach (Collider a in own)
				{
					foreach (Collider b in all.Where(c => !own.Contains(c) && a.Overlaps(c)))
					{
						now.Add((a, b));
						if (contacts.Contains((a, b)) || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
						bool trigger = a.isTrigger || b.isTrigger;
						string message = trigger ? "OnTriggerEnter" : "OnCollisionEnter";
						a.SendMessage(message, trigger ? (object)b : new Collision { collider = b });
						b.SendMessage(message, trigger ? (object)a : new Collision { collider = a });
						if (body.gameObject != a.gameObject) body.SendMessage(message, trigger ? (object)b : new Collision { collider = b });
					}
				}
			}
			contacts = now;
		}
	}
}
