// The host's part: builds a level with every script on its object, then walks the player through it.
using Edelweiss.DecalSystem;
using UnityEngine;

public static class Example
{
	static GameObject player, camera;

	// Objects off the player's path stand at y 50.
	static GameObject Make(string name, float x = 0, float y = 50, float z = 0)
	{
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}
	static T Add<T>(string name, float x = 0, float y = 50, float z = 0) where T : Component, new() => Make(name, x, y, z).AddComponent<T>();
	static AudioSource Sound(string name) => Add<AudioSource>(name);
	static Collider Part(string name) => Add<Collider>(name);
	static AudioClip Clip(string name) => new AudioClip { name = name };

	// A trigger on the player's path at x, with a sound and the script T.
	static T Trigger<T>(string name, float x) where T : Component, new()
	{
		var trigger = Add<AudioSource>(name, x, 0).gameObject;
		trigger.AddComponent<Collider>().isTrigger = true;
		return trigger.AddComponent<T>();
	}

	public static void Build()
	{
		PlayerLoop.Clear();
		player = Add<Collider>("First Person Controller", 0, 0).gameObject;
		player.tag = "Player";
		player.AddComponent<Rigidbody>();
		player.AddComponent<InsanityManager>();
		Add<GUIManager>("AdvancedPlayer");
		Add<IntroSection>("Intro");
		Add<CreditsSection>("Credits");

		// The shooting range: a wall ahead of the camera, a terrain below, a crate to the right.
		var decals = Add<DS_Decals>("Decals");
		decals.uvRectangles = new Rect[2];
		camera = Add<Camera>("Main Camera", -50, 0).gameObject;
		camera.tag = "MainCamera";
		camera.AddComponent<BulletExampleDynamicJS>().decalsPrefab = decals.gameObject;
		Add<MeshCollider>("Wall", -50, 0, 10).sharedMesh = new Mesh { name = "wall" };
		Add<Terrain>("Terrain", -50, -10).gameObject.AddComponent<TerrainCollider>();
		var crate = Add<Rigidbody>("Crate", -40, 0).gameObject;
		crate.AddComponent<Collider>();
		crate.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "crate" };
		crate.AddComponent<BulletExampleDynamicObjectJS>().decalsPrefab = decals.gameObject;
		var pickup = camera.AddComponent<CrowbarPickup>();
		pickup.crowbar = Add<Collider>("Crowbar", -55, 0).gameObject;
		pickup.crowbar.tag = "Crowbar";
		pickup.FindSomething = Part("Find something");
		var torch = Add<AudioSource>("Torch").gameObject.AddComponent<TorchController>();
		torch.torchClick = Clip("click");
		torch.flashlight = torch.gameObject.AddComponent<Light>();

		var woods = Trigger<CrowbarRemoved>("Woods trigger", 60);
		pickup.WoodRemove = woods.GetComponent<Collider>();
		woods.Woods = Make("Woods");
		woods.sound = woods.audio;
		Trigger<Damage>("Damage zone", 70);
		var cutscene = Trigger<ExplosionCutscene>("Explosion trigger", 80);
		cutscene.Player = player;
		cutscene.Explosion = Make("Explosion");
		cutscene.Camera1 = Add<Camera>("Camera1");
		cutscene.Camera2 = Add<Camera>("Camera2");
		cutscene.Monster = Make("Monster");
		cutscene.Fire1 = Make("Fire");
		cutscene.Explosion1 = Clip("explosion");
		cutscene.Fire = Sound("Fire sound");
		var jumpscare = Trigger<FirstJumpscare>("Jumpscare", 90);
		jumpscare.JumpSound = Clip("jump");
		jumpscare.Creature = Make("Creature");
		var knocking = Trigger<KnockingSound>("Knocking trigger", 100);
		knocking.knocking = Sound("Knocking");
		knocking.InteractDoor = Part("Door");
		// PickUpKey's Awake reads its triggers: wired before the key is shown.
		var key = Make("Key", 110, 0);
		key.SetActive(false);
		key.AddComponent<Collider>().isTrigger = true;
		var pickUpKey = key.AddComponent<PickUpKey>();
		pickUpKey.LockedTrigger = Part("Locked door");
		pickUpKey.UnlockedTrigger = Part("Unlocked door");
		key.SetActive(true);
		Trigger<Scare>("Scare", 120);
		Trigger<TriggerSound>("Sound trigger", 140).Sound = Sound("Whisper");
		var generator = Trigger<TurnOnGenerator>("Generator", 150);
		generator.Screaming = Sound("Screaming");
		generator.Knocking = knocking.knocking;
		generator.GeneratorSound = Sound("Generator sound");
		generator.interactDoor = knocking.InteractDoor;
		generator.LightsFactory = Make("Factory lights");
		var water = Trigger<WaterControl>("Valve trigger", 160);
		water.Valve = Add<Animation>("Valve").gameObject;
		water.Water1 = Add<Animation>("Water").gameObject;
		water.WaterFall = Make("Waterfall");
		water.Squeak = Sound("Squeak");
		water.WaterFallSound = Sound("Waterfall sound");
		water.BlockedLab = Part("Lab block");
		water.BlockedLabTrigger = Part("Lab block trigger");
		water.Creature = Make("Lab creature");
		water.Jumpscare = Part("Lab jumpscare");
	}

	// Runs the player loop for some frames of 0.1 s, then logs what the GUI shows.
	public static void Run(int frames)
	{
		for (var i = 0; i < frames; i++) PlayerLoop.Step();
		Debug.Log("GUI: " + string.Join(" | ", GUI.shown));
	}
	static void Press(string key) { Input.pressed.Add(key); Run(1); }
	static void Hold(string key) { Input.held.Add(key); Run(2); Input.held.Remove(key); }
	public static void Shoot(float pitch, float yaw) { camera.transform.rotation = Quaternion.Euler(pitch, yaw, 0); Press("Fire1"); }
	// Moves the player to x for a frame, for each x in turn.
	public static void Walk(params float[] xs)
	{
		foreach (var x in xs)
		{
			player.transform.position = new Vector3(x, 0, 0);
			Run(1);
		}
	}

	// The walk: one part a job, in order.
	public static void Play(int job)
	{
		System.Console.WriteLine("== Job " + job);
		switch (job)
		{
			case 1: Shoot(0, 0); Shoot(0, 0); Shoot(90, 0); break;
			case 2: Shoot(0, 90); break;
			case 3: Run(380); break; // the credits end on the way, job 4
			case 5: camera.transform.rotation = Quaternion.Euler(0, -90, 0); Run(1); Press("e"); break;
			case 6: Walk(60); Hold("e"); Run(30); break;
			case 7: Walk(70, 70, 70, 70, 70, 0); break;
			case 8: Walk(80); Run(120); Walk(0); player.SetActive(true); break; // back for the rest of the walk
			case 9: Walk(90, 0, 90); Run(20); break;
			case 10: Walk(100); break;
			case 11: Walk(110); Hold("e"); break;
			case 12: Walk(120); break;
			case 13: Press("f"); Press("f"); break;
			case 14: Walk(140, 0, 140); break;
			case 15: Walk(150); Hold("e"); Run(30); break;
			case 16: Walk(160); Hold("e"); Run(25); break;
		}
	}

	public static void Main()
	{
		Build();
		for (var job = 1; job <= 16; job++) Play(job);
	}
}
