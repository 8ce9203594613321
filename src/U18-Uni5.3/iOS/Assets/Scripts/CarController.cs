/*
 * Drives a four-wheel vehicle from on-screen gas, brake and gear controls, which it hits with
 * raycasts from the hcamera view. It reads the mouse in the Windows and macOS editors and touches
 * on other platforms. Start places the controls near the right screen edge, reads tuning from
 * PlayerPrefs and starts a looping idle sound. Update then turns pedal and gear state into motor
 * torque, brake torque and steering on the WheelColliders, and spins the visible tyres. Collisions
 * with tagged parts play a crash sound, and a tagged part touching terrain ends the game through
 * GamePlayScript.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{
	
	// WHEELS
	
	//front wheels
	public Transform[] frontwheels;
	
	//rear wheels
	public Transform[] rearwheels;
	
	//wheels
	public Transform[] wheels;
	
	//transform of front wheels disks
	public Transform[] frdisks;
	
	public Transform[] tyre;
	
	//wheels disks of cars
	public Transform[] handle;
	
	//car gameobject
	GameObject car;
	
	//center of mass
	public Vector3 Center_of_Mass;
	
	//car breaking point
	public Vector3 Center_of_Mass_Break;
	
	//engine power
	public float power;
	//break power
	public float brake;
	//steering
	public float steer;
	
	public float enginePower = 30f;
	public float maxSteer = 30f;
	
	public float divider = 30f;
	
	/// <summary>
	/// Sets the sign of drive torque: true gives +0.6 and false gives -0.6 before scaling by
	/// enginePower; each tap on the gear lever flips it.
	/// </summary>
	public bool isForwardGear;
	
	private string gearstring = "Forward";
	int keypressed;
	
	
	// control handers
	
	public GameObject gas;
	public GameObject breakpad;
	public GameObject gear;
	public GameObject gear_base;
	private Camera hcamera ;
	bool front;
	bool back;
	bool apply_gas;
	bool apply_brakes;
	bool isPaused;
	bool animat;
	CarController carscript;
	Vector3 v3StartRot;
	Vector2 v2Axis;
	float fStartAngle;
	bool flag = false;
	Vector2 lastMousePosition;
	public float totalRotation;
	bool reachedMaxRotation;
	bool isMouseUp;
	/// <summary>
	/// Gates the crash sound in OnCollisionEnter; Update sets it back to true once more than 0.5 s
	/// of level time has passed since timeToCollide.
	/// </summary>
	private bool isCollisionEnable = true;
	RuntimePlatform platform;
	RaycastHit hitt;
	public int i = 0;
	RaycastHit hit, hit2;
	Ray ray;
	private bool isGameOver;
	WheelHit whit;
	
	public bool isFourWheelDrive;
	public bool isGameStart;
	
	public AudioClip sound_carIdle, crashsound;
	
	public AudioSource carIdle_audio;
	
	/// <summary>
	/// Level time of Start, or of the last collision that did not take the crash-sound path.
	/// </summary>
	private float timeToCollide;
	private bool EngineStart = true;
	public bool soundPlay = true;
	
	public bool soundStopFlag = true;
	
	private Texture2D handleTexture;
	
	public Sprite OnButton;
    public Sprite OffButton;
	
	public Camera InsideCamera;
	RaycastHit hitinside;
	public GameObject startButton;
	private bool StartTheCar;
	public AudioClip Carignition;
	
	public GameObject StartTheCarText;
	
	public GameObject hornButton;
	public AudioClip hornSound;
	/// <summary>
	/// Per-boat brake factor: brake torque is rigidbody.mass times this, so a mass of 1000 with
	/// boat1's 0.04 gives 40.
	/// </summary>
	public float Brake;
	/// <summary>
	/// True in a frame when gas is held; it drives the idle sound's pitch ramp.
	/// </summary>
	bool touchDown;
	private string previousCollider = string.Empty;
	
	void Start()
	{
		// Only these three selected_car values set Brake; any other value keeps whatever Brake
		// already holds.
		if(PlayerPrefs.GetString("selected_car")=="boat1") 
		{
			Brake = 0.04f;
		}
		if(PlayerPrefs.GetString("selected_car")=="boat2") 
		{
			Brake = 0.03f;
		}
		if(PlayerPrefs.GetString("selected_car")=="boat3") 
		{
			Brake = 0.02f;
		}
					
		timeToCollide = Time.timeSinceLevelLoad;
		isCollisionEnable = true;
		//setting center of mass
		rigidbody.centerOfMass = Center_of_Mass;
		//by default fwd gear is on
		isForwardGear = true;
		apply_gas = false;
		apply_brakes = false;
		
		platform = Application.platform;
		carscript = (CarController)transform.GetComponent("CarController");
		flag = false;
		
		gas = GameObject.Find("Gas");
		breakpad = GameObject.Find("Break");
		gear = GameObject.Find("Gearlevel");
		gear_base = GameObject.Find("Gear_Base");
		
		
		breakpad.transform.localScale = new Vector3(7.5f,7.5f,7f); 
		gas.transform.localScale = new Vector3(4f,4f,4f);
		
		// Each control is moved by converting its world position to screen space, replacing only x
		// with an offset from the right edge, and converting back; the screen z is kept, so the
		// control stays at the same depth from the main camera.
		Vector3 screenPosition = Camera.main.WorldToScreenPoint(gas.transform.position);
		
		screenPosition.x = Screen.width - Utils.getX(70);

		Vector3 worldPosition = Camera.main.ScreenToWorldPoint(screenPosition);
		gas.transform.position = worldPosition;
		
		screenPosition = Camera.main.WorldToScreenPoint(breakpad.transform.position);
		screenPosition.x = Screen.width - Utils.getX(180);  
		
		worldPosition = Camera.main.ScreenToWorldPoint(screenPosition);
		breakpad.transform.position = worldPosition; 
		
		GameObject gearObject = GameObject.Find("gear");
		screenPosition = Camera.main.WorldToScreenPoint(gearObject.transform.position);
		screenPosition.x = Screen.width - Utils.getX(80);
		worldPosition = Camera.main.ScreenToWorldPoint(screenPosition);  
		gearObject.transform.position = worldPosition;
		
		
		
		// A camera named hcamera must exist, because Update casts every control ray through it.
		for (int i = 0; i < Camera.allCameras.Length; i++) 
		{
			if (Camera.allCameras[i].name == "hcamera")
				hcamera = Camera.allCameras[i];
		}
		
		
		// With the default steer of 15, divider becomes 270 / 15 = 18.
		divider = 270f / PlayerPrefs.GetInt("steer", 15);
		enginePower = PlayerPrefs.GetInt("engine", 65);
		isFourWheelDrive = PlayerPrefs.GetInt("fourwheeldrive")==1;
		
		sound_carIdle = (AudioClip)Resources.Load("Sounds/Car Idle", typeof(AudioClip));
		
		handleTexture = (Texture2D)Resources.Load("handle", typeof(Texture2D));
		// The idle loop starts after 2 s; Update raises and lowers its pitch as gas is pressed and
		// released.
		carIdle_audio = transform.gameObject.AddComponent<AudioSource>();
		carIdle_audio.clip = sound_carIdle;
		carIdle_audio.playOnAwake = false;
		carIdle_audio.rolloffMode=AudioRolloffMode.Linear;
		carIdle_audio.volume = 0.6f;
		carIdle_audio.loop = true;
		carIdle_audio.PlayDelayed(2f);
	}
	
	/// <summary>
	/// SoundPlayOneTime and SoundStop set soundPlay and soundStopFlag to opposite states; only
	/// SoundStop also halts the idle loop.
	/// </summary>
	public void SoundPlayOneTime()   
	{
		soundPlay = false;
		soundStopFlag = true;
	}
	
	public void SoundStop() 
	{
		carIdle_audio.Stop();
		soundStopFlag = false;
		soundPlay = true;
	}
	public void isGameStarted(bool started)
	{
		isGameStart = started;
	}
	
	void Update ()
	{
		
				
		// Nothing below runs until isGameStarted(true) is called, and pause or game over stops it
		// again; the wheel torques keep their last values meanwhile.
		if (!isPaused && !isGameOver && isGameStart)
		{
			ray = hcamera.ScreenPointToRay(Input.mousePosition);
			
			if(Input.touchCount > 0) {
				ray = hcamera.ScreenPointToRay(Input.GetTouch(0).position);
			}
		
			// The normal centre of mass is restored each frame because the brake branch swaps in
			// Center_of_Mass_Break.
			rigidbody.centerOfMass = Center_of_Mass; 
			
			// Both pedals return to their rest pose of 90 degrees on x each frame; the gas or
			// brake branch below tilts the active one to 65 degrees.
			gas.transform.localRotation = Quaternion.Euler(90, 180, 0);
			breakpad.transform.localRotation = Quaternion.Euler(90, 180, 0);
			
			// power and brake are rebuilt from scratch every frame, while apply_gas and
			// apply_brakes persist across frames as held pedal state.
			power = 0;
			brake = 0;
			
			
			//MOBILE PLATFORM
			
			int i = 0;
			int touchCount = Input.touchCount;
			
			// On Android and iPhone, a frame with no touches releases both pedals, whatever was
			// held before.
			if(touchCount == 0) {
				
				if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
				{
					power=0;
					brake=0;
					apply_brakes=false;
					apply_gas=false;
				}
				
			}
			touchDown = false;
			
			//PC platform
			if(platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor)
			{
				// The mouse stands in for a single touch here: gas counts only while the button is
				// held over it, whereas brake and gear react only on the press frame.
				ray = hcamera.ScreenPointToRay (	Input.mousePosition);
				if( Physics.Raycast(ray, out hit))
				{
					if(Input.GetMouseButton(0))
					{
						if(hit.collider.gameObject == hornButton && !EngineStart)
						{
							audio.PlayOneShot(hornSound);
						}
						if(hit.collider.gameObject.name == "Gas")
						{
							//to move down
							apply_gas=true;
							apply_brakes=false;
							touchDown = true;
							
						}
					}
					
					
					if (Input.GetMouseButtonDown(0)) 
					{
						        
						if(hit.collider.gameObject.name == "Break")
						{
							apply_brakes=true;
							apply_gas=false;
						}
						
						if(hit.collider.gameObject.name == "Gearlevel")
						{
							// The animation is chosen from the current gear before isForwardGear
							// flips, so it shows the change being made.
							if(isForwardGear==true) {
								
								hit.collider.gameObject.animation.Play("GearDownAnimation");
								//fwd to reverse
							}
							else {
								//reverse to fwd
								hit.collider.gameObject.animation.Play("GearUpAnimation");
							}
							isForwardGear=!isForwardGear;
							
						}
					}
					// Releasing over either pedal clears both pedals; releasing anywhere else
					// leaves them set.
					if(Input.GetMouseButtonUp(0))
					{
						
						if(Physics.Raycast(ray, out hit))
						{
							if(hit.collider.gameObject.name == "Gas" || hit.collider.gameObject.name=="Break")
							{
								power=0;
								brake=0;
								apply_brakes=false;
								apply_gas=false;
							}
						}
					}
				}
				// Pitch climbs by 0.01 per frame while gas is held until it passes 1.4, so it tops
				// out near 1.41. Once gas is released it falls by 0.02 per frame while above 1.0.
				if(touchDown)
				{
					if(carIdle_audio.pitch <= 1.4f)
					{
						carIdle_audio.pitch += 0.01f;
					}
				}
				else if(!touchDown)
				{
					if(carIdle_audio.pitch > 1.0f)
					{
						carIdle_audio.pitch -= 0.02f;
					}else if(carIdle_audio.pitch < 0.0f)
					{
						carIdle_audio.pitch = 0.0f;	
					}
				}
			}
			
			//Mobile platform
			else
			{
				// First pass: each touch is handled by its phase. A Began touch presses whatever
				// it hits, and an Ended touch over either pedal releases both pedals.
				for (; i < touchCount; i++)
				{
					if(isGameOver)break;
					Touch touch = Input.GetTouch(i);
					ray = hcamera.ScreenPointToRay (touch.position);
					
					if( Physics.Raycast(ray, out hit))
					{
						if(touch.phase==TouchPhase.Began)
						{
							if(hit.collider.gameObject == hornButton && StartTheCar)
							{
								audio.PlayOneShot(hornSound);
							}
							
							if(hit.collider.gameObject.name == "Gas")
							{
								apply_gas = true;
								apply_brakes = false;
								touchDown = true;
								
							}	
							if(hit.collider.gameObject.name == "Break")
							{
								apply_brakes = true;
								apply_gas = false;
							}
							
							if(hit.collider.gameObject.name == "Gearlevel")
							{
								if(isForwardGear==true)
								{
									hit.collider.gameObject.animation.Play("GearDownAnimation");
								}
								else 
								{
									hit.collider.gameObject.animation.Play("GearUpAnimation");
								}
								isForwardGear = !isForwardGear;
							}	
						}
							
						if(touch.phase == TouchPhase.Ended)
						{
							if(hit.collider.gameObject.name == "Gas" || hit.collider.gameObject.name=="Break")
							{
								power=0;
								brake=0;
								apply_brakes = false;
								apply_gas = false;
								trailer.Race = false;
							}
							
						}		
						
						
					}
				}//End for loop
				 
		
					
				
				
				// Second pass re-derives touchDown from whether any current touch, in any phase,
				// is over Gas; this keeps gas held after its Began frame.
				touchDown = false;
				for (i=0; i < touchCount ; i++)
				{
					if(isGameOver)break;
					Touch touch = Input.GetTouch(i);
					ray = hcamera.ScreenPointToRay (touch.position);
					if( Physics.Raycast(ray, out hit))
					{
						if(hit.collider.gameObject.name == "Gas"){
							touchDown = true;break;
						}	
					}
				}
					
				// Only while the idle sound is playing: holding gas raises pitch by 0.01 and
				// reasserts gas until pitch passes 1.4. Letting go lowers pitch by 0.02 and
				// releases gas while pitch is at least 1.0.
				if(carIdle_audio.isPlaying && touchDown){
					if(carIdle_audio.pitch <= 1.4f)
					{
						carIdle_audio.pitch += 0.01f;
						apply_gas = true;
						apply_brakes = false;
					}
				}
				else if(carIdle_audio.isPlaying && !touchDown)
				{
					if(carIdle_audio.pitch >= 1.0f){
						carIdle_audio.pitch -= 0.02f;
						power=0;
						brake=0;
						apply_gas = false;
					}
				}
			}
			// Gas outranks brake: with gas on, power is 0.6 forward or -0.6 in reverse. Brake
			// applies only when gas is off, and it also moves the centre of mass.
			if(apply_gas){  
				gas.transform.localRotation = Quaternion.Euler(65, 180, 0);
				trailer.Race = false;
				if(isForwardGear){
					power=0.6f;}
				else {
					power= -0.6f;
				}
			}
			else if (apply_brakes ){
				
				trailer.Race = true;
				breakpad.transform.localRotation = Quaternion.Euler(65, 180, 0);
				
				rigidbody.centerOfMass = Center_of_Mass_Break;
				brake = rigidbody.mass * Brake;
			}
			
			// With the default enginePower of 65, gas gives 0.6 × 65 = 39 motor torque, or -39 in
			// reverse.
			power = power * enginePower;
			
			// A steering setting of 0 uses the steer field; any other value steers by device tilt,
			// so an acceleration.x of 0.5 gives 10 degrees on both front wheels.
			if(PlayerPrefs.GetInt("steering")==0)
			{
				GetCollider(0).steerAngle = steer;
				GetCollider(1).steerAngle = steer;
			}
			else{
				GetCollider(0).steerAngle = Input.acceleration.x * 20;
				GetCollider(1).steerAngle = Input.acceleration.x * 20;
			}
			
			// Colliders 0 and 1 are the steered front wheels and 2 and 3 the driven rear ones.
			// While braking, all four wheels brake and the rear motors are cut, so brake and drive
			// never combine. If Brake is zero, brake stays zero and the drive branch runs.
			if(brake>0f)
			{
				GetCollider(0).brakeTorque = brake;
				GetCollider(1).brakeTorque = brake;
				GetCollider(2).brakeTorque = brake;
				GetCollider(3).brakeTorque = brake;
				
				GetCollider(2).motorTorque = 0f;
				GetCollider(3).motorTorque = 0f;
				
			}
			else
			{
				GetCollider(0).brakeTorque = 0f;
				GetCollider(1).brakeTorque = 0f;
				GetCollider(2).brakeTorque = 0f;
				GetCollider(3).brakeTorque = 0f;

				GetCollider(2).motorTorque = power;
				GetCollider(3).motorTorque = power;
				
				// Four-wheel drive sends the same torque to the front pair as well.
				if(isFourWheelDrive)
				{
					GetCollider(0).motorTorque = power;
					GetCollider(1).motorTorque = power;
				}
				
			}
			
			//updating the steering wheel
			if(PlayerPrefs.GetInt("steering")==0)
			{
				// The front disks follow the same steering source as the colliders, so the visible
				// wheels match the physics angle.
				frdisks[0].localRotation = Quaternion.Euler(0,GetCollider(0).steerAngle,0);
				frdisks[1].localRotation = Quaternion.Euler(0,GetCollider(1).steerAngle,0);
			}
			else{
				frdisks[0].localRotation = Quaternion.Euler(0,Input.acceleration.x * 20,0);
				frdisks[1].localRotation = Quaternion.Euler(0,Input.acceleration.x * 20,0);
			}
			// Updating Tyres
			tyre[0].Rotate(GetCollider(0).rpm *6*Time.deltaTime,0,0);
			// rpm × 6 converts revolutions per minute into degrees per second (360 / 60), so at
			// 100 rpm and a 0.02 s frame each tyre turns 12 degrees.
			tyre[1].Rotate(GetCollider(1).rpm *6*Time.deltaTime,0,0);
			tyre[2].Rotate(GetCollider(2).rpm *6*Time.deltaTime,0,0);
			tyre[3].Rotate(GetCollider(3).rpm *6*Time.deltaTime,0,0);
			
			//cross verifying collision time variables
			if(Time.timeSinceLevelLoad-timeToCollide>0.5f && !isCollisionEnable )
			{
				// Re-enables the crash sound once more than 0.5 s of level time has passed since
				// timeToCollide.
				isCollisionEnable = true;
			}
			
		}
		
		
	}
	
	public void stopAllSounds() 
	{
		carIdle_audio.Stop();
	}
	
	/// <summary>
	/// Looks up the WheelCollider afresh on every call. wheels needs at least four entries, each
	/// carrying a WheelCollider, ordered front pair then rear pair.
	/// </summary>
	private WheelCollider GetCollider(int n)
	{
		return wheels[n].gameObject.GetComponent<WheelCollider>();
	}
	
	/// <summary>
	/// Clears pedal state and clamps every wheel with a brake torque of mass × 0.9, e.g. 900 for a
	/// mass of 1000, so the vehicle is held while Update is skipped.
	/// </summary>
	void Pause(bool val){
		isPaused = val;
		power=0;
		brake=0;
		apply_brakes=false;
		apply_gas=false;
		
		GetCollider(0).brakeTorque = rigidbody.mass * 0.9f;
		GetCollider(1).brakeTorque = rigidbody.mass * 0.9f;
		GetCollider(2).brakeTorque = rigidbody.mass * 0.9f;
		GetCollider(3).brakeTorque = rigidbody.mass * 0.9f;
		GetCollider(2).motorTorque = 0f;
		GetCollider(3).motorTorque = 0f;
	}
	
	/// <summary>
	/// Once set to true, Update stops reading input and no longer changes torques.
	/// </summary>
	void SetGameOverWithCrash(bool val){
		isGameOver = val;
	}	
	
	
	/// <summary>
	/// The crash sound plays at most once per collision, and only for non-terrain hits with a
	/// contact on a part tagged Collider. Terrain hits, and any hit while the sound is gated off,
	/// just record the time in timeToCollide.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		if (isCollisionEnable && collision.collider.tag!="Terrain")
		{
			for(int i = 0; i < collision.contacts.Length; i++)
			{
				ContactPoint contact = collision.contacts[i];
				if( contact.thisCollider.tag=="Collider" || contact.otherCollider.tag=="Collider" )
				{
					audio.PlayOneShot (crashsound);
					break;
				}
			}
		}else{
			timeToCollide = Time.timeSinceLevelLoad;
		}
		
	}
	
	/// <summary>
	/// Ends the game when a part tagged Collider2 stays in contact with terrain. It sets life to 0,
	/// and the static GamePlayScript.isGameOver flag checked here stops it from firing again.
	/// </summary>
	void OnCollisionStay(Collision collision)
	{
		if (collision.collider.tag=="Terrain" && !GamePlayScript.isGameOver)
		{
			for(int i = 0; i < collision.contacts.Length; i++)
			{
				ContactPoint contact = collision.contacts[i];
				if( contact.thisCollider.tag=="Collider2" || contact.otherCollider.tag=="Collider2" )
				{
					// Needs an object tagged GamePlay that carries a GamePlayScript.
					GameObject objGame   = GameObject.FindGameObjectWithTag("GamePlay");
					GamePlayScript gamePlayScript = objGame.GetComponent<GamePlayScript>();
					GamePlayScript.life = 0;
					GamePlayScript.isGameOver = true;
					gamePlayScript.SetGameOverWithCrash(0);
					
					break;
				}
			}
		}
		
	}
	
	/// <summary>
	/// These helpers look only at the first touch's phase and return false when nothing touches the
	/// screen.
	/// </summary>
	bool isTouchDown(){
		if(Input.touchCount>0 && Input.GetTouch(0).phase == TouchPhase.Began)
			return true;
		return false;
	}
	
	bool isTouchMoved(){
		if(Input.touchCount>0 && Input.GetTouch(0).phase == TouchPhase.Moved)
			return true;
		return false;
	}
	
	bool isTouchEnded(){
		if(Input.touchCount>0 && Input.GetTouch(0).phase == TouchPhase.Ended)
			return true;
		return false;
	}
	
	
}
