/*
 * Forwards a best-score request to the shared accident manager's best pop-up.
 */
using UnityEngine;

public class AccidentReportBestScore : MonoBehaviour {

	
	public void Besty()
	{
		AccidentManager.accidentManager.BestPopUp();
	}
}
