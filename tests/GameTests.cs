/*
 * Runs the console example under xUnit. Each test resets the saved progress, the shared
 * GameManager, the time scale, the keys and the quit flag, captures standard output and starts the
 * scenes afresh. It then feeds commands through Program.Command and checks objects, saved values
 * and printed lines. Waits advance the static engine in whole frames of Program.Step, 0.02 s, so
 * timings in the asserts are counted in frames. Printed returns and clears everything written
 * since its last call, so a test calls it once to drop earlier output before checking what a
 * single action prints.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnitySampleAssets.SceneUtils;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example anew on fresh saved progress and drives it with its own commands.
public class GameTests {
	/// <summary>
	/// All tests share one temp file. The constructor points PLAYERPREFS_FILE at it and deletes it,
	/// so each test begins with no saved progress.
	/// </summary>
	static readonly string prefs = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt");
	readonly StringWriter output = new StringWriter();

	public GameTests() {
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		File.Delete(prefs);
		// Instance is static and outlives a test, so a new object drops flags such as carriermode
		// left by an earlier test.
		GameManager.Instance = new GameManager();
		// A test that ends paused or at game over leaves timeScale at 0, which would give every
		// later frame a deltaTime of 0.
		Time.timeScale = 1;
		SystemInfo.supportsImageEffects = true;
		Engine.Keys.Clear();
		Engine.Quit = false;
		// From here on, Debug.Log and Program's own lines go into output, including what the menu
		// prints on its first frame.
		Console.SetOut(output);
		Program.Start();
	}

	static void Do(params string[] commands) {
		foreach (var command in commands) Program.Command(command);
	}

	static GameObject Get(string name) => Engine.Objects.Find(o => o.name == name);
	static bool Active(string name) => Get(name).activeSelf;
	static Vector3 At(string name) => Get(name).transform.position;
	static string Timer => Get("Timer").GetComponent<tk2dTextMesh>().text;

	string Printed() {
		var printed = output.ToString();
		output.GetStringBuilder().Clear();
		return printed;
	}

	/// <summary>
	/// Saves progress, then goes from the menu to the selection to the ride. Level 1's button is
	/// loadlevel and level n's is loadlevel(n-1), so level 3 clicks loadlevel2. Each wait 0.1 is
	/// five frames, and the first of them performs the pending load.
	/// </summary>
	static void Ride(int level, int progress) {
		PlayerPrefs.SetInt("gamelevel", progress);
		Do("click Menu carriermode", "wait 0.1", "click Selection loadlevel" + (level == 1 ? "" : "" + (level - 1)), "wait 0.1");
	}

	static void FreeRide() => Do("click Menu modeselect", "click Menu freemode", "wait 0.1");

	[Fact]
	public void FirstLaunchSetsProgressToOneOnlyOnce() {
		Assert.Equal(1, PlayerPrefs.GetInt("gamelevel"));
		PlayerPrefs.SetInt("gamelevel", 5);
		// Starting again over the kept file must leave the saved 5 in place.
		Program.Start();
		Assert.Equal(5, PlayerPrefs.GetInt("gamelevel"));
	}

	[Fact]
	public void HeldEscapeOpensTheExitDialogOnceNoClosesItYesQuits() {
		Do("key Escape", "wait 0.25");
		// One linear slide from y 3 to 0 in 0.5 s is halfway; a slide started every frame would lag near 3.
		Assert.InRange(At("ExitDialog").y, 1.2f, 1.8f);
		// The slide ends 0.5 s after the key, so after 0.75 s in all the dialog sits at y 0.
		Do("wait 0.5", "release Escape");
		Assert.Equal(0, At("ExitDialog").y, 3);
		Do("click Menu nobtn", "wait 0.6");
		Assert.Equal(3, At("ExitDialog").y, 3);
		Assert.False(GameManager.Instance.ismenuclickable);
		Do("click Menu yesbtn");
		Assert.True(Engine.Quit);
		Assert.Contains("the game quits", Printed());
	}

	[Fact]
	public void MenuLinksPrintTheirAddressesUntilAPanelIsOpen() {
		// Program.Start in the constructor already ran the menu's first frame, so the
		// initialization line is already in the captured output.
		Assert.Contains("AdMob interstitial initialized", Printed());
		Do("click Menu morefun", "click Menu Rateus");
		var links = Printed();
		Assert.Contains("OpenURL: https://play.google.com/store/search?q=Renbebex", links);
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.telronex.pizzabike.simulator", links);
		Do("click Menu modeselect", "wait 0.6", "click Menu morefun", "click Menu Rateus");
		Assert.Equal(0, At("Mode").y, 3);
		Assert.DoesNotContain("OpenURL", Printed());
	}

	[Fact]
	public void CareerModeLoadsTheSelectionAndFreeModeARideWithoutTracksOrCountdown() {
		Do("click Menu carriermode", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(GameManager.Instance.carriermode);
		Do("click Selection backbtn", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		FreeRide();
		Assert.Equal(2, Application.loadedLevel);
		Assert.False(GameManager.Instance.carriermode);
		Assert.All(Enumerable.Range(1, 8), i => Assert.False(Active("Track" + i)));
		Assert.Equal(0, Get("Arrow").transform.localScale.x);
		Do("wait 3");
		Assert.Equal("0", Timer);
	}

	[Fact]
	public void SelectionShowsLocksFromSavedProgressAndLoadsOnlyUnlockedLevels() {
		PlayerPrefs.SetInt("gamelevel", 3);
		Do("click Menu carriermode", "wait 3");
		Assert.All(Enumerable.Range(1, 8), i => Assert.Equal(i > 3, Active("lock" + i)));
		Assert.False(Active("Waite"));
		Assert.Equal(0.22f, At("Track4").y, 3);
		Assert.Equal(-0.25f, At("Track8").y, 3);
		// With progress 3, loadlevel3 is level 4, which is locked, so nothing loads and Waite
		// stays hidden. loadlevel2 is level 3: Waite shows at once, and the load follows within
		// the next wait.
		Do("click Selection loadlevel3", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(Active("Waite"));
		Do("click Selection loadlevel2");
		Assert.True(Active("Waite"));
		Do("wait 0.1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(3, GameManager.Instance.gamelevel);
	}

	[Fact]
	public void SelectionAdAlternatesOnEachVisit() {
		// Single fails the test if a visit prints no ad line or more than one.
		string Visit() {
			Do("click Menu carriermode", "wait 0.1", "click Selection backbtn", "wait 0.1");
			return Printed().Split('\n').Single(l => l.Contains("would show"));
		}
		Assert.Contains("AdMob", Visit());
		Assert.Contains("Chartboost", Visit());
		Assert.Contains("AdMob", Visit());
	}

	[Fact]
	public void CareerRideShowsItsTrackAndStoryAndEndsWhenTheTimeRunsOut() {
		Ride(2, 2);
		Assert.Equal(new[] { 2 }, Enumerable.Range(1, 8).Where(i => Active("Track" + i)));
		// Only the yaw is compared: the arrow must face from its own position toward Track2.
		Assert.Equal(Quaternion.LookRotation(At("Track2") - At("Arrow")).eulerAngles.y, Get("Arrow").transform.rotation.eulerAngles.y, 3);
		Do("wait 2.5");
		Assert.Equal(0, At("Story2").x, 3);
		Assert.Equal("98", Timer);
		Do("wait 3");
		Assert.Equal(10, At("Story2").x, 3);
		Do("wait 96");
		Assert.Equal("0", Timer);
		Assert.True(Active("GameOverText") && Active("Restartbtn"));
		Assert.False(Active("Resumebtn"));
		Assert.Equal(4.55f, At("Dilogbox").x, 3);
		// Game over freezes scaled time; going back to the menu must restore timeScale to 1
		// (asserted below).
		Assert.Equal(0, Time.timeScale);
		Do("click Game gamerestart", "wait 1");
		Assert.Equal("99", Timer);
		Do("click Game Menu", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(2, true)]
	[InlineData(3, false)]
	[InlineData(4, true)]
	[InlineData(5, false)]
	[InlineData(6, true)]
	[InlineData(7, false)]
	[InlineData(8, false)]
	public void DeliveryWinsAtOnceOrAfterTheHandOver(int level, bool handOver) {
		// Progress 8 unlocks every level. A direct win raises progress only on level 8 (8 to 9)
		// and shows Nextbtn on every level but 8. A hand-over keeps the track, switches to
		// PizzaCam and plays the boy's clip instead.
		Ride(level, 8);
		// Drops the output of the ride's start, so the Chartboost check sees only what the
		// delivery prints.
		Printed();
		// The body is named Collider, the one name CollisionTrigger acts on.
		Do($"enter Track{level} Collider", "wait 0.1");
		Assert.Equal(handOver, Active("PizzaCam"));
		Assert.Equal(handOver, !Active("Main Camera"));
		Assert.Equal(handOver ? "Take 001" : null, Get("PizzaBoy").animation.clip);
		Assert.Equal(handOver || level < 8 ? 8 : 9, PlayerPrefs.GetInt("gamelevel"));
		Assert.Equal(!handOver && level < 8, Active("Nextbtn"));
		Assert.Equal(handOver, Active("Track" + level));
		Assert.Equal(!handOver, Printed().Contains("Chartboost"));
	}

	[Fact]
	public void HandOverWaitsForTheTapThenWinsAndNextLevelGoesOn() {
		Ride(1, 1);
		Do("enter Track1 Collider", "wait 5", "click Game taponpizza", "wait 0.5");
		Assert.True(Active("Pizza Box"));
		Do("wait 0.6");
		Assert.True(Active("pizzatab"));
		Do("click Game taponpizza", "wait 2.9");
		Assert.False(Active("Pizza Box") || Active("pizzatab") || Active("Main Camera"));
		Do("wait 0.2");
		Assert.True(Active("Main Camera") && Active("Nextbtn"));
		Assert.False(Active("PizzaCam") || Active("Track1"));
		Assert.Equal(2, PlayerPrefs.GetInt("gamelevel"));
		Do("click Game nextlevel", "wait 2.5");
		Assert.True(Active("Track2"));
		Assert.Equal(0, At("Story2").x, 3);
		Assert.Equal(160, Get("Game").GetComponent<MainObject>().laptime);
		var before = int.Parse(Timer);
		Do("wait 2");
		// Unpaused, the countdown loses one unit per second: 2 s of frames take 2 off.
		Assert.Equal(before - 2, int.Parse(Timer));
	}

	[Fact]
	public void LevelScriptCompletesTheLevelOnlyForTheColliderBody() {
		Ride(3, 3);
		// A body named Wheel leaves progress at 3; only ColliderBody completes the level and
		// raises it to 4.
		Do("enter Track3 Wheel", "wait 0.1");
		Assert.Equal(3, PlayerPrefs.GetInt("gamelevel"));
		Do("enter Track3 ColliderBody", "wait 0.1");
		Assert.Equal(4, PlayerPrefs.GetInt("gamelevel"));
		Assert.True(Active("Nextbtn"));
	}

	[Fact]
	public void PauseStopsTheCountdownAndResumeGoesOn() {
		Ride(3, 3);
		Do("wait 10", "click Game gamepause", "wait 1.1");
		Assert.True(Active("Pausetext") && Active("Resumebtn") && Active("Restartbtn"));
		Assert.False(Active("GUI"));
		Assert.Equal(4.55f, At("Dilogbox").x, 3);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("AdMob would show", Printed());
		var held = Timer;
		// With timeScale 0 each frame's deltaTime is 0, so Time.time and the countdown stand still
		// however many frames run.
		Do("wait 5");
		Assert.Equal(held, Timer);
		Do("click Game gamersume", "wait 2");
		Assert.Equal(int.Parse(held) - 2, int.Parse(Timer));
		Assert.Equal(15.55f, At("Dilogbox").x, 3);
	}

	[Fact]
	public void RenderDrawsThroughEachEffectWithItsShaderAndValues() {
		FreeRide();
		Printed();
		Do("render");
		var drawn = Printed();
		// The values follow the shader name in the order each effect sets them on its material.
		Assert.Contains("Graphics.Blit: shader Hidden/Grayscale Effect, _RampTex Grayscale Ramp, _RampOffset 0.1", drawn);
		Assert.Contains("Graphics.Blit: shader Hidden/Color Correction Effect, _RampTex Color Correction Ramp", drawn);
	}

	[Theory]
	[InlineData(false, true)]
	[InlineData(true, false)]
	public void AnEffectTurnsItselfOffWithoutSupport(bool device, bool shader) {
		SystemInfo.supportsImageEffects = device;
		// The wrapper builds the ride and then sets isSupported inside the scene load, which runs
		// before the same frame calls Start on the effects.
		var ride = Engine.Scenes[2];
		Engine.Scenes[2] = () => {
			ride();
			GameObject.Find("Main Camera").GetComponent<GrayscaleEffect>().shader.isSupported = shader;
			GameObject.Find("Main Camera").GetComponent<ColorCorrectionEffect>().shader.isSupported = shader;
		};
		FreeRide();
		Do("render");
		Assert.False(Get("Main Camera").GetComponent<GrayscaleEffect>().enabled);
		// No Blit line at all shows that both effects were turned off, not only the grayscale one
		// that is checked.
		Assert.DoesNotContain("Graphics.Blit", Printed());
	}

	[Fact]
	public void AnEffectMaterialIsMadeOnceDestroyedWhenOffAndMadeAgainWhenOn() {
		FreeRide();
		var effect = Get("Main Camera").GetComponent<GrayscaleEffect>();
		var field = typeof(ImageEffectBase).GetField("m_Material", BindingFlags.Instance | BindingFlags.NonPublic);
		Material Made() => (Material)field.GetValue(effect);
		Do("render");
		var first = Made();
		Do("render");
		Assert.Same(first, Made());
		effect.enabled = false;
		// The == here is the engine's operator: the destroyed material compares equal to null even
		// though the test still holds the reference, so Assert.Null would fail.
		Assert.True(first == null);
		effect.enabled = true;
		Do("render");
		Assert.True(Made() != null);
		Assert.NotSame(first, Made());
	}

	[Fact]
	public void CloudsFillTheCellsUnderTheDensityTheSameOnEveryRun() {
		FreeRide();
		var clouds = Get("Clouds");
		var particles = clouds.GetComponent<ParticleSystem>().particles;
		var area = clouds.GetComponent<BoxCollider>().bounds;
		// The box is 4000 wide at x and z, centred on 0, so area.min is (-2000, 400, -2000) and
		// the 8 by 8 cells of 500 start at -2000, -1500 and so on up to 1500.
		var cells = from i in Enumerable.Range(0, 8) from j in Enumerable.Range(0, 8)
			select (x: area.min.x + i * 500f, z: area.min.z + j * 500f);
		var dense = cells.Where(c => Mathf.PerlinNoise(c.x * 0.0003f + area.min.x, c.z * 0.0003f + area.min.z) < 0.5f).ToList();
		// Between 1 and 63 dense cells means the density of 0.5 fills some cells but not all, so
		// the count check below means something.
		Assert.InRange(dense.Count, 1, 63);
		Assert.Equal(dense.Count, particles.Count);
		Assert.All(particles.Zip(dense), p => {
			Assert.InRange(p.First.position.x, p.Second.x, p.Second.x + 500);
			Assert.InRange(p.First.position.z, p.Second.z, p.Second.z + 500);
			// Centre 600 and height 400 put every cloud between y 500 and 700.
			Assert.InRange(p.First.position.y, area.center.y - area.size.y / 4, area.center.y + area.size.y / 4);
			Assert.InRange(p.First.size, 2000, 4000);
		});
		var firstRun = particles.ToList();
		Do("click Game gamerestart", "wait 0.1");
		// Equal compares the lists item by item, so the restarted scene must emit the same
		// positions and sizes in the same order.
		Assert.Equal(firstRun, Get("Clouds").GetComponent<ParticleSystem>().particles);

		var script = Get("Clouds").GetComponent<Clouds>();
		var density = typeof(Clouds).GetField("density", BindingFlags.Instance | BindingFlags.NonPublic);
		foreach (var (value, count) in new[] { (0f, 0), (1f, 64) }) {
			density.SetValue(script, value);
			// One MoveNext runs GenerateClouds up to its first yield: density 0 gives no cells and
			// 1 gives all 64.
			script.GenerateClouds().MoveNext();
			Assert.Equal(count, Get("Clouds").GetComponent<ParticleSystem>().particles.Count);
		}
	}

	[Fact]
	public void RearCameraLooksAwayFromTheCarEachFrame() {
		FreeRide();
		Do("move Car_01 0 0 5", "wait 0.02");
		// From the car at (0, 0, 5) to the camera at (0, 1.5, -3), plus the offset (0, 0.5, 0): (0, 2, -8).
		var seen = Get("RearCamera").transform.rotation.eulerAngles;
		// The view rises by atan(2/8), about 14.04 degrees, which reads as 360 - 14.04 = 345.96 on
		// x; facing along -z gives a yaw of 180.
		Assert.Equal(360 - MathF.Atan2(2, 8) * 180 / MathF.PI, seen.x, 2);
		Assert.Equal(180, seen.y, 2);
	}

	[Fact]
	public void GizmoDrawsItsCubeScaledTwiceAtTheObject() {
		FreeRide();
		Do("render");
		// GSize 2 gives a cube of size 4 on each axis; the centre and the 45 degree yaw are the
		// Gizmo object's own position and rotation from the example scene.
		Assert.Contains("Gizmos.DrawCube: colour RGBA(0, 1, 0, 0.5), centre (5.00, 0.00, 5.00), rotation (0.00, 45.00, 0.00), size (4.00, 4.00, 4.00)", Printed());
	}
}
