/*
 * Checks the car scripts through the example's Game by giving it command lines and reading its
 * Status text, the lines printed for sounds and animations, and the scene's objects. Console
 * output goes to a buffer from the constructor on, and Printed hands it back and empties it, so a
 * check sees only what was printed since its last call. Static flags that the Game constructor
 * leaves alone are reset here before each test.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Each test starts the example's scene anew and plays it as a player would. The scripts share
// static state, so the tests stay in this one class, which xunit runs one test at a time.
public class GameTests
{
	readonly StringWriter printed = new StringWriter();

	public GameTests()
	{
		Console.SetOut(printed);
		trailer.Race = false;
		MainMenuSceneScript.disableButtons = false;
	}

	string Printed()
	{
		var text = printed.ToString();
		printed.GetStringBuilder().Clear();
		return text;
	}

	[Fact]
	public void GasOnPhoneDrivesWhileHeld()
	{
		var game = new Game();
		// By default only the last two wheels get motor torque; with fourwheeldrive=1, at the end,
		// all four do.
		Assert.Contains("motor=0,0,39,39 brake=0,0,0,0", game.Do("press Gas 10"));
		Assert.Equal(65, GameObject.Find("Gas").transform.localRotation.eulerAngles.x);
		var held = game.car.carIdle_audio.pitch;
		Assert.True(held > 1.05f);
		Assert.Contains("motor=0,0,0,0", game.Do("release"));
		game.Do("frames 3");
		Assert.True(game.car.carIdle_audio.pitch < held);
		Assert.Contains("motor=0,0,0,0", game.Do("press Play 3"));	// no collider there
		Assert.Contains("motor=39,39,39,39", new Game("fourwheeldrive=1").Do("press Gas"));
	}

	[Fact]
	public void GasWithMouseOnDesktop()
	{
		// On an editor platform Game gives the press as the mouse button, so this checks that the
		// mouse path yields the same torque.
		var game = new Game("platform=WindowsEditor");
		Assert.Contains("motor=0,0,39,39", game.Do("press Gas 3"));
		Assert.Contains("motor=0,0,0,0", game.Do("release"));
	}

	[Fact]
	public void GearLeverTogglesReverse()
	{
		var game = new Game();
		// Drops the startup lines, such as the idle sound, so the next check sees only the lever's
		// animation.
		Printed();
		game.Do("press Gearlevel");
		Assert.Contains("gear=Reverse", game.Do("release"));
		Assert.Equal("animation: GearDownAnimation", Printed().Trim());
		Assert.Contains("motor=0,0,-39,-39", game.Do("press Gas"));
		game.Do("press Gearlevel");
		Assert.Equal("animation: GearUpAnimation", Printed().Trim());
		Assert.Contains("gear=Forward motor=0,0,39,39", game.Do("press Gas"));
	}

	[Fact]
	public void BrakeHoldsEveryWheelByTheBoat()
	{
		// selected_car is stored as a string pref and picks the brake torque on every wheel: 40,
		// 30 or 20.
		foreach (var (boat, torque) in new[] { ("boat1", 40), ("boat2", 30), ("boat3", 20) })
		{
			var game = new Game("selected_car=" + boat);
			game.Do("press Gas 3");
			Assert.Contains($"motor=0,0,0,0 brake={torque},{torque},{torque},{torque}", game.Do("press Break"));
			Assert.Equal(game.car.Center_of_Mass_Break, game.car.rigidbody.centerOfMass);
			Assert.True(trailer.Race);
		}
	}

	[Fact]
	public void SteeringByControlOrTilt()
	{
		var game = new Game();
		game.Do("tilt 0.5");
		game.Do("steer 12");
		// With default settings the steer value is used as it is and the tilt is ignored.
		Assert.Contains("steer=12,12", game.Do("frames 1"));
		Assert.Equal(12, game.car.frdisks[1].localRotation.eulerAngles.y);

		game = new Game("steering=1");
		game.Do("tilt 0.5");
		game.Do("steer 12");
		// With steering=1 the tilt wins: 0.5 gives 10 degrees and the steer value 12 is ignored.
		Assert.Contains("steer=10,10", game.Do("frames 1"));
		Assert.Equal(10, game.car.frdisks[0].localRotation.eulerAngles.y);

		for (int i = 0; i < 4; i++)
			game.car.wheels[i].GetComponent<WheelCollider>().rpm = 100 * i;
		game.Do("frames 1");
		for (int i = 0; i < 4; i++)
			Assert.Equal(100 * i * 6 * Time.deltaTime, game.car.tyre[i].localRotation.eulerAngles.x, 3);
	}

	[Fact]
	public void PedalsLaidOutForTheScreenAndIdleSoundPlays()
	{
		// Gas lands 442 pixels right of the middle on a 1024-wide screen (954 - 512) and 884 on a
		// 2048-wide one (1908 - 1024), so the offsets scale with the width.
		Assert.Contains("gas=954 break=844 gear=944", new Game().Layout());
		Assert.Contains("sound: Car Idle", Printed());
		var game = new Game("screen=2048x1536");
		Assert.Contains("gas=1908 break=1688 gear=1888", game.Layout());
		Assert.True(game.car.carIdle_audio.isPlaying);
	}

	[Fact]
	public void RockSoundsACrashButTerrainDoesNot()
	{
		var game = new Game();
		Printed();
		game.Do("hit Rock");
		Assert.Contains("sound: Crash", Printed());
		Assert.Contains("gameover=False", game.Do("hit Terrain"));
		Assert.DoesNotContain("Crash", Printed());
	}

	[Fact]
	public void RoofOnTerrainEndsTheDrive()
	{
		var game = new Game();
		// life is set first so that the check below shows the roof hit brings it to 0.
		GamePlayScript.life = 3;
		Assert.Contains("gameover=True", game.Do("hit Terrain roof"));
		Assert.Equal(0, GamePlayScript.life);
		Assert.False(game.car.carIdle_audio.isPlaying);
		Assert.Contains("motor=0,0,0,0", game.Do("press Gas"));
	}

	[Fact]
	public void PauseHoldsTheWheelsUntilResumed()
	{
		var game = new Game();
		game.Do("press Gas");
		game.car.SendMessage("Pause", true);
		Assert.Contains("motor=0,0,0,0 brake=900,900,900,900", game.Status());
		Assert.Contains("motor=0,0,0,0 brake=900,900,900,900", game.Do("press Gas"));
		game.car.SendMessage("Pause", false);
		Assert.Contains("motor=0,0,39,39 brake=0,0,0,0", game.Do("press Gas"));
	}

	[Fact]
	public void SoundCallsStopTheIdleSound()
	{
		foreach (var stop in new Action<CarController>[] { car => car.SoundStop(), car => car.stopAllSounds() })
		{
			var game = new Game();
			stop(game.car);
			Assert.False(game.car.carIdle_audio.isPlaying);
		}
	}

	[Fact]
	public void CamSwitchTapsToggleTheCameras()
	{
		var game = new Game();
		game.Do("press CamSwitch");
		// Find skips inactive objects, so null means that camera's object is off.
		Assert.NotNull(GameObject.Find("OutsideCamera"));
		Assert.Null(GameObject.Find("InsideCamera"));
		game.Do("release");
		game.Do("press CamSwitch");
		Assert.Null(GameObject.Find("OutsideCamera"));
		Assert.NotNull(GameObject.Find("InsideCamera"));
	}

	[Fact]
	public void PlayButtonClicksOnReleaseOverIt()
	{
		var game = new Game();
		var play = GameObject.Find("Play").GetComponent<Button>();
		var sprite = play.GetComponent<SpriteRenderer>();
		int clicks = 0;
		play.TouchDown_Click_Event += () => clicks++;
		game.Do("press Play");
		Assert.Same(play.texture2, sprite.sprite);
		game.Do("release");
		Assert.Equal(1, clicks);
		Assert.Same(play.texture1, sprite.sprite);

		game.Do("press Play");
		// press Gas restarts the touch over Gas, so the later release is not over Play and gives
		// no click.
		game.Do("press Gas");	// the finger slides off
		game.Do("release");
		Assert.Equal(1, clicks);

		MainMenuSceneScript.disableButtons = true;
		game.Do("press Play");
		// With buttons disabled the press does not swap the sprite and the release does not click.
		Assert.Same(play.texture1, sprite.sprite);
		game.Do("release");
		Assert.Equal(1, clicks);
	}

	/// <summary>
	/// Three frames leave the angle at -3, which relies on the stub keeping negative Euler angles
	/// as they are.
	/// </summary>
	[Fact]
	public void ShowCarTurns() => Assert.Contains("showcar=-3", new Game().Do("frames 3"));

	[Fact]
	public void CarSelectionBackgroundCoversTheScreen()
	{
		var layout = new Game("screen=1280x800").Layout();
		Assert.StartsWith("screen=1280x800 LandscapeLeft", layout);
		// bg1 is centred on the screen's middle: it starts half the width and half the height to
		// the left and below, then spans the full size.
		Assert.EndsWith("bg1=-640,-400,1280,800", layout);
	}

	[Fact]
	public void AppInstanceIsShared()
	{
		Assert.NotNull(AppInstance.sharedInstance());
		Assert.Same(AppInstance.sharedInstance(), AppInstance.sharedInstance());
	}
}
