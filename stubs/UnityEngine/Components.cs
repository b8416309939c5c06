// Stand-in for Unity's built-in components (not the real engine): cameras, colliders and ray casts,
// renderers, materials and textures, lights, sound, particles, gizmos, the character controller and
// the animator. Nothing is drawn: a screen capture is a blank picture, written as a real PNG file.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine {

	/// <summary>An orthographic camera: orthographicSize is half the view's height in world units.</summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public int cullingMask = -1;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main {
			get { return Host.ActiveObjects().Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 p) {
			float x = (p.x / Screen.width * 2 - 1) * halfWidth, y = (p.y / Screen.height * 2 - 1) * orthographicSize;
			return new Ray(transform.position + transform.right * x + transform.up * y, transform.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 d = p - transform.position;
			return new Vector3((Vector3.Dot(d, transform.right) / halfWidth + 1) / 2 * Screen.width,
				(Vector3.Dot(d, transform.up) / orthographicSize + 1) / 2 * Screen.height,
				Vector3.Dot(d, transform.forward));
		}
	}

	/// <summary>A box: size and center in the object's own space.</summary>
	public class Collider : Behaviour {
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public bool isTrigger;

		public Bounds bounds {
			get {
				Vector3 s = Vector3.Scale(transform.lossyScale, size);
				return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics {
		/// <summary>The nearest active, enabled collider that the ray enters within the distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) {
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (GameObject o in Host.ActiveObjects()) {
				foreach (Collider c in o.components.OfType<Collider>()) {
					if (!c.enabled) continue;
					float t = c.bounds.Enter(ray);
					if (t >= 0 && t <= distance && t < hit.distance) {
						hit = new RaycastHit { collider = c, point = ray.origin + ray.direction * t, distance = t };
					}
				}
			}
			return hit.collider != null;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) {
			return Raycast(new Ray(origin, direction), out hit, distance);
		}
	}

	public class Renderer : Behaviour {
		public Material sharedMaterial;
		[NonSerialized] bool ownMaterial;

		/// <summary>The renderer's own copy of its material, made on the first read.</summary>
		public Material material {
			get {
				if (!ownMaterial && sharedMaterial != null) sharedMaterial = new Material(sharedMaterial);
				ownMaterial = true;
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = false; }
		}
	}

	public class Material : Object {
		public Texture mainTexture;
		public Vector2 mainTextureOffset;

		public Material(string name) { this.name = name; }
		public Material(Material source) {
			name = source.name + " (Instance)";
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
		}
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Cubemap : Texture { }

	public enum TextureFormat { RGB24 }

	public class Texture2D : Texture {
		byte[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		/// <summary>Nothing is rendered, so the pixels read stay blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		public byte[] EncodeToPNG() {
			var raw = new MemoryStream();
			for (int row = height - 1; row >= 0; row--) {
				raw.WriteByte(0);
				raw.Write(pixels, row * width * 3, width * 3);
			}
			var packed = new MemoryStream();
			using (var z = new ZLibStream(packed, CompressionLevel.Fastest, true)) raw.WriteTo(z);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var header = new byte[13];
			WriteInt(header, 0, width);
			WriteInt(header, 4, height);
			header[8] = 8;
			header[9] = 2;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", packed.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		/// <summary>Reads the size and the pixels of an 8-bit RGB PNG whose rows are not filtered.</summary>
		public bool LoadImage(byte[] data) {
			if (data.Length < 8 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			var packed = new MemoryStream();
			for (int at = 8; at + 8 <= data.Length;) {
				int length = ReadInt(data, at);
				string type = System.Text.Encoding.ASCII.GetString(data, at + 4, 4);
				if (type == "IHDR") {
					width = ReadInt(data, at + 8);
					height = ReadInt(data, at + 12);
				} else if (type == "IDAT") {
					packed.Write(data, at + 8, length);
				}
				at += length + 12;
			}
			packed.Position = 0;
			var raw = new MemoryStream();
			using (var z = new ZLibStream(packed, CompressionMode.Decompress)) z.CopyTo(raw);
			byte[] rows = raw.ToArray();
			pixels = new byte[width * height * 3];
			for (int row = 0; row < height; row++) {
				Array.Copy(rows, row * (width * 3 + 1) + 1, pixels, (height - 1 - row) * width * 3, width * 3);
			}
			return true;
		}

		static void WriteInt(byte[] b, int at, int v) {
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}
		static int ReadInt(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }

		static void Chunk(Stream s, string type, byte[] body) {
			var b = new byte[body.Length + 12];
			WriteInt(b, 0, body.Length);
			System.Text.Encoding.ASCII.GetBytes(type).CopyTo(b, 4);
			body.CopyTo(b, 8);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < b.Length - 4; i++) {
				crc ^= b[i];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			WriteInt(b, b.Length - 4, (int)~crc);
			s.Write(b);
		}
	}

	public static class RenderSettings {
		public static Color ambientLight;
		public static Material skybox;
	}

	public class Light : Behaviour {
		public Color color = new Color(1, 1, 1);
		public float intensity = 1;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool loop;

		public void Play() { }
	}

	public class ParticleSystem : Component {
		public int maxParticles = 1000;

		public void Play() { }
		public void Simulate(float t) { }
	}

	/// <summary>Keeps the icons of the last gizmo pass.</summary>
	public static class Gizmos {
		public static readonly List<KeyValuePair<Vector3, string>> icons = new List<KeyValuePair<Vector3, string>>();

		public static void DrawIcon(Vector3 center, string name) { icons.Add(new KeyValuePair<Vector3, string>(center, name)); }
	}

	/// <summary>A unit box at the object's position, scaled with it; Host reports what it touches.</summary>
	public class CharacterController : Behaviour {
		internal Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class ControllerColliderHit {
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public enum AvatarTarget { Root }

	public struct MatchTargetWeightMask {
		public MatchTargetWeightMask(Vector3 positionXYZWeight, float rotationWeight) { }
	}

	public struct AnimatorStateInfo {
		internal string name, tag;
		public bool IsName(string n) { return name == n; }
		public bool IsTag(string t) { return tag == t; }
	}

	/// <summary>
	/// Parameters only, no clips: the state is Locomotion.B for the first bool parameter B that is
	/// true, else Locomotion.Idle, tagged spray while the int Spray is above 0.
	/// </summary>
	public class Animator : Behaviour {
		[NonSerialized] readonly List<string> bools = new List<string>();
		[NonSerialized] readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public void SetBool(string name, bool value) {
			if (!bools.Contains(name)) bools.Add(name);
			values[name] = value;
		}
		public bool GetBool(string name) { return values.TryGetValue(name, out object v) && (bool)v; }
		public void SetInteger(string name, int value) { values[name] = value; }
		public int GetInteger(string name) { return values.TryGetValue(name, out object v) ? (int)v : 0; }
		public void SetFloat(string name, float value) { values[name] = value; }
		public float GetFloat(string name) { return values.TryGetValue(name, out object v) ? (float)v : 0; }

		public bool IsInTransition(int layer) { return false; }
		public void MatchTarget(Vector3 position, Quaternion rotation, AvatarTarget target, MatchTargetWeightMask mask, float start, float end) { }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) {
			string on = bools.FirstOrDefault(GetBool);
			return new AnimatorStateInfo { name = "Locomotion." + (on ?? "Idle"), tag = GetInteger("Spray") > 0 ? "spray" : "" };
		}
	}
}
