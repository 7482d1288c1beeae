/*
 * Handles pickups for the car. On a trigger it checks the other collider's tag and plays a sound.
 * It then updates the OnGameResourcesManagement found on its parent: it adds a coin's value, adds
 * a nitro, or refills fuel. Nitro and fuel pickups are hidden here, while coins hide themselves
 * through CoinScript.StartMoveUp.
 */
using UnityEngine;

public class CollectableCollectorScript : MonoBehaviour {

	private int triggeredCoinValue;
	private OnGameResourcesManagement onGameResourcesM;

	void Start () 
	{	
		GeneralScript.resourcesManagementInstance.LogResourcesNumberOnUnityConsole();
		onGameResourcesM = gameObject.transform.parent.gameObject.GetComponent < OnGameResourcesManagement > ();

		onGameResourcesM.LogOnGameResourcesNumberOnUnityConsole();
	}
	
	void OnTriggerEnter2D(Collider2D otherCollider) 
	{
		if (otherCollider.tag == "Coin") 
		{
			SFX.PlayThisSFXClipSound(SFX.instance.coinCollectSFX);
			CoinScript coinScript = otherCollider.GetComponent < CoinScript  >( );
			triggeredCoinValue = coinScript.getCoinValue();
			coinScript.StartMoveUp();
			onGameResourcesM.AddCoinNumber( triggeredCoinValue );
			onGameResourcesM.LogOnGameResourcesNumberOnUnityConsole();

		}

		if (otherCollider.tag == "Nitro") 
		{

			SFX.PlayThisSFXClipSound( SFX.instance.NitroCollectSFX);
			// With three nitros held and the current one not full, the tank is refilled before the
			// count is raised. After adding, a count below 2 means this is the only nitro, so it
			// is filled at once; for example, a count of 0 becomes 1 and gets a full tank.
			if ( onGameResourcesM.GetNitroNumber() == 3 &&
				onGameResourcesM.GetNitroRemain () < onGameResourcesM.nitroMax) 
			{
				onGameResourcesM.FullNitro ();
			} 
			onGameResourcesM.AddNitroNumber(1);
			if (onGameResourcesM.GetNitroNumber() < 2) 
			{
				onGameResourcesM.FullNitro ();
			}	
			onGameResourcesM.LogOnGameResourcesNumberOnUnityConsole();
			otherCollider.gameObject.SetActive(false);
		}

		if (otherCollider.tag == "Fuel") 
		{

			SFX.PlayThisSFXClipSound(SFX.instance.fuelCollectSFX);
			onGameResourcesM.FullFuel ();
			onGameResourcesM.LogOnGameResourcesNumberOnUnityConsole();
			otherCollider.gameObject.SetActive(false);
		}
	}

}
