using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// Tutorial: Common (TutorialTouchObj, TutorialScript, TextManager), the dialogue panel, the
	/// heart area, the main camera under a rig that follows the character, the character, the hand
	/// hint, and the heart and particle prefabs.
	/// </summary>
	static void Tutorial() {
		GameObject ui = UIRoot();
		GameObject common = Obj("Common");
		common.AddComponent<AudioSource>();
		TutorialTouchObj touch = common.AddComponent<TutorialTouchObj>();
		TutorialScript story = common.AddComponent<TutorialScript>();
		Novel(common, ui);
		story.transitMark = Mask(ui);
		story.hand = Obj("Hand");

		GameObject rig = Obj("CameraRig");
		rig.AddComponent<TutorialMoveCamera>();
		MainCamera(rig, 0, 10, 0, 90, 6);
		GameObject room = Obj("Room");
		Box(Obj("Floor", room, 0, -0.5f, 0), 20, 1, 20);
		GameObject pockle = Model("Pockle", room);
		TutorialCharacterMotion motion = pockle.AddComponent<TutorialCharacterMotion>();
		motion.myPockleNo = 1;
		motion.myPockleHeart = 9;
		motion.myPocklePower = 1;

		touch.POCKLE = pockle;
		touch.Camera2D = GameObject.Find("Camera2D");
		UISprite area = Sprite("HeartArea", ui);
		area.SetDimensions(600, 300);
		touch.heartArea = area.gameObject;
		GameObject heart = Obj("Heart", null, 0, 0, -950);
		heart.tag = "Heart";
		heart.layer = UI;
		heart.AddComponent<UISprite>().spriteName = "heart";
		Box(heart, 60, 60, 10);
		heart.AddComponent<Heart>();
		touch.Heart_prefab = Prefab(heart);
		touch.Particle_shock = Particle("Particle_shock");
		touch.Particle_sweat = Particle("Particle_sweat");
		touch.Particle_smoke = Particle("Particle_smoke");
		touch.Particle_spray = Particle("Particle_spray");
		Sounds(touch);
	}
}
