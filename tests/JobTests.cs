/*
 * Replays each step of Example's walk on a new level and judges it by the log alone. Saw wants
 * each text in some line, and Count counts the matching lines. Stamps such as [4.6] pin the frame,
 * in tenths of a second, when a line was written.
 */
using System.Linq;
using Edelweiss.DecalSystem;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests of one class run one at a time, each on a new level.
public class JobTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so every test starts from Build, whose
	/// PlayerLoop.Clear empties the log and resets the frame count.
	/// </summary>
	public JobTests() => Example.Build();

	// Each text stands in a line of the log.
	static void Saw(params string[] texts) => Assert.All(texts, text => Assert.Contains(Debug.lines, line => line.Contains(text)));
	/// <summary>
	/// Counts lines, so a text that appears twice in one line counts once.
	/// </summary>
	static int Count(string text) => Debug.lines.Count(line => line.Contains(text));

	[Fact]
	public void Job1_ShotsLeaveDecalsOnTheWallAndTheTerrain()
	{
		// Pitch 90 aims straight down onto the terrain box, whose top is at y -9.5, so the third
		// projector stands at y -9.
		Example.Play(1);
		// The wall's face is at z 9.5: each projector stands 0.5 back along the shot.
		Saw("shows 1 decals, the newest at (-50, 0, 9) uv 0 on wall", "shows 2 decals, the newest at (-50, 0, 9) uv 1 on wall",
			"shows 3 decals, the newest at (-50, -9, 0) uv 0 on Terrain");
	}

	[Fact]
	public void Job2_AShotAtTheCrateGoesToItsOwnDecalsInItsOwnSpace()
	{
		Example.Play(2);
		// Hit at x -40.5, 0.5 back, seen from the crate at x -40; the shared decals show nothing.
		Assert.Equal(1, Count("shows"));
		Saw("shows 1 decals, the newest at (-1, 0, 0) uv 0 on crate");
	}

	[Fact]
	public void Job3And4_TheCreditsLoadTheMenuAndTheIntroScene1()
	{
		Example.Play(3);
		Saw("[37.0] level Menu loaded", "[38.0] level Scene1 loaded");
	}

	[Fact]
	public void Job5_PickingUpTheCrowbar()
	{
		// These two shots use frames 1 and 2, so Play(5)'s press is the fourth frame and its GUI
		// line is stamped 0.4.
		Example.Shoot(0, -90);
		Example.Shoot(0, 0);
		Assert.EndsWith("100/100", Debug.lines.Last());
		Example.Play(5);
		Saw("Press E to pick up crowbar", "Woods trigger Collider on", "Find something Collider off",
			"Crowbar destroyed", "[0.4] GUI: Insanity: 0 | Health: 100/100");
	}

	[Fact]
	public void Job6_RemovingTheWoods()
	{
		Example.Play(5);
		Example.Play(6);
		Saw("Press E to remove the woods", "Woods hidden", "Woods trigger plays", "[3.3] Woods trigger destroyed");
		Assert.Equal(1, Count("plays"));
	}

	[Fact]
	public void Job7_TheDamageZoneDrainsHealthWithinItsRange()
	{
		Example.Play(7);
		Saw("[0.5] GUI: Insanity: 0 | Health: 90/100", "[0.6] GUI: Insanity: 0 | Health: 90/100");
		Example.Walk(Enumerable.Repeat(70f, 50).ToArray());
		Saw("Health: 0/100");
		// Adding 150 to 0 health is clamped to maxHealth.
		GameObject.Find("AdvancedPlayer").GetComponent<GUIManager>().AdjustCurrentHealth(150);
		Example.Walk(0);
		Assert.EndsWith("Health: 100/100", Debug.lines.Last());
	}

	[Fact]
	public void Job8_TheExplosionCutscene()
	{
		// The cameras switch 4 s after the player is hidden, and Scene4 loads 7 s after that.
		Example.Play(8);
		Saw("Explosion shown", "Explosion trigger plays explosion", "[0.6] First Person Controller hidden", "[0.6] Camera1 Camera on",
			"[4.6] Camera1 Camera off", "[4.6] Camera2 Camera on", "[4.6] Fire sound plays", "[4.6] Fire shown", "[4.6] Monster shown", "[11.6] level Scene4 loaded");
	}

	[Fact]
	public void Job9_TheFirstJumpScare()
	{
		Example.Play(9);
		Saw("Jumpscare plays jump", "[2.0] Creature hidden");
	}

	[Fact]
	public void Job10_KnockingAtTheDoor()
	{
		Example.Play(10);
		Saw("Door Collider off", "Knocking plays");
	}

	[Fact]
	public void Job11_PickingUpTheKey()
	{
		Example.Play(11);
		Saw("Press E to pick up the key", "Locked door Collider off", "Unlocked door Collider on", "Key destroyed");
	}

	[Fact]
	public void Job12_AScareRaisesInsanity()
	{
		Example.Play(12);
		Saw("Scare destroyed", "GUI: Insanity: 20 | Health: 100/100");
	}

	[Fact]
	public void Job13_TheTorch()
	{
		// Start and the first Update both log at 0.0, because Step raises the frame count only
		// after Update; the second press logs at 0.1.
		Example.Play(13);
		Assert.Equal(1, GameObject.Find("Torch").GetComponent<Light>().intensity);
		Saw("[0.0] Torch Light off", "[0.0] Torch plays click", "[0.0] Torch Light on", "[0.1] Torch plays click", "[0.1] Torch Light off");
	}

	[Fact]
	public void Job14_AOneTimeSound()
	{
		Example.Play(14);
		Saw("Whisper plays");
	}

	[Fact]
	public void Job15_TurningOnTheGenerator()
	{
		// Job 10 starts the knocking that this job stops.
		Example.Play(10);
		Example.Play(15);
		Saw("Press E to turn on the power", "Generator sound plays", "Knocking stops", "Screaming plays",
			"Factory lights shown", "[3.2] Door Collider on", "[3.2] Generator destroyed");
		Assert.Equal(3, Count("plays"));
	}

	[Fact]
	public void Job16_DrainingTheWater()
	{
		Example.Play(16);
		Saw("Press E to rotate the valve", "Lab jumpscare Collider on", "Lab block Collider off",
			"Lab block trigger Collider off", "Lab creature shown", "Valve plays rotatevalve", "Squeak plays", "Water plays drain",
			"[2.6] Waterfall hidden", "[2.6] Waterfall sound stops", "[2.6] Valve trigger destroyed");
		Assert.Equal(3, Count("plays"));
	}

	[Fact]
	public void SharedDecalsKeepTheNewest50AndWrapTheUVIndex()
	{
		for (var i = 0; i < 51; i++) Example.Shoot(0, 0);
		// The first shot, index 0, was dropped; the 51st wrapped back to 0.
		Saw("shows 50 decals, the newest at (-50, 0, 9) uv 0 on wall");
		Assert.Equal(1, GameObject.Find("Decals(Clone)").GetComponent<DS_Decals>().projectors[0].uv1RectangleIndex);
	}

	[Fact]
	public void AMissOrAColliderWithoutAMeshPlacesNothingAndKeepsTheUVIndex()
	{
		// Pitch -90 aims up at nothing, and yaw -90 hits the crowbar, a collider with no mesh;
		// only the wall shot places a decal, and it still gets uv 0.
		Example.Shoot(-90, 0);
		Example.Shoot(0, -90);
		Example.Shoot(0, 0);
		Assert.Equal(1, Count("shows"));
		Saw("shows 1 decals, the newest at (-50, 0, 9) uv 0 on wall");
	}

	[Fact]
	public void PlayerOnlyTriggersIgnoreOtherColliders()
	{
		// The crate has a Rigidbody, so it enters each trigger in turn, yet nothing may play or be
		// destroyed.
		foreach (var x in new[] { 90, 100, 120, 140 })
		{
			GameObject.Find("Crate").transform.position = new Vector3(x, 0, 0);
			Example.Run(1);
		}
		Assert.Equal(0, Count("plays") + Count("Scare destroyed"));
	}

	[Fact]
	public void OneTimeTriggersDoNotReplayOnReentry()
	{
		// There are three plays, one per trigger, though the walk enters each trigger twice.
		Example.Walk(90, 100, 140, 0, 90, 100, 140);
		Assert.Equal(3, Count("plays"));
	}
}
