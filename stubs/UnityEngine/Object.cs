// Stand-in for Unity's object model (not the real engine): Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform and ScriptableObject, with the members the game's scripts
// call. The frames, messages and scenes that drive them are in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>A destroyed object equals null and is false as a bool.</summary>
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Copies a GameObject with its children and components into the scene; references inside
		/// the copy point at the copy.
		/// </summary>
		public static Object Instantiate(Object original) {
			// Only a GameObject or a Component is accepted here; anything else, a ScriptableObject
			// included, fails on the cast. Unity's Instantiate copies such objects too.
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject clone = Clone(source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (var pair in map) {
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			}
			Host.AddRoot(clone);
			Host.Awaken(clone);
			return original is GameObject ? clone : map[original];
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject(source.name, parent) { tag = source.tag, layer = source.layer };
			copy.SetActiveQuietly(source.activeSelf);
			Transform from = source.transform, to = copy.transform;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			map[source] = copy;
			map[from] = to;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				var made = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(made);
				map[c] = made;
			}
			foreach (Transform child in from.children.ToList()) Clone(child.gameObject, to, map);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType) {
				// Every instance field that is not marked NonSerialized is copied, private ones
				// included, whereas Unity copies only public or SerializeField fields. A List or
				// other class value goes over as the same reference, so original and copy share
				// it, while Unity gives the copy its own. Only arrays are duplicated here, with
				// each element remapped through the map.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsDefined(typeof(NonSerializedAttribute))) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map) {
			if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
			if (value is Array array) {
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		/// <summary>Takes effect at the end of the frame; OnDestroy runs then.</summary>
		public static void Destroy(Object obj) {
			if (obj) Host.DestroyLater(obj);
		}
	}

	public class ScriptableObject : Object { }

	public sealed class GameObject : Object {
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool isAsset;
		bool active = true;

		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject(string name) : this(name, null) {
			Host.AddRoot(this);
		}
		internal GameObject(string name, Transform parent) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			if (parent != null) transform.SetParentLocal(parent);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			// Turning an object off only clears the flag and sends no OnDisable, unlike Unity.
			active = value;
			if (!was && activeInHierarchy) Host.Awaken(this);
		}
		internal void SetActiveQuietly(bool value) { active = value; }

		internal void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) if (c is T t && !c.destroyed) return t;
			return null;
		}

		internal Component GetComponent(Type type) {
			return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		/// <summary>This object first, then its active children, depth first.</summary>
		public T GetComponentInChildren<T>() where T : Component {
			if (!activeInHierarchy) return null;
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in transform.children) {
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(r.type) == null) AddComponent(r.type);
			}
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour mb && activeInHierarchy) Host.Awake(mb);
			return c;
		}

		/// <summary>Calls the named method, private ones too, on every script of this object.</summary>
		public void SendMessage(string methodName) { Host.Send(this, methodName, null); }

		public static GameObject Find(string name) { return Host.Find(name); }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}

	public class Component : Object {
		[NonSerialized] GameObject owner;

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName) { owner.SendMessage(methodName); }

		public AudioSource audio { get { return owner.audio; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.collider; } }
		public Camera camera { get { return owner.camera; } }
		public Light light { get { return owner.light; } }
		public ParticleSystem particleSystem { get { return owner.particleSystem; } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool awoken, started;

		/// <summary>Calls the named method after the delay, on scaled time.</summary>
		public void Invoke(string methodName, float time) { Host.Invoke(this, methodName, time); }

		/// <summary>Calls the named method after the delay, then again every repeatRate seconds.</summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.Invoke(this, methodName, time, repeatRate); }

		/// <summary>Runs to the first yield now; Host resumes it on later frames.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
	}

	public sealed class Coroutine { }

	public class Transform : Component {
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		[NonSerialized] Transform parentTransform;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 worldPosition = position, worldScale = lossyScale;
				Quaternion worldRotation = rotation;
				if (parentTransform == null) Host.RemoveRoot(gameObject);
				SetParentLocal(value);
				if (value == null && !gameObject.isAsset) Host.AddRoot(gameObject);
				position = worldPosition;
				rotation = worldRotation;
				localScale = value == null ? worldScale : Divide(worldScale, value.lossyScale);
			}
		}

		internal void SetParentLocal(Transform value) {
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
		}

		static Vector3 Divide(Vector3 a, Vector3 b) {
			return new Vector3(b.x == 0 ? a.x : a.x / b.x, b.y == 0 ? a.y : a.y / b.y, b.z == 0 ? a.z : a.z / b.z);
		}

		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		internal Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		internal Vector3 InverseTransformPoint(Vector3 p) {
			return Divide(Quaternion.Inverse(rotation) * (p - position), lossyScale);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		/// <summary>Turns about the object's own axes.</summary>
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

		/// <summary>Finds a child, active or not, by name or by a path such as "a/b/c".</summary>
		public Transform Find(string path) {
			Transform at = this;
			foreach (string part in path.Split('/')) {
				at = at.children.FirstOrDefault(c => c.name == part);
				if (at == null) return null;
			}
			return at;
		}
		public Transform FindChild(string path) { return Find(path); }
	}
}
