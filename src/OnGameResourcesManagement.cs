/*
 * Tracks coins, nitro charges and fuel for one run and keeps the on-screen sliders and counters in
 * step with them. Start finds the UI objects by name, zeroes coins and nitro, fills the tank and
 * turns fuel drain on. FixedUpdate then subtracts one fixed timestep per physics step from fuel,
 * and from nitro while nitroIsUsing is set. PlayerScript's Move switches that flag through
 * UseNitro and StopNitroUsage. When fuel runs out, OnEmptyFuel calls back into
 * playerScriptOnParent. Start must run before the setters, because they write to the text fields
 * it looks up.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnGameResourcesManagement : MonoBehaviour {

	private int coinNumber;
	private int nitroNumber;
	/// <summary>
	/// Upper bound on the nitro charge count, enforced by SetNitroNumber and AddNitroNumber and
	/// shown as the "n/3" counter.
	/// </summary>
	private int nitroNumberMax = 3;

	private Slider nitroSlider;
	private Slider fuelSlider;
	/// <summary>
	/// Both remaining values count in game seconds of use, because each physics step subtracts
	/// fixedDeltaTime; a fuelMax of 60 lasts about 60 seconds of driving.
	/// </summary>
	private float nitroRemain;
	private float fuelRemain;
	private float fuelUsagePerFixedTime;
	private float nitroUsagePerFixedTime;
	public float nitroMax;
	public float fuelMax;

	public bool nitroIsUsing = false;
	public bool fuelIsUsing;
	public PlayerScript playerScriptOnParent;

	private float lastTime;
	private Text nitroNumberText;
	private Text coinNumberText;
	private GameObject fuelWarningGO;
	private GameMenuScript GameMenuScr;

	// Use this for initialization
	void Start () {
		GameMenuScr = GameObject.Find ("Event Handler").GetComponent<GameMenuScript>();
		fuelWarningGO = GameMenuScr.fuelWarningGO;
		nitroSlider = GameObject.Find ("Nitro Slider").GetComponent<Slider> ();
		fuelSlider = GameObject.Find ("Fuel Slider").GetComponent<Slider> ();
		nitroNumberText = GameObject.Find ("Nitro Number Text").GetComponent<Text> ();
		coinNumberText = GameObject.Find ("Coin Number Text").GetComponent<Text> ();
		coinNumber = 0;
		coinNumberText.text = "" + coinNumber;
		nitroNumber = 0;
		nitroNumberText.text = "" + nitroNumber + "/" + nitroNumberMax;
		// nitroNumber was just set to 0, so at startup the nitro slider begins empty.
		if (nitroNumber > 0) {
			this.FullNitro ();
		} else {
			nitroSlider.value = 0;
		}
		lastTime = Time.realtimeSinceStartup;
		//the FIXED delta time following the time scale
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		nitroUsagePerFixedTime = Time.fixedDeltaTime;
		fuelUsagePerFixedTime = Time.fixedDeltaTime;
		this.FullFuel ();
		this.StartFuelUsage ();
	}
	
	// Update is called once per frame
	void Update () {

	}

	void FixedUpdate(){
		// Read again on every step, so a fixedDeltaTime changed elsewhere still drains exactly one
		// step's worth.
		nitroUsagePerFixedTime = Time.fixedDeltaTime;
		fuelUsagePerFixedTime = Time.fixedDeltaTime;
		if (nitroIsUsing) {
			nitroRemain -= nitroUsagePerFixedTime; 
			// A burnt-out charge spends one from the count and refills while any remain, so
			// holding nitro chains charges. With nitroNumber 2 and nitroMax 3, the count drops to
			// 1 after about 3 s and the bar refills; after about 3 s more the count reaches 0 and
			// nitro stops.
			if (nitroRemain <= 0) {
				--nitroNumber;
				if (nitroNumber > 0) {
					nitroRemain = nitroMax;
				} else {
					nitroRemain = 0;
					StopNitroUsage ();
				}
			}
			nitroNumberText.text = "" + nitroNumber + "/" + nitroNumberMax;
			nitroSlider.value = nitroRemain / nitroMax;
		}
		if (fuelIsUsing) {
			fuelRemain -= fuelUsagePerFixedTime;
			// The warning appears at 28% of fuelMax (14 of 50) and stays on until FullFuel hides
			// it.
			if (fuelRemain <= 0.28f * fuelMax) {
				fuelWarningGO.SetActive (true);
			}
			// Drain is stopped before OnEmptyFuel, so game over is raised once per empty tank and
			// not on every later step.
			if (fuelRemain <= 0) {
				fuelRemain = 0;
				StopFuelUsage ();
				OnEmptyFuel ();
			}
			fuelSlider.value = fuelRemain / fuelMax;
		}
	}

	public int GetCoinNumber ()
	{
		return coinNumber;
	}

	public void SetCoinNumber (int coinN)
	{
		coinNumber = coinN;
		coinNumberText.text = "" + coinNumber;
	}

	public void AddCoinNumber (int coinN)
	{
		coinNumber = coinNumber + coinN;
		coinNumberText.text = "" + coinNumber;
	}

	public int GetNitroNumber ()
	{
		return nitroNumber;
	}

	public void SetNitroNumber (int nitroN)
	{
		nitroNumber = nitroN;
		// Only the upper bound is applied here; the counter text is refreshed either way.
		if (nitroNumber > nitroNumberMax) {
			nitroNumber = nitroNumberMax;
		}
		nitroNumberText.text = "" + nitroNumber + "/" + nitroNumberMax;
	}

	public void AddNitroNumber (int nitroN)
	{
		nitroNumber = nitroNumber + nitroN;
		if (nitroNumber > nitroNumberMax) {
			nitroNumber = nitroNumberMax;
		}
		nitroNumberText.text = "" + nitroNumber + "/" + nitroNumberMax;
	}
	
	public void UseNitro ()
	{
		nitroIsUsing = true;
	}

	public void StopNitroUsage ()
	{
		nitroIsUsing = false;
	}

	/// <summary>
	/// Refills only the current charge's bar; the charge count is left unchanged.
	/// </summary>
	public void FullNitro ()
	{
		nitroRemain = nitroMax;
		nitroSlider.value = 1;
	}

	public void StartFuelUsage ()
	{
		fuelIsUsing = true;
	}

	public void StopFuelUsage ()
	{
		fuelIsUsing = false;
	}

	/// <summary>
	/// Also hides the low-fuel warning; it does not restart drain, which needs StartFuelUsage.
	/// </summary>
	public void FullFuel ()
	{
		fuelRemain = fuelMax;
		fuelSlider.value = 1;
		fuelWarningGO.SetActive (false);
	}

	public void OnEmptyFuel(){
		playerScriptOnParent.OnGameOver ();
	}

	public void LogOnGameResourcesNumberOnUnityConsole ()
	{
		Debug.Log ("On game coins: " + coinNumber + "  nitro: " + nitroNumber);
	}

	public float GetNitroRemain ()
	{
		return nitroRemain;
	}

}
