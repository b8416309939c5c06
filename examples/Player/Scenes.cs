// The five scenes, built in code in place of Unity's scene files: the objects, components and
// inspector values that each scene's scripts use. The art is blank: textures and materials carry
// only names, and models are object trees with a BODY and the metarig bones the scripts find.
using System;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

public static partial class Scenes {
	/// <summary>The layer of the 2D interface, which the 2D camera shows.</summary>
	public const int UI = 5;

	public static void Register() {
		Host.Register("Title", Title);
		Host.Register("Tutorial", Tutorial);
		Host.Register("Main", MainRoom);
		Host.Register("Zukan", Zukan);
		Host.Register("Shop", Shop);
	}

	static T Load<T>(string file) {
		string json = File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "data", file));
		return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		var o = new GameObject(name);
		if (parent != null) {
			o.transform.parent = parent.transform;
			o.layer = parent.layer;
		}
		o.transform.localPosition = new Vector3(x, y, z);
		o.transform.localRotation = Quaternion.identity;
		o.transform.localScale = Vector3.one;
		return o;
	}

	static T Add<T>(string name, GameObject parent, float x = 0, float y = 0) where T : Component {
		return Obj(name, parent, x, y).AddComponent<T>();
	}

	static UILabel Label(string name, GameObject parent, float x = 0, float y = 0) { return Add<UILabel>(name, parent, x, y); }

	static UISprite Sprite(string name, GameObject parent, float x = 0, float y = 0) { return Add<UISprite>(name, parent, x, y); }

	static Collider Box(GameObject o, float x, float y, float z, bool trigger = false) {
		var box = o.AddComponent<Collider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	static Material Mat(string name) { return new Material(name) { mainTexture = Tex(name) }; }

	static Texture2D Tex(string name) { return new Texture2D(1, 1, TextureFormat.RGB24, false) { name = name }; }

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	/// <summary>Gives each sound field of the script a blank clip named after the field.</summary>
	static void Sounds(Component script) {
		foreach (FieldInfo f in script.GetType().GetFields()) {
			if (f.FieldType == typeof(AudioClip)) f.SetValue(script, Clip(f.Name));
		}
	}

	static GameObject Prefab(GameObject o) { return Host.Prefab(o); }

	static GameObject Particle(string name) {
		GameObject p = Obj(name);
		p.AddComponent<ParticleSystem>();
		return Prefab(p);
	}

	/// <summary>
	/// The interface root, one unit a pixel, in front of the 2D camera and far from the 3D room, so
	/// the two cameras' rays never meet the other's objects.
	/// </summary>
	static GameObject UIRoot() {
		GameObject root = Obj("UI Root", null, 0, 0, -950);
		root.layer = UI;
		GameObject cam = Obj("Camera2D", root, 0, 0, -50);
		cam.AddComponent<Camera>().orthographicSize = 360;
		cam.camera.cullingMask = 1 << UI;
		return root;
	}

	static GameObject MainCamera(GameObject parent, float x, float y, float z, float pitch, float size) {
		GameObject cam = Obj("Main Camera", parent, x, y, z);
		cam.tag = "MainCamera";
		cam.transform.localEulerAngles = new Vector3(pitch, 0, 0);
		cam.AddComponent<Camera>().orthographicSize = size;
		cam.camera.cullingMask = ~(1 << UI);
		return cam;
	}

	/// <summary>The transition mask under its parent, which starts hidden.</summary>
	static GameObject Mask(GameObject ui, bool shown = false) {
		GameObject parent = Obj("TransitMark", ui);
		parent.SetActive(shown);
		return Sprite("Mask", parent).gameObject;
	}

	/// <summary>A character model: BODY with a renderer and collider, and the metarig bones.</summary>
	static GameObject Model(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		GameObject model = Obj(name, parent, x, y, z);
		model.AddComponent<Animator>();
		GameObject body = Obj("BODY", model);
		body.AddComponent<Renderer>().sharedMaterial = Mat("pockle");
		Box(body, 0.6f, 1, 0.6f).center = new Vector3(0, 0.5f, 0);
		GameObject spine = Obj("spine", Obj("hips", Obj("metarig", model), 0, 0.5f), 0, 0.2f);
		Obj("nose", Obj("head", Obj("neck", spine, 0, 0.2f), 0, 0.2f), 0, 0.1f, 0.2f);
		Obj("forearm_R", Obj("upper_arm_R", Obj("shoulder_R", spine, 0.2f, 0.1f), 0.1f), 0.1f);
		return model;
	}

	/// <summary>ChangeTex with a texture a number, the extra parts of a few numbers and the five materials.</summary>
	static ChangeTex Dresser(GameObject common) {
		ChangeTex dress = common.AddComponent<ChangeTex>();
		dress.tex = new Texture[37];
		for (int i = 1; i <= 36; i++) dress.tex[i] = Tex("pockle" + i);
		dress.head = Parts("head", 16, 35, 36);
		dress.body = Parts("body", 30, 36);
		dress.hand = Parts("hand", 34, 35, 36);
		dress.face = Parts("face", 14);
		dress.mat_Reflect = Mat("reflect");
		dress.mat_Gold = Mat("gold");
		dress.mat_God = Mat("god");
		dress.mat_Clear = Mat("clear");
		dress.mat_Flat = Mat("flat");
		return dress;
	}

	static GameObject[] Parts(string kind, params int[] numbers) {
		var parts = new GameObject[37];
		foreach (int n in numbers) {
			GameObject part = Obj(kind + n);
			Obj("BODY", part).AddComponent<Renderer>().sharedMaterial = Mat(kind);
			parts[n] = Prefab(part);
		}
		return parts;
	}

	/// <summary>TextManager and the dialogue panel it finds: NovelBox, Novel (the tap area), name plates, text, arrow.</summary>
	static TextManager Novel(GameObject common, GameObject ui) {
		TextManager text = common.AddComponent<TextManager>();
		text.NovelFile = Load<Entity_Tutorial>("Entity_Tutorial.json");
		text.NovelPanel = Obj("NovelPanel", ui);
		text.NovelPanel.AddComponent<AudioSource>().clip = Clip("novel");
		GameObject box = Obj("NovelBox", text.NovelPanel);
		// Behind the hearts, so that a drag over them reaches them first.
		Box(Obj("Novel", box, 0, 0, 10), 1200, 200, 10);
		text.NovelName_satoko = Sprite("NameSatoko", box, -400, 110).gameObject;
		text.NovelName_pockle = Sprite("NamePockle", box, -400, 110).gameObject;
		text.NovelBackground = Sprite("Background", box).gameObject;
		text.NovelText = Label("Text", box).gameObject;
		text.NovelArrow = Sprite("Arrow", box, 500, -70).gameObject;
		return text;
	}
}
