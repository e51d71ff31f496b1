/*
 * Passes the parent object to CarGarage.DestroyCar, which parks that car and frees it for reuse.
 */
using UnityEngine;

public class BulkDestroyCar : MonoBehaviour {
	public void BulkSmashCar() {
		CarGarage.carGarage.DestroyCar(transform.parent.gameObject);
	}
	
	public void FreezeGame()
	{
	}
}
