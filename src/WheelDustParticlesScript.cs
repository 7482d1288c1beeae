/*
 * Emits dust or dirt from one wheel while that wheel is grounded off wood and spinning fast,
 * scaling particle speed and lifetime with wheel joint speed. Start enables the effect only when
 * the scene settings turn on its kind. Initialization then records the offset from the wheel and
 * finds the PlayerScript through the "Player" tag. Each frame the emitter follows the wheel, reads
 * its joint speed and grounding from PlayerScript, and sets emission and particle parameters.
 */
using UnityEngine;

public class WheelDustParticlesScript : MonoBehaviour {
	private GameObject eventHandlerGameObject;
	private GameSceneManagement gameSceneManagement;
	private ParticleSystem myParticleSystem;
	private GameObject playerGameObject;
	private PlayerScript playerScr;
	public bool isFrontWheel;
	public bool isBackWheel = true;
	public bool isDirt;
	public bool isDust;
	private bool paticleEnabled;
	public float minSpeed;
	public float maxSpeed;
	private float newSpeed;
	public float minLifeTime;
	public float maxLifeTime;
	private float newLifeTime;

	public GameObject wheel;
	public GameObject downPointOfWheel;
	private Vector2 wheeltoParticleDelta;
	private float wheelJointSpeed;

	// Use this for initialization
	void Start () {
		eventHandlerGameObject = GameObject.Find ("Event Handler");
		gameSceneManagement = eventHandlerGameObject.GetComponent<GameSceneManagement> ();
		// If neither matching kind is enabled, the flag stays false and Update does nothing.
		if (isDust && gameSceneManagement.particleDustEnabled) {
			paticleEnabled = true;
		} else if (isDirt && gameSceneManagement.particleDirtEnabled) {
			paticleEnabled = true;
		}
		if (paticleEnabled) {
			InitializeThisParticleSystem ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (paticleEnabled) {
			// Snaps to the wheel, then subtracts the offset measured at start so the emitter keeps
			// its original placement relative to the wheel.
			transform.position = wheel.transform.position;
			transform.localPosition = new Vector3 (transform.localPosition.x - wheeltoParticleDelta.x,
				transform.localPosition.y - wheeltoParticleDelta.y, transform.position.z);
			// isBackWheel defaults to true and is tested first, so it wins if both flags are set.
			if (isBackWheel) {
				wheelJointSpeed = playerScr.getBackWheelJointSpeed ();
			} else if (isFrontWheel) {
				wheelJointSpeed = playerScr.getFrontWheelJointSpeed ();
			}
			//if the wheel is not on air
			if ((isBackWheel && playerScr.backWheelGrounded && !playerScr.backWheelOnWood) || (isFrontWheel && playerScr.FrontWheelGrounded && !playerScr.frontWheelOnWood)) {
				//if the speed is slow, don't launch the Particle System
				if (wheelJointSpeed < 100 && wheelJointSpeed > -100) {
					ParticleSystem.EmissionModule emissionModule = myParticleSystem.emission;
					emissionModule.enabled = false;
				} else {
					ParticleSystem.EmissionModule emissionModule = myParticleSystem.emission;
					emissionModule.enabled = true;
					// speed up with front wheel joint speed
					newSpeed = minSpeed + (maxSpeed - minSpeed) * Mathf.Abs (wheelJointSpeed / playerScr.goFrontMotorSpeed);
					// Speed rises linearly with |jointSpeed / goFrontMotorSpeed| and is capped at
					// maxSpeed. With min 1, max 5 and a joint speed of -1250 against -2500, the
					// ratio 0.5 gives 3.
					if (newSpeed > maxSpeed) {
						newSpeed = maxSpeed;
					}
					//if rear-drive, change the direction of the force
					if (wheelJointSpeed > 0) {
						// Positive joint speed means the wheel turns the other way, so particles
						// are thrown in the opposite direction.
						newSpeed = -1 * newSpeed;
					}
					// Lifetime falls as speed rises. With min 0.2 and max 1, a ratio of 0.5 gives
					// 0.6, and it is floored at minLifeTime.
					newLifeTime = maxLifeTime - (maxLifeTime - minLifeTime) * Mathf.Abs (wheelJointSpeed / playerScr.goFrontMotorSpeed);
					if (newLifeTime < minLifeTime) {
						newLifeTime = minLifeTime;
					}
				}
				// In the slow case these reapply the last computed values while emission is off.
				myParticleSystem.startSpeed = newSpeed;
				myParticleSystem.startLifetime = newLifeTime;
			} else {
				ParticleSystem.EmissionModule emissionModule = myParticleSystem.emission;
				emissionModule.enabled = false;
			}
		}
	}

	void InitializeThisParticleSystem(){
		wheeltoParticleDelta.x = wheel.transform.position.x - transform.position.x;
		wheeltoParticleDelta.y = wheel.transform.position.y - transform.position.y;
		myParticleSystem = GetComponent<ParticleSystem> ();
		// Needs an object tagged "Player" that carries a PlayerScript.
		playerGameObject = GameObject.FindGameObjectWithTag ("Player");
		playerScr = playerGameObject.GetComponent<PlayerScript>();
		if (isDust) {
			myParticleSystem.startColor = gameSceneManagement.dustColor;
		} else if (isDirt) {
			myParticleSystem.startColor = gameSceneManagement.dirtColor;
		}

		myParticleSystem.Play ();

	}
}
