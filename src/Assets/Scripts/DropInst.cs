/*
 * Disappear hides the parent object and decrements DropManager's coin count.
 */
using UnityEngine;

public class DropInst : MonoBehaviour {

	public void Disappear()
	{
		transform.parent.gameObject.SetActive(false);
        DropManager.dropInstance.DecreaseCoinCount();
	}
}
