/*
 * Declares RecheckCashToEnable with an empty body, so calling it does nothing.
 */
using UnityEngine;

public class Dummy : MonoBehaviour {

	void RecheckCashToEnable () { 
	}
}
