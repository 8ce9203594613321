// The host's part, which Unity plays on the phone: builds the scene in code, starts the scripts,
// then runs frames, feeding them the finger (or the mouse on a desktop), the tilt and the physics' collisions.
using System;
using System.Linq;
using UnityEngine;

public class Game
{
	public CarController car;
	/// <summary>
	/// The roof's collider sits on its own object tagged Collider2, apart from the car body, and is
	/// the car's part in the contact that 'hit … roof' sends.
	/// </summary>
	Collider roof;
	Camera inside;
	Transform showCar;
	Vector2 finger;
	TouchPhase? phase;	// the finger's, null while it is up

	/// <summary>
	/// Resets the static state the stubs and host hold (scene list, prefs, time, tilt, orientation,
	/// platform, screen size) so each Game starts alike. It then applies NAME=VALUE arguments
	/// before any script starts: platform and screen are handled apart, a whole number goes to
	/// PlayerPrefs as an int and anything else as a string. So "fourwheeldrive=1" stores the int 1
	/// and "selected_car=boat2" the string.
	/// </summary>
	public Game(params string[] args)
	{
		GameObject.all.Clear();
		PlayerPrefs.DeleteAll();
		Time.timeSinceLevelLoad = 0;
		Input.acceleration = new Vector3();
		Screen.orientation = ScreenOrientation.Portrait;
		Application.platform = RuntimePlatform.IPhonePlayer;
		Screen.width = 1024;
		Screen.height = 768;
		foreach (var pair in args.Select(arg => arg.Split('=', 2)))
		{
			if (pair[0] == "platform")
				Application.platform = Enum.Parse<RuntimePlatform>(pair[1]);
			else if (pair[0] == "screen")
			{
				var size = pair[1].Split('x');
				Screen.width = int.Parse(size[0]);
				Screen.height = int.Parse(size[1]);
			}
			else if (int.TryParse(pair[1], out var number))
				PlayerPrefs.SetInt(pair[0], number);
			else
				PlayerPrefs.SetString(pair[0], pair[1]);
		}

		var body = Make("Car");
		body.AddComponent<Collider>();
		body.AddComponent<Rigidbody>().mass = 1000;
		car = body.AddComponent<CarController>();
		car.Center_of_Mass_Break = new Vector3(0, 0, 1);
		car.crashsound = new AudioClip { name = "Crash" };
		car.wheels = Enumerable.Range(0, 4).Select(i => Make("Wheel" + i, typeof(WheelCollider)).transform).ToArray();
		car.tyre = Enumerable.Range(0, 4).Select(i => Make("Tyre" + i).transform).ToArray();
		car.frdisks = new[] { Make("Disk0").transform, Make("Disk1").transform };
		roof = Make("Roof", typeof(Collider), "Collider2").GetComponent<Collider>();

		// The main camera at the origin maps world (x, y) to screen (x + width/2, y + height/2),
		// so Gas at y -300 lands at screen y 84 on a 768-high screen; scripts may move these in
		// Start.
		Make("Gas", typeof(Collider), y: -300);
		Make("Break", typeof(Collider), y: -300);
		Make("gear", y: -200);
		Make("Gearlevel", typeof(Collider), x: 400, y: -200).AddComponent<Animation>();
		Make("Gear_Base", y: -200);

		Make("Main Camera", typeof(Camera), "MainCamera");
		var hcamera = Make("hcamera", typeof(Camera)).GetComponent<Camera>();
		inside = Make("InsideCamera", typeof(Camera)).GetComponent<Camera>();
		var outside = Make("OutsideCamera", typeof(Camera)).GetComponent<Camera>();
		outside.gameObject.SetActive(false);
		var cameraSwitch = Make("CamSwitch", typeof(Collider), x: 400, y: 300).AddComponent<CameraSwitch>();
		cameraSwitch.camSwitch = cameraSwitch.gameObject;
		cameraSwitch.insidecamera = inside;
		cameraSwitch.outsidecamera = outside;
		cameraSwitch.hcamera = hcamera;

		Make("GamePlay", typeof(GamePlayScript), "GamePlay").GetComponent<GamePlayScript>().car = car;
		Make("Terrain", typeof(Collider), "Terrain");
		Make("Rock", typeof(Collider), "Collider");

		var play = Make("Play", typeof(SpriteRenderer), x: -400, y: 300).AddComponent<Button>();
		play.texture1 = new Sprite { name = "Play", rect = new Rect(0, 0, 100, 50) };
		play.texture2 = new Sprite { name = "Play pressed", rect = new Rect(0, 0, 100, 50) };
		play.GetComponent<SpriteRenderer>().sprite = play.texture1;
		play.TouchDown_Click_Event += () => Console.WriteLine("Play clicked");

		Make("bg1", typeof(GUITexture), "bg1").AddComponent<CarSelectionSceneMultiresolution>();
		showCar = Make("ShowCar", typeof(CarRotationScript)).transform;

		// Start reaches every object once, after the whole scene exists so scripts can find one
		// another; the list is copied because a Start that makes an object would change it during
		// the loop.
		foreach (var o in GameObject.all.ToList())
			o.SendMessage("Start");
	}

	static GameObject Make(string name, Type component = null, string tag = "Untagged", float x = 0, float y = 0)
	{
		var o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(x, y, 0);
		if (component != null)
			o.AddComponent(component);
		return o;
	}

	float ScreenX(string name) => Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position).x;

	/// <summary>
	/// Read after the constructor, when the scripts' Start has moved the pedals and set the
	/// orientation: Gas, made at x 0, reports 954 rather than 512 on the default 1024-wide screen.
	/// </summary>
	public string Layout()
	{
		var inset = GameObject.Find("bg1").guiTexture.pixelInset;
		return $"screen={Screen.width}x{Screen.height} {Screen.orientation} gas={ScreenX("Gas")} break={ScreenX("Break")} gear={ScreenX("gear")} bg1={inset.x},{inset.y},{inset.width},{inset.height}";
	}

	// one line of input: runs its frames and answers with the status after them
	public string Do(string line)
	{
		// Pads with two empty words so word[1] and word[2] exist even for a bare 'release'; a
		// missing count then falls back to 1.
		var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Concat(new[] { "", "" }).ToArray();
		var target = GameObject.Find(word[1]);
		switch (word[0])
		{
			// Puts the finger down anew at the target's screen point with phase Began, even if it
			// was already down, and holds it for the given count of frames; from the second frame
			// on the phase is Stationary.
			case "press" when target != null:
				var point = Camera.main.WorldToScreenPoint(target.transform.position);
				finger = new Vector2(point.x, point.y);
				phase = TouchPhase.Began;
				Frames(int.TryParse(word[2], out var count) ? count : 1);
				break;
			// Two frames: the first delivers Ended, after which the finger is up, and the second
			// runs with no touch at all.
			case "release" when phase != null:
				phase = TouchPhase.Ended;
				Frames(2);
				break;
			case "tilt" when float.TryParse(word[1], out var x):
				Input.acceleration = new Vector3(x, 0, 0);
				break;
			case "steer" when float.TryParse(word[1], out var degrees):
				car.steer = degrees;
				break;
			// The car gets the contact as both Enter and Stay, its body or, with 'roof' as third
			// word, its roof against the target's collider, then one frame runs.
			case "hit" when target?.GetComponent<Collider>() != null:
				var other = target.GetComponent<Collider>();
				var part = word[2] == "roof" ? roof : car.GetComponent<Collider>();
				var collision = new Collision { collider = other, contacts = new[] { new ContactPoint { thisCollider = part, otherCollider = other } } };
				car.SendMessage("OnCollisionEnter", collision);
				car.SendMessage("OnCollisionStay", collision);
				Frames(1);
				break;
			case "frames" when int.TryParse(word[1], out var frames):
				Frames(frames);
				break;
			default:
				return "not understood: " + line;
		}
		return Status();
	}

	/// <summary>
	/// Each frame sets the input, sends Update to the active objects, advances the time by
	/// deltaTime and moves the phase on: Began or Stationary to Stationary, Ended to up.
	/// </summary>
	void Frames(int count)
	{
		var mouse = Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor;
		for (int i = 0; i < count; i++)
		{
			Input.touches = phase == null || mouse ? new Touch[0] : new[] { new Touch { position = finger, phase = phase.Value } };
			Input.mouse = finger;
			Input.mouseButton = mouse ? phase : null;
			// The active objects are listed before the loop, so one deactivated by an earlier
			// Update in this frame still gets its Update.
			foreach (var o in GameObject.all.Where(o => o.activeSelf).ToList())
				o.SendMessage("Update");
			Time.timeSinceLevelLoad += Time.deltaTime;
			if (phase != null)
				phase = phase == TouchPhase.Ended ? null : TouchPhase.Stationary;
		}
	}

	/// <summary>
	/// Motor and brake list all four wheels, steer only the first two; values print with at most
	/// two decimals, so 39.0 reads 39.
	/// </summary>
	public string Status()
	{
		var wheels = car.wheels.Select(w => w.GetComponent<WheelCollider>()).ToArray();
		string Join(Func<WheelCollider, float> value, int count = 4) => string.Join(",", wheels.Take(count).Select(w => value(w).ToString("0.##")));
		return $"gear={(car.isForwardGear ? "Forward" : "Reverse")} motor={Join(w => w.motorTorque)} brake={Join(w => w.brakeTorque)} steer={Join(w => w.steerAngle, 2)}"
			+ $" pitch={car.carIdle_audio.pitch:0.##} camera={(inside.gameObject.activeSelf ? "inside" : "outside")} race={trailer.Race} gameover={GamePlayScript.isGameOver} showcar={showCar.localRotation.eulerAngles.y}";
	}
}
