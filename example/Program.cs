// The start: does Unity's part for the scripts. It builds the garage and race scenes in code,
// sets what the inspector would set, and calls the scripts' methods frame by frame.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	static GameObject Part(string name) { GameObject part = new GameObject(name); part.AddComponent<Renderer>(); return part; }
	static Texture Tex(string name) { return new Texture { name = name }; }

	// The garage at 800x480: the engine makes it before the screen has its size, then starts it.
	// The ad object is enabled and started.
	public static Gardge_GUI Garage()
	{
		Gardge_GUI garage = new GameObject("Garage").AddComponent<Gardge_GUI>();
		Screen.width = 800;
		Screen.height = 480;
		// Both ad components share one object, so each SendMessage below reaches both of them, and
		// all of it happens before the garage starts.
		GameObject ads = new GameObject("Ads");
		ads.AddComponent<AdMobPlugin>();
		ads.AddComponent<AdManager>();
		// OnEnable goes before Start, the order Unity uses, and SendMessage here also finds
		// private methods, so the scripts' handlers need not be public.
		ads.SendMessage("OnEnable");
		ads.SendMessage("Start");

		garage.body = new[] { Part("Body"), Part("Doors") };
		garage.wheel = new[] { Part("WheelFL"), Part("WheelFR"), Part("WheelRL"), Part("WheelRR") };
		// Saved choices index this order: the tests expect selectedBody 2 to mean Yellow and
		// selectedWheel 7 to mean BlackWheel, so reordering the names changes what saved prefs
		// mean.
		garage.colors = new[] { "Red", "Blue", "Yellow", "White", "RedWheel", "BlueWheel", "YellowWheel", "BlackWheel" }
			.Select(n => new Material { name = n }).ToArray();
		garage.redStyle = Tex("red"); garage.blueStyle = Tex("blue"); garage.yellowStyle = Tex("yellow"); garage.whiteStyle = Tex("white");
		garage.redWheel = Tex("redWheel"); garage.blueWheel = Tex("blueWheel"); garage.yellowWheel = Tex("yellowWheel"); garage.blackWheel = Tex("blackWheel");
		garage.selectTexture = Tex("select"); garage.selectWheelTexture = Tex("selectWheel");
		garage.leftStyle = new GUIStyle(); garage.rigthStyle = new GUIStyle(); garage.race = new GUIStyle();
		garage.back = new GUIStyle(); garage.emptyStyle = new GUIStyle();
		// Start comes last, once every field above is set; the tests expect it to paint body and
		// wheels from saved prefs, red by default.
		garage.Start();
		return garage;
	}

	/// <summary>
	/// Only the four signal textures are set and no Start is called; Main drives each pass by
	/// setting Time.timeSinceLevelLoad before OnGUI.
	/// </summary>
	public static CountDown_GUI Countdown()
	{
		CountDown_GUI countdown = new GameObject("Countdown").AddComponent<CountDown_GUI>();
		countdown.signalTexture1 = Tex("3"); countdown.signalTexture2 = Tex("2");
		countdown.signalTexture3 = Tex("1"); countdown.signalTexture4 = Tex("GO");
		return countdown;
	}

	// A path group at the origin with three waypoints, and the car 30 m behind it.
	public static AICarScript AICar()
	{
		Transform path = new GameObject("Path").transform;
		// Waypoints are parented in this order, so a depth-first child search lists the group's
		// own transform first, then WP1, WP2 and WP3, which the tests expect as the car's path.
		foreach ((string name, float x, float z) in new[] { ("WP1", 20f, 40f), ("WP2", 0f, 80f), ("WP3", -20f, 40f) })
			new GameObject(name) { transform = { position = new Vector3(x, 0, z) } }.transform.SetParent(path);

		GameObject car = new GameObject("AICar") { tag = "AI" };
		car.transform.position = new Vector3(0, 0, -30);
		car.AddComponent<AudioSource>();
		car.AddComponent<Rigidbody>();
		car.AddComponent<Collider>();
		AICarScript ai = car.AddComponent<AICarScript>();
		ai.pathGroup = path;
		ai.wheelFL = new GameObject("FL").AddComponent<WheelCollider>();
		ai.wheelFR = new GameObject("FR").AddComponent<WheelCollider>();
		ai.wheelRL = new GameObject("RL").AddComponent<WheelCollider>();
		ai.wheelRR = new GameObject("RR").AddComponent<WheelCollider>();
		ai.wheelRL.radius = 0.5f;
		ai.breakingMesh = Part("BrakeLight").GetComponent<Renderer>();
		ai.idleBreakLight = new Material { name = "BrakeLightIdle" };
		ai.activeBreakLight = new Material { name = "BrakeLightActive" };
		ai.gearRatio = new[] { 40, 80, 120, 150 };
		ai.isControll = true;
		PlayerPrefs.SetString("SoundOn", "True");
		ai.Start();
		return ai;
	}

	/// <summary>
	/// One OnGUI pass with one pending click: the first button whose rect holds the point takes the
	/// click, so later buttons in the same pass see none.
	/// </summary>
	static void Frame(Gardge_GUI garage, float x, float y)
	{
		GUI.click = new Vector2(x, y);
		garage.OnGUI();
		Console.WriteLine("  body: " + string.Join(", ", garage.body.Select(b => b.GetComponent<Renderer>().material.name))
			+ "; wheels: " + string.Join(", ", garage.wheel.Select(w => w.GetComponent<Renderer>().material.name)));
	}

	static void Main()
	{
		Console.WriteLine("== Garage");
		Gardge_GUI garage = Garage();
		Console.WriteLine("Unity Ads initialized with " + UnityEngine.Advertisements.Advertisement.gameId);
		Console.WriteLine("click the blue paint swatch");
		Frame(garage, 136, 78);
		Console.WriteLine("click the yellow wheel swatch");
		Frame(garage, 552, 30);
		Console.WriteLine("click Race");
		Frame(garage, 650, 360);
		Console.WriteLine("level: " + Application.loadedLevelName);

		Console.WriteLine("== Countdown");
		CountDown_GUI countdown = Countdown();
		foreach (float t in new[] { 1.5f, 2.5f, 3.5f, 4.5f, 5.5f })
		{
			Time.timeSinceLevelLoad = t;
			GUI.drawn.Clear();
			countdown.OnGUI();
			Console.WriteLine("  t=" + t + ": " + (GUI.drawn.Count == 0 ? "nothing" : GUI.drawn[0].texture.name + " at " + GUI.drawn[0].rect));
		}

		Console.WriteLine("== AI car");
		AICarScript ai = AICar();
		Time.deltaTime = 0.1f;
		for (int frame = 0; frame < 12; frame++)
		{
			// The brake is held only on the last of the twelve frames, so its effect on torque and
			// the brake light shows once, at the end.
			ai.isBreaking = frame == 11;
			ai.Update();
			AudioSource audio = ai.GetComponent<AudioSource>();
			Console.WriteLine("  target " + ((Transform)ai.path[ai.currentPathObj]).gameObject.name + ", steer " + ai.wheelFL.steerAngle.ToString("0.0")
				+ ", speed " + ai.currentSpeed + " km/h, motor " + ai.wheelRL.motorTorque + ", brake " + ai.wheelRL.brakeTorque
				+ ", pitch " + audio.pitch.ToString("0.00") + ", brake light " + ai.breakingMesh.material.name);
			// Physics' part: the wheels speed up under torque and slow under the brake; the car moves 10 m toward its target.
			ai.wheelRL.rpm += 2 * (ai.wheelRL.motorTorque - ai.wheelRL.brakeTorque);
			Vector3 to = ((Transform)ai.path[ai.currentPathObj]).position, at = ai.transform.position;
			Vector3 toward = new Vector3(to.x - at.x, 0, to.z - at.z);
			// Scaling by 10 over the distance gives a 10 m step: from (0,0,-30) toward WP1 at
			// (20,0,40) the offset (20,0,70) is about 72.8 long, so the step is about
			// (2.75,0,9.62).
			Vector3 step = toward * (10 / toward.magnitude);
			ai.transform.position = new Vector3(at.x + step.x, 0, at.z + step.z);
		}

		Console.WriteLine("== Finish line");
		Finish_Script finish = new GameObject("Finish").AddComponent<Finish_Script>();
		GameObject player = new GameObject("Player") { tag = "Player" };
		// The player arrives first and the AI car second; the tests expect one win line and one
		// lose line, and nothing for an untagged collider.
		finish.OnTriggerEnter(player.AddComponent<Collider>());
		finish.OnTriggerEnter(ai.GetComponent<Collider>());
	}
}
