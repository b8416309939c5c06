/*
 * Builds the main room scene in code. Each script goes onto Common first, and its inspector fields
 * are then filled from the interface, room and prefab objects made here. Interface pieces hang
 * under the UI root on the 2D layer, and the room objects sit under Room, which the main camera
 * shows.
 */
using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// Main: the room (floor, walls, an obstacle, the reset area below, curtains, lights), Common
	/// with the spawner, clock, weather, dialogue, magic, touch and banner scripts, the interface
	/// they use, and the character, part, food and effect prefabs.
	/// </summary>
	static void MainRoom() {
		GameObject ui = UIRoot();
		GameObject common = Obj("Common");
		common.AddComponent<AudioSource>();
		DataManager data = common.AddComponent<DataManager>();
		data.pointLabel = Label("Point", ui, 500, 320).gameObject;
		data.adMainBannerNo = 1;
		data.adIntersNo = 1;
		ApperPockle apper = common.AddComponent<ApperPockle>();
		Dresser(common);
		TimeManager clock = common.AddComponent<TimeManager>();
		WeatherManager weather = common.AddComponent<WeatherManager>();
		Novel(common, ui);
		common.AddComponent<ItemManager>();
		TouchObj touch = common.AddComponent<TouchObj>();
		common.AddComponent<MainScript>().transitMask = Mask(ui);
		common.AddComponent<AnalyticsManager>();
		Obj("Ad").AddComponent<AdManager>();

		// Pitch 90 points the camera straight down from height 30. Orthographic size 11 is half
		// the view height, so 22 units show: the z span from the outer edge of one end wall to the
		// other.
		MainCamera(null, 0, 30, 0, 90, 11);
		GameObject room = Obj("Room");
		Box(Obj("Floor", room, 0, -0.5f, 0), 16, 1, 20);
		// Each row is x, z, width along x and depth along z. The first row puts a 1-thick, 20-long
		// wall at x -8.5, spanning -9 to -8, flush with the 16-wide floor's edge at -8.
		float[,] walls = { { -8.5f, 0, 1, 20 }, { 8.5f, 0, 1, 20 }, { 0, -10.5f, 16, 1 }, { 0, 10.5f, 16, 1 } };
		for (int i = 0; i < 4; i++) {
			GameObject wall = Obj("Wall", room, walls[i, 0], 5, walls[i, 1]);
			wall.tag = "Wall";
			Box(wall, walls[i, 2], 10, walls[i, 3]);
		}
		GameObject board = Obj("Board", room, 3, 0.5f, 3);
		board.tag = "Obstacle";
		Box(board, 2, 1, 0.2f);
		// This box sits 6 units under the floor and spans 60 by 60, well beyond the 16 by 20 room.
		GameObject reset = Obj("ResetArea", room, 0, -6, 0);
		reset.tag = "ResetArea";
		Box(reset, 60, 2, 60);
		GameObject window = Obj("Window", room, -8, 0, 0);
		weather.curtain1 = Obj("Curtain1", window);
		weather.curtain2 = Obj("Curtain2", window);
		weather.curtain3 = Obj("Curtain3", window);
		weather.curtain4 = Obj("Curtain4", window);
		weather.sunLight = Add<Light>("SunLight", room).gameObject;
		weather.roomLight = Add<Light>("RoomLight", room, 0, 9).gameObject;
		weather.tvLight = Add<Light>("TVLight", room, 6, 1).gameObject;
		weather.SkyBoxMorning = Mat("sky_morning");
		weather.SkyBoxNoon = Mat("sky_noon");
		weather.SkyBoxSunset = Mat("sky_sunset");
		weather.SkyBoxNight = Mat("sky_night");
		Sounds(weather);
		Obj("CubePoint", room, 0, 3, 0).AddComponent<CubePoint>().cubemaps = new Cubemap { name = "room" };
		GameObject ending = Model("EndingPockle", Obj("Shelf", room, -7, 4, -9));
		ending.AddComponent<EndingMotion>();
		// The shelf model has no CharacterMotion, so its BODY collider is turned off. That keeps
		// TouchObj's tap raycast, which acts on any hit named BODY, from landing on it.
		ending.transform.Find("BODY").collider.enabled = false;

		apper.PockleFile = Load<Entity_Pockle>("Entity_Pockle.json");
		apper.maxPockle = 5;
		apper.active_ossans = new GameObject[6];
		apper.nextApperTime = 60;
		apper.pockleScale = 1;
		apper.pockleFolder = Obj("Pockles");
		apper.apperMark = Sprite("ApperMark", ui, -560, 300).gameObject;
		Label("Label", apper.apperMark);
		// The timer mark shares the appear mark's spot and starts hidden, as do the time bar and
		// cut button below it.
		apper.timerMark = Sprite("TimerMark", ui, -560, 300).gameObject;
		Label("Label", apper.timerMark);
		apper.timerMark.SetActive(false);
		apper.TimeBar = Sprite("TimeBar", ui, -560, 260).gameObject;
		apper.TimeBar.SetActive(false);
		apper.cut10sBtn = Sprite("Cut10sBtn", ui, -560, 220).gameObject;
		apper.cut10sBtn.SetActive(false);
		apper.sideBase = Add<UITexture>("SideBase", ui, -560, 0).gameObject;
		apper.NewPockleInfo = Sprite("NewPockleInfo", ui, 0, 300).gameObject;
		apper.NewPockleInfo.SetActive(false);
		apper.KingHouseModel = Prefab(Obj("KingHouse", null, 7, 0, -2));

		GameObject model = Model("Pockle");
		model.AddComponent<CharacterController>();
		model.AddComponent<CharacterMotion>().balloonModel = Prefab(Obj("Balloon"));
		apper.pockleModel = Prefab(model);
		touch.Particle_sweat = Particle("Particle_sweat");

		clock.magicalTimeText = Label("MagicalTime", ui, 0, 250).gameObject;
		clock.magicalTimeText.SetActive(false);
		clock.foodFolder = Obj("Foods");
		clock.foodModel = new GameObject[6];
		// Food i+1 gets material food(i+1) and fills slot i, so Food1 becomes foodModel[0].
		for (int i = 0; i < 6; i++) {
			GameObject food = Obj("Food" + (i + 1));
			food.AddComponent<Renderer>().sharedMaterial = Mat("food" + (i + 1));
			clock.foodModel[i] = Prefab(food);
		}
	}
}
