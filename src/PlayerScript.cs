/*
 * Drives a two-wheeled car body with physics. Each frame it reads input flags. On each physics
 * step it detects ground contact, sets the back wheel's joint motor, angular drag and airborne
 * tilt for the chosen action, and pushes the car up after a landing. Actions are ranked stop,
 * nitro, front, back, then coasting, and they switch the resource manager's nitro burn and the
 * exhaust particles. Engine sound uses four AudioSources: 0 for one-shot accelerate and decelerate
 * clips, 1 for the gas or idle loop, 2 for the crossfade and 3 for nitro. Clips are chained on the
 * DSP clock, and carCurrentStatus keeps a transition from restarting every step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerScript : MonoBehaviour {

	/// <summary>
	/// Values are compared only for equality; the numbers carry no other meaning.
	/// </summary>
	public enum CarStatus
	{
		Idle = -2,
		Accelerate = 1,
		Decelerate = -1,
		GasLoop = 2
	}
		
	/// <summary>
	/// Static, so it is shared by all instances and outlives a scene reload until Start sets it
	/// again.
	/// </summary>
	public static CarStatus carCurrentStatus = CarStatus.Idle;

	/// <summary>
	/// x1 is only assigned in Start, so this returns the car's x displacement since the scene
	/// began.
	/// </summary>
	public float getDX ()
	{
		return dX;
	}

	private GameObject eventHandlerGameObject;
	private InputManager myInputmanager;
	private OnGameResourcesManagement onGameResourcesM;
	private Rigidbody2D body2d;
	private WheelJoint2D[] wheels;
	private WheelJoint2D backWheel;
	/// <summary>
	/// JointMotor2D is a struct: edits to this copy only take effect when it is assigned back to
	/// backWheel.motor, which every Move branch does.
	/// </summary>
	private JointMotor2D backWheelMotorTemp;
	/// <summary>
	/// Static flags that Start resets; OnTriggerEnter2D sets them so each end zone fires only once
	/// per run.
	/// </summary>
	public static bool enteredWonArea;
	public static bool enteredFallArea;

	[Header("GoFront")]
	public float goFrontMotorSpeed = -2500; //going to front
	public float goFrontMaxMotorTorque = 10;
	public float goFrontAngularDrag = 50;

	[Header("GoBack")]
	public float goBackMotorSpeed = 1500; //going back
	public float goBackMaxMotorTorque = 8;
	public float GoBackAngularDrag = 100;

	/// <summary>
	/// With goStopMotorSpeed left at 0, the motor drives the wheel toward standstill with up to
	/// this torque, so it acts as a brake.
	/// </summary>
	public float goStopMaxMotorTorque = 15;
	public float GoStopAngularDrag = 100;
	[Header("GoStop")]
	public float goStopMotorSpeed;

	[Header("GoNitro")]
	public float goNitroMotorSpeed = -3500;
	/// <summary>
	/// Forward motion uses negative motor speeds (front -2500, nitro -3500) and reverse uses
	/// positive ones (+1500); Move's jointSpeed sign checks depend on this.
	/// </summary>
	public float goNitroMaxMotorTorque = 20;
	public float GoNitroAngularDrag = 50;

	public float GoNothingAngularDragOnGround = 1;
	[Header("GoNothing")]
	public float goNothingMaxMotorTorque;
	/// <summary>
	/// Used instead of the ground drag when neither wheel probe touches ground while coasting.
	/// </summary>
	public float GoNothingAngularDragOnAir;

	private bool goFront = false;
	private bool goBack = false;
	private bool goStop = false;
	private bool goNitro = false;

	[Header("=====================================")]
	public GameObject backWheelGameObject;
	public GameObject frontWheelGameObject;
	private Vector3 backWheelPosition;
	private Vector3 frontWheelPosition;

	[Header("Collision Control")]
	public bool grounded;
	public bool backWheelGrounded;
	public bool FrontWheelGrounded;
	public LayerMask groundLayer;
	public Vector3 offsetOfBackWheelCollision;
	public Vector3 offsetOfFrontWheelCollision;
	public float WheelCollisionRadius = 0.7f;
	public float WheelDownCollisionRadius = 0.4f;
	public bool backWheelOnWood;
	public bool frontWheelOnWood;
	private Collider2D backWheelDownCollider2D;
	private Collider2D frontWheelDownCollider2D;
	public Vector3 offsetOfBackWheelDownCollider2D;
	public Vector3 offsetOfFrontWheelDownCollider2D;
	public GameObject backWheelDownGameObject;
	public GameObject frontWheelDownGameObject;

	private bool lastStateGrounded;
	/// <summary>
	/// Highest y reached during the current airborne stretch; it is measured against the landing
	/// height.
	/// </summary>
	private float maxUngroundedH;
	private float fallH;

	//Fall Bounce
	[Header("Fall Bounce")]
	public float maxFallH = 10;
	public float maxFallForce = 3000;

	private float dX; //delta value
	private float x1; //position of the last update
	private float x2; //position of the current update


	[Header("Particle System")]
	public ParticleSystem nitroParticleSystem;

	private AudioSource[] carAudioSource; 
	[Header("Car Sounds")]
	public bool hasDCrossfade;
	public AudioClip carAccelerateSFX;
	public AudioClip carDecelerateSFX;
	public AudioClip carIdleLoopSFX;
	public AudioClip carGasLoopSFX;
	public AudioClip carDCrossfadeSFX;
	private bool nitroSoundIsPlaying;
	private IEnumerator carSoundCoroutine;
	private float lastSoundTime;
	private float newSoundTime;
	/// <summary>
	/// Clip lengths in seconds, from samples / frequency as doubles for DSP scheduling; 88200
	/// samples at 44100 Hz gives 2.0.
	/// </summary>
	private double carAccelerateSFXLenght;
	private double carDecelerateSFXLenght;
	private double carDCrossfadeLenght;
	private double idleSoundStartTime;


	// Use this for initialization
	void Start () {

		eventHandlerGameObject = GameObject.Find ("Event Handler");
		myInputmanager = eventHandlerGameObject.GetComponent<InputManager> ();
		onGameResourcesM = GetComponent<OnGameResourcesManagement> ();
		backWheelPosition = backWheelGameObject.transform.position;
		frontWheelPosition = frontWheelGameObject.transform.position;
		body2d = GetComponent<Rigidbody2D>();
		body2d.velocity = new Vector2(0,0);
		wheels = GetComponents<WheelJoint2D>();
		// Component order matters: wheels[1] is treated as the back wheel and wheels[0] as the
		// front.
		backWheel = wheels[1];
		backWheelMotorTemp = backWheel.motor;
		backWheelMotorTemp.motorSpeed = 0;
		backWheelMotorTemp.maxMotorTorque = goNothingMaxMotorTorque;
		backWheel.motor = backWheelMotorTemp;
		x1 = transform.position.x;
		nitroParticleSystem.Play ();
		// Probing once here makes lastStateGrounded match reality, so the first physics step does
		// not look like a landing and trigger a bounce.
		GroundDetector ();
		lastStateGrounded = grounded;

		carAudioSource = GetComponents<AudioSource> ();
		carAudioSource[1].clip = carIdleLoopSFX;
		if (AudioManager.sfxOn) {
			carAudioSource[1].Play ();
		}
		// Set to Decelerate while the idle loop plays, so PlayDecelerateSound does nothing until
		// an acceleration has happened.
		carCurrentStatus = CarStatus.Decelerate;
		carAudioSource[1].loop = true;
		carAccelerateSFXLenght = (double)carAccelerateSFX.samples / carAccelerateSFX.frequency;
		carDecelerateSFXLenght = (double)carDecelerateSFX.samples / carDecelerateSFX.frequency;
		carDCrossfadeLenght = (double)carDCrossfadeSFX.samples / carDCrossfadeSFX.frequency;
		enteredWonArea = false;
		enteredFallArea = false;
		AudioManager.ResumeAudioSystem ();

	}
	
	// Update is called once per frame
	void Update () {
		// Input is sampled per rendered frame but consumed in FixedUpdate, which sees the most
		// recent flags.
		x2 = transform.position.x;
		dX = x2 - x1;
		CheckInputs ();
	}

	void FixedUpdate ()
	{
		// Order matters: CheckFallBounce compares the fresh grounded value with last step's, and
		// only then is the new state saved.
		GroundDetector ();
		Move ();
		CheckFallBounce ();
		lastStateGrounded = grounded;
	}

	void GroundDetector ()
	{
		// OverlapCircle returns a collider on groundLayer inside the circle, or null, so each
		// wheel counts as grounded if anything overlaps.
		backWheelGrounded = (Physics2D.OverlapCircle (backWheelGameObject.transform.position + offsetOfBackWheelCollision, WheelCollisionRadius, groundLayer) != null);
		FrontWheelGrounded = (Physics2D.OverlapCircle (frontWheelGameObject.transform.position + offsetOfFrontWheelCollision, WheelCollisionRadius, groundLayer) != null);
		if (backWheelGrounded || FrontWheelGrounded) {
			grounded = true;
		} else {
			grounded = false;
		}

		backWheelDownCollider2D = Physics2D.OverlapCircle (backWheelDownGameObject.transform.position + offsetOfBackWheelDownCollider2D, WheelDownCollisionRadius, groundLayer);
		frontWheelDownCollider2D = Physics2D.OverlapCircle (frontWheelDownGameObject.transform.position + offsetOfFrontWheelDownCollider2D, WheelDownCollisionRadius, groundLayer);
		// The wood flags are updated only when the down probe hits something; if it finds nothing,
		// the previous value is kept.
		if (backWheelDownCollider2D != null) {
			if (backWheelGrounded && backWheelDownCollider2D.gameObject.tag == "Wood") {
				backWheelOnWood = true;
			} else {
				backWheelOnWood = false;
			}
		}
		if (frontWheelDownCollider2D != null) {
			if (FrontWheelGrounded && frontWheelDownCollider2D.gameObject.tag == "Wood") {
				frontWheelOnWood = true;
			} else {
				frontWheelOnWood = false;
			}
		}
	}

	void CheckFallBounce ()
	{
		// Takeoff sets the peak to the current y, each airborne step raises it, and landing turns
		// it into a drop. Taking off at 2, peaking at 8 and landing at 1 gives fallH 7.
		if (!grounded && lastStateGrounded) {
			maxUngroundedH = transform.position.y;
		}
		if(!grounded && !lastStateGrounded){
			if (transform.position.y > maxUngroundedH) {
				maxUngroundedH = transform.position.y;
			}
		}
		if (grounded && !lastStateGrounded) {
			fallH = maxUngroundedH - transform.position.y;
			StartCoroutine(FallForceBounce(0.08f));
		}
	}

	/// <summary>
	/// Only one branch runs per step, in priority order. Nitro needs a charge, so with none left a
	/// held nitro input falls through to goFront, or to a lower branch if front is not held. Each
	/// branch sets motor speed and torque, drag and particles, and picks a sound.
	/// </summary>
	void Move ()
	{
		if (goStop) {
			onGameResourcesM.StopNitroUsage ();
			backWheelMotorTemp.motorSpeed = goStopMotorSpeed;
			backWheelMotorTemp.maxMotorTorque = goStopMaxMotorTorque;
			backWheel.motor = backWheelMotorTemp;
			body2d.angularDrag = GoStopAngularDrag;
			TurnOffNitro ();
			PlayDecelerateSound ();
		} else if (goNitro && onGameResourcesM.GetNitroNumber () > 0) {
			onGameResourcesM.UseNitro ();
			backWheelMotorTemp.motorSpeed = goNitroMotorSpeed;
			backWheelMotorTemp.maxMotorTorque = goNitroMaxMotorTorque;
			backWheel.motor = backWheelMotorTemp;
			body2d.angularDrag = GoNitroAngularDrag;
			TurnOnNitro ();
			if (nitroSoundIsPlaying == false &&  AudioManager.sfxOn) {
				carAudioSource [3].Play ();
				nitroSoundIsPlaying = true;
			}

			if (grounded == false) {
				// In the air, nitro tilts the car 50 degrees per second around z; front input uses
				// 100 and back input uses -100.
				transform.Rotate (new Vector3 (0, 0, 50 * Time.fixedDeltaTime));
			}
			
			// A negative joint speed means the wheel already turns in the forward drive direction,
			// so the accelerate sound plays; otherwise the decelerate sound plays.
			if (backWheel.jointSpeed < 0) {
				PlayAccelerateSound ();
			} else if (backWheel.jointSpeed >= 0) {
				PlayDecelerateSound ();
			} 
		} else if (goFront) {
			onGameResourcesM.StopNitroUsage ();
			backWheelMotorTemp.motorSpeed = goFrontMotorSpeed;
			backWheelMotorTemp.maxMotorTorque = goFrontMaxMotorTorque;
			backWheel.motor = backWheelMotorTemp;
			body2d.angularDrag = goFrontAngularDrag;
			TurnOffNitro ();
			// Front drive silences the nitro sound itself because PlayAccelerateSound never
			// touches source 3.
			carAudioSource [3].Stop ();
			nitroSoundIsPlaying = false;

			if (grounded == false) {
				transform.Rotate (new Vector3 (0, 0, 100 * Time.fixedDeltaTime));
			}
			if (backWheel.jointSpeed < 0f) {
				PlayAccelerateSound ();
			} else if (backWheel.jointSpeed >= 0f) {
				PlayDecelerateSound ();
			}


		} else if (goBack) {
			onGameResourcesM.StopNitroUsage ();
			backWheelMotorTemp.motorSpeed = goBackMotorSpeed;
			backWheelMotorTemp.maxMotorTorque = goBackMaxMotorTorque;
			backWheel.motor = backWheelMotorTemp;
			body2d.angularDrag = GoBackAngularDrag;
			TurnOffNitro ();

			if (grounded == false) {
				transform.Rotate (new Vector3 (0, 0, -100 * Time.fixedDeltaTime));
			}
			// Reverse mirrors the sign test: a positive joint speed means the wheel already spins
			// backwards.
			if (backWheel.jointSpeed > 0f) {
				PlayAccelerateSound ();
			} else if (backWheel.jointSpeed <= 0f) {
				PlayDecelerateSound ();
			}

		} else {
			onGameResourcesM.StopNitroUsage ();
			// Motor speed keeps its last value. With goNothingMaxMotorTorque at its default of 0,
			// the motor exerts no force and the wheel rolls freely.
			backWheelMotorTemp.maxMotorTorque = goNothingMaxMotorTorque;
			backWheel.motor = backWheelMotorTemp;
			body2d.angularDrag = GoNothingAngularDragOnGround;
			TurnOffNitro ();

			if (backWheelGrounded == false && FrontWheelGrounded == false) {
				body2d.angularDrag = GoNothingAngularDragOnAir;
			}


			PlayDecelerateSound ();
		}
	}

	IEnumerator PlayGasLoopSound ()
	{
		yield return new WaitForSecondsRealtime (carAccelerateSFX.length);
		if (carCurrentStatus == CarStatus.Accelerate) {
			carAudioSource[0].Stop ();
			carAudioSource[1].clip = carGasLoopSFX;
			carAudioSource[1].Play ();
			carCurrentStatus = CarStatus.GasLoop;
			carAudioSource[1].loop = true;
		}
	}

	IEnumerator PlayIdleLoopSound ()
	{
		yield return new WaitForSecondsRealtime (carDecelerateSFX.length);
		if (hasDCrossfade) {
			if (carCurrentStatus == CarStatus.Decelerate) {
				carAudioSource [0].Stop ();
				carAudioSource [0].clip = carDCrossfadeSFX;
				carAudioSource [0].Play ();
				carCurrentStatus = CarStatus.Decelerate;
				carAudioSource [0].loop = false;
			}
			yield return new WaitForSecondsRealtime (carDCrossfadeSFX.length);
			if (carCurrentStatus == CarStatus.Decelerate) {
				carAudioSource [0].Stop ();
				carAudioSource [1].clip = carIdleLoopSFX;
				carAudioSource [1].Play ();
				carCurrentStatus = CarStatus.Idle;
				carAudioSource [1].loop = true;
			}
		} else {
			if (carCurrentStatus == CarStatus.Decelerate) {
				carAudioSource[0].Stop ();
				carAudioSource[1].clip = carIdleLoopSFX;
				carAudioSource[1].Play ();
				carCurrentStatus = CarStatus.Idle;
				carAudioSource[1].loop = true;
			}
		}
	}

	/// <summary>
	/// Always cuts the nitro sound. On entering Decelerate, it starts the decelerate clip now and
	/// schedules the rest on the DSP clock so there is no gap. With the crossfade, a 1.5 s
	/// decelerate and a 0.5 s crossfade start the idle loop 2.0 s after dspTime. Without it, idle
	/// follows the decelerate clip directly.
	/// </summary>
	void PlayDecelerateSound ()
	{
		carAudioSource [3].Stop ();
		nitroSoundIsPlaying = false;

		if (!hasDCrossfade && AudioManager.sfxOn) {
			if (carCurrentStatus != CarStatus.Decelerate) {
				carAudioSource [0].loop = false;
				carAudioSource [1].loop = true;
			
				carAudioSource [0].clip = carDecelerateSFX;
				carAudioSource [1].Stop ();
				carAudioSource [1].clip = carIdleLoopSFX;
				double dspTime = AudioSettings.dspTime;
				carAudioSource [0].PlayScheduled (dspTime);
				carCurrentStatus = CarStatus.Decelerate;
				carAudioSource [1].PlayScheduled (dspTime + carDecelerateSFXLenght);
			}
		} else if (hasDCrossfade && AudioManager.sfxOn) {
			if (carCurrentStatus != CarStatus.Decelerate) {
				carAudioSource [0].loop = false;
				carAudioSource [1].loop = true;
				carAudioSource [2].loop = false;

				carAudioSource [0].clip = carDecelerateSFX;
				carAudioSource [1].Stop ();
				carAudioSource [1].clip = carIdleLoopSFX;
				carAudioSource [2].clip = carDCrossfadeSFX;
				double dspTime = AudioSettings.dspTime;
				carAudioSource [0].PlayScheduled (dspTime);
				carCurrentStatus = CarStatus.Decelerate;
				carAudioSource [2].PlayScheduled (dspTime + carDecelerateSFXLenght);
				idleSoundStartTime = dspTime + carDecelerateSFXLenght + carDCrossfadeLenght;
				carAudioSource [1].PlayScheduled (idleSoundStartTime);

			}

		}
	}

	/// <summary>
	/// Same scheduling pattern for acceleration. It stops source 2 as well, so a crossfade still
	/// pending from an earlier deceleration does not play over the gas loop.
	/// </summary>
	void PlayAccelerateSound ()
	{
		
		if (carCurrentStatus != CarStatus.Accelerate && AudioManager.sfxOn) {
			carAudioSource[0].loop = false;
			carAudioSource[1].loop = true;
			carAudioSource[0].clip = carAccelerateSFX;
			carAudioSource[1].Stop ();
			carAudioSource[2].Stop ();
			carAudioSource[1].clip = carGasLoopSFX;
			double dspTime = AudioSettings.dspTime;
			carAudioSource[0].PlayScheduled (dspTime);
			carCurrentStatus = CarStatus.Accelerate;
			carAudioSource[1].PlayScheduled (dspTime + carAccelerateSFXLenght);

		}
	}


	IEnumerator rotatePlayerUp ()
	{
		transform.Rotate (new Vector3 (0f, 0f, 0.5f));
		yield return new WaitForSeconds (0.01f);
	}

	IEnumerator rotatePlayerDown ()
	{
		transform.Rotate (new Vector3 (0f, 0f, -0.5f));
		yield return new WaitForSeconds (0.01f);
	}

	public Vector2 getVelocity(){
		return body2d.velocity;
	}
	public float getFrontWheelJointSpeed(){
		return wheels[0].jointSpeed;
	}
	public float getBackWheelJointSpeed(){
		return wheels[1].jointSpeed;
	}

	void CheckInputs(){
		// While paused, all flags are cleared, so Move falls into the coasting branch.
		if (!eventHandlerGameObject.GetComponent<GameMenuScript> ().GetGameIsPaused()) {
			goFront = myInputmanager.goFront;		
			goBack = myInputmanager.goBack;
			goStop = myInputmanager.goStop;
			goNitro = myInputmanager.goNitro;
		} else {
			goFront = false;		
			goBack = false;
			goStop = false;
			goNitro = false;
		}
	}

	/// <summary>
	/// Reached both from an empty fuel tank and from the fall trigger.
	/// </summary>
	public void OnGameOver(){
		eventHandlerGameObject.GetComponent<GameMenuScript> ().StartGameOverPanel ();
	}

	public void OnStageEnd(){
		MusicPlayerScript.StopMusic ();
		MusicPlayerScript.SetLoopState (false);
		MusicPlayerScript.ChangePitch (1f);
		// Switches the music to the win track, non-looping at normal pitch, before the win panel
		// opens.
		MusicPlayerScript.SetMusicVolume (MusicPlayerScript.instance.volumeOfWinMusic);
		MusicPlayerScript.PlayThisMusicClipSound(MusicPlayerScript.instance.winMusic);
		eventHandlerGameObject.GetComponent<GameMenuScript> ().StartWinPanel ();
	}

	public void TurnOnNitro ()
	{
		// EmissionModule is a struct, but its setters write through to the particle system, so no
		// reassignment is needed.
		ParticleSystem.EmissionModule emissionModule = nitroParticleSystem.emission;
		emissionModule.enabled = true;
	}

	public void TurnOffNitro ()
	{
		ParticleSystem.EmissionModule emissionModule = nitroParticleSystem.emission;
		emissionModule.enabled = false;
	}

	void OnTriggerEnter2D(Collider2D otherCollider){
		
		if (otherCollider.tag == "Stage End" && !enteredWonArea) {
			enteredWonArea = true;
			OnStageEnd ();
		} else if (otherCollider.tag == "Fall Trigger" && !enteredFallArea) {
			enteredFallArea = true;
			OnGameOver ();
		}
	}

	//Gizmos
	void OnDrawGizmos(){
		// Draws the probes in the editor: red for the wheel ground circles, magenta for the down
		// probes.
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere (
			backWheelGameObject.transform.position + offsetOfBackWheelCollision, 
			WheelCollisionRadius * transform.lossyScale.x);
		Gizmos.DrawWireSphere (
			frontWheelGameObject.transform.position + offsetOfFrontWheelCollision, 
			WheelCollisionRadius * transform.lossyScale.x);
		Gizmos.color = Color.magenta;
		Gizmos.DrawWireSphere (
			backWheelDownGameObject.transform.position + offsetOfBackWheelDownCollider2D, 
			WheelDownCollisionRadius * transform.lossyScale.x);
		Gizmos.DrawWireSphere (
			frontWheelDownGameObject.transform.position + offsetOfFrontWheelDownCollider2D, 
			WheelDownCollisionRadius * transform.lossyScale.x);

	}

	IEnumerator FallForceBounce(float waitTime){
		yield return new WaitForSecondsRealtime (waitTime);
		// The force grows linearly with drop height and is capped. With maxFallH 10 and
		// maxFallForce 3000, a 7-unit drop gives 2100, while a 15-unit drop would give 4500 and is
		// capped at 3000.
		float fallForce = (fallH / maxFallH) * maxFallForce;
		if (fallForce > maxFallForce) {
			fallForce = maxFallForce;
		}
		body2d.AddForce (new Vector2 (0,fallForce));
	}
	void OnGUI(){
		GUI.contentColor = Color.white;
	}
}
