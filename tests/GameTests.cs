// One test a job, through the scenes that the example builds. The stand-ins hold static state,
// so the tests run one at a time and each starts from empty prefs, no click and no video.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so once the constructor points the console here,
	/// this log holds only the current test's output, Debug.Log lines included.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		GUI.click = null;
		Advertisement.videoReady = false;
		Console.SetOut(log);
	}

	/// <summary>
	/// Counts lines that start with the prefix, so an id logged after the colon still counts.
	/// </summary>
	int Logged(string prefix) { return log.ToString().Split('\n').Count(l => l.StartsWith(prefix)); }
	/// <summary>
	/// Distinct makes a one-element result mean that every part shares that material.
	/// </summary>
	static string[] Materials(GameObject[] parts) { return parts.Select(p => p.GetComponent<Renderer>().material.name).Distinct().ToArray(); }

	static void Click(Gardge_GUI garage, float x, float y)
	{
		GUI.drawn.Clear();
		GUI.click = new Vector2(x, y);
		garage.OnGUI();
	}

	/// <summary>
	/// Last picks the latest draw of that texture in the pass; a texture that was not drawn throws.
	/// </summary>
	static Rect DrawnAt(Texture texture) { return GUI.drawn.Last(d => d.texture == texture).rect; }

	[Fact]
	public void GarageOpensWithSavedPaintAndWheel()
	{
		Gardge_GUI fresh = Program.Garage();
		Assert.Equal(new[] { "Red" }, Materials(fresh.body));
		Assert.Equal(new[] { "RedWheel" }, Materials(fresh.wheel));

		// Saved indices point into the colors array: 2 is Yellow and 7 is BlackWheel.
		PlayerPrefs.SetInt("selectedBody", 2);
		PlayerPrefs.SetInt("selectedWheel", 7);
		Gardge_GUI saved = Program.Garage();
		Assert.Equal(new[] { "Yellow" }, Materials(saved.body));
		Assert.Equal(new[] { "BlackWheel" }, Materials(saved.wheel));
	}

	[Fact]
	public void PaintSwatchPaintsBodySavesAndIsHighlighted()
	{
		Gardge_GUI garage = Program.Garage();
		Click(garage, 136, 78);
		Assert.Equal(new[] { "Blue" }, Materials(garage.body));
		Assert.Equal(1, PlayerPrefs.GetInt("selectedBody", 0));
		Assert.Equal(DrawnAt(garage.blueStyle), DrawnAt(garage.selectTexture));
	}

	[Fact]
	public void WheelSwatchesColourWheelsAndSave()
	{
		Gardge_GUI garage = Program.Garage();
		Click(garage, 648, 78);
		Assert.Equal(new[] { "BlueWheel" }, Materials(garage.wheel));
		// The default 4 differs from the expected 5, so a missing save cannot pass; the later
		// check passes 0 for the same reason.
		Assert.Equal(5, PlayerPrefs.GetInt("selectedWheel", 4));
		Assert.Equal(DrawnAt(garage.blueWheel), DrawnAt(garage.selectWheelTexture));

		Click(garage, 744, 116);
		Assert.Equal(new[] { "RedWheel" }, Materials(garage.wheel));
		Assert.Equal(4, PlayerPrefs.GetInt("selectedWheel", 0));
	}

	[Fact]
	public void RaceLoadsTheGameWithOneInterstitialAndBackLoadsTheMenu()
	{
		Screen.width = Screen.height = 0;
		Gardge_GUI garage = Program.Garage();
		Click(garage, 650, 360);
		Assert.Equal("PlayGame", Application.loadedLevelName);
		Assert.Equal(1, Logged("Interstitial shown"));

		Click(garage, 150, 360);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(1, Logged("Interstitial shown"));
	}

	[Fact]
	public void AdManagerShowsTheBannerOnceLoadedAndStartsUnityAds()
	{
		Program.Garage();
		string text = log.ToString();
		// Creation must be logged before showing; a missing shown line gives IndexOf -1 and fails
		// the check.
		Assert.True(text.IndexOf("Banner created: ca-app-pub-0000000000000000/0000000000") < text.IndexOf("Banner shown: ca-app-pub-0000000000000000/0000000000"));
		Assert.Equal("UNITY_ADS_GAME_ID", Advertisement.gameId);
	}

	[Fact]
	public void UnityAdFallsBackToAnInterstitial()
	{
		Program.Garage();
		// The video is made ready only after start-up, and Show in the stub uses it up, so the
		// second call finds none and is expected to fall back to an interstitial.
		Advertisement.videoReady = true;
		AdManager.showUnityAd();
		Assert.Equal(1, Logged("Unity Ads video shown"));
		Assert.Equal(0, Logged("Interstitial shown"));

		AdManager.showUnityAd();
		Assert.Equal(1, Logged("Unity Ads video shown"));
		Assert.Equal(1, Logged("Interstitial shown"));
	}

	[Fact]
	public void CountdownDrawsEachSignalOnlyInItsShiftedWindow()
	{
		CountDown_GUI countdown = Program.Countdown();
		// With a replay offset of 3 the signals are expected between about 4 and 8 s, one texture
		// a second, and nothing at 1.5 s.
		countdown.animationInReplay = 3;
		// SingleOrDefault fails if a pass draws two textures, and gives a null texture if it draws
		// none.
		Func<float, (Texture texture, Rect rect)> draw = t =>
		{
			Time.timeSinceLevelLoad = t;
			GUI.drawn.Clear();
			countdown.OnGUI();
			return GUI.drawn.SingleOrDefault();
		};

		Assert.Null(draw(1.5f).texture);
		// Within the first signal's second the image is expected to grow, from 4.2 s to 4.7 s.
		float firstWidth = draw(4.2f).rect.width;
		Assert.True(draw(4.7f).rect.width > firstWidth);
		Assert.Same(countdown.signalTexture1, draw(4.5f).texture);
		Assert.Same(countdown.signalTexture2, draw(5.5f).texture);
		Assert.Same(countdown.signalTexture3, draw(6.5f).texture);
		Assert.Same(countdown.signalTexture4, draw(7.5f).texture);
		Assert.Null(draw(6f).texture);
		Assert.Null(draw(8.5f).texture);
	}

	[Fact]
	public void AICarFollowsItsPathAndSteersTowardTheWaypoint()
	{
		AICarScript ai = Program.AICar();
		// The group's own transform comes first, so the waypoint indices run from 1 to 3.
		Assert.Equal(new[] { "Path", "WP1", "WP2", "WP3" }, ai.path.Select(t => ((Transform)t).gameObject.name));

		ai.currentPathObj = 1;
		ai.GetSteer();
		// WP1 at (20,40) lies ahead and to the right of the car at (0,-30), so the steer angle is
		// positive.
		Assert.True(ai.wheelFL.steerAngle > 0);
		Assert.Equal(ai.wheelFL.steerAngle, ai.wheelFR.steerAngle);
		Assert.Equal(1, ai.currentPathObj);

		// At (20,0,30) the car is 10 m from WP1, and the target moves on to WP2.
		ai.transform.position = new Vector3(20, 0, 30);
		ai.GetSteer();
		Assert.Equal(2, ai.currentPathObj);

		ai.currentPathObj = 3;
		ai.transform.position = new Vector3(-20, 0, 35);
		ai.GetSteer();
		// Past WP3 the index wraps to 1, skipping the group's own transform at 0.
		Assert.Equal(1, ai.currentPathObj);
	}

	[Fact]
	public void AICarThrottlesAndBrakes()
	{
		AICarScript ai = Program.AICar();
		ai.Move();
		// From rest the rear wheels get 50 of motor torque; at 1000 rpm the motor drops to 0 and a
		// brake of 10 applies.
		Assert.Equal((50f, 0f), (ai.wheelRR.motorTorque, ai.wheelRR.brakeTorque));

		ai.wheelRL.rpm = 1000;
		ai.Move();
		Assert.Equal((0f, 10f), (ai.wheelRR.motorTorque, ai.wheelRR.brakeTorque));

		ai.inSector = true;
		ai.wheelRL.rpm = 0;
		ai.Move();
		Assert.Equal((0f, 10f), (ai.wheelRR.motorTorque, ai.wheelRR.brakeTorque));

		ai.inSector = false;
		ai.isBreaking = true;
		// Holding the brake through Update zeroes the motor and switches to the active brake-light
		// material.
		ai.Update();
		Assert.Equal((0f, 10f), (ai.wheelRL.motorTorque, ai.wheelRL.brakeTorque));
		Assert.Same(ai.activeBreakLight, ai.breakingMesh.material);

		ai.isBreaking = false;
		ai.Update();
		Assert.Equal(50f, ai.wheelRL.motorTorque);
		Assert.Same(ai.idleBreakLight, ai.breakingMesh.material);
	}

	[Fact]
	public void EnginePitchFollowsTheGearBandUnlessSoundIsOff()
	{
		AICarScript ai = Program.AICar();
		AudioSource audio = ai.GetComponent<AudioSource>();
		ai.gearRatio = new[] { 40, 80 };
		ai.currentSpeed = 60;
		ai.EngineSound();
		Assert.Equal(1.5f, audio.pitch);
		Assert.True(audio.isPlaying);
		ai.currentSpeed = 80;
		ai.EngineSound();
		Assert.Equal(2f, audio.pitch);

		PlayerPrefs.SetString("SoundOn", "False");
		ai.EngineSound();
		Assert.False(audio.isPlaying);
	}

	[Fact]
	public void FinishLineDecidesWinOrLose()
	{
		Finish_Script finish = new GameObject("Finish").AddComponent<Finish_Script>();
		finish.OnTriggerEnter(new GameObject("Player") { tag = "Player" }.AddComponent<Collider>());
		Assert.Equal(1, Logged("You Win the Game"));
		finish.OnTriggerEnter(Program.AICar().GetComponent<Collider>());
		Assert.Equal(1, Logged("You Lose the Game"));
		finish.OnTriggerEnter(new GameObject("Tree").AddComponent<Collider>());
		// Two lines in all: the untagged tree and the AI car's set-up log nothing.
		Assert.Equal(2, log.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
	}
}
