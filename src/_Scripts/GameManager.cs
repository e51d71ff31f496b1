using UnityEngine;

public class GameManager : MonoBehaviour {
	
	public static bool isGamePaused;
	/// <summary>
	/// Holds the first GameManager to wake; any later copy destroys its own game object in Awake.
	/// </summary>
	public static GameManager gameManager = null;
	//Awake is always called before any Start functions
	void Awake()
	{
		//Check if instance already exists
		if (gameManager == null)
			
			//if not, set instance to this
			gameManager = this;
		
		//If instance already exists:
		else
			
			//Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a GameManager.
			Destroy(gameObject);    
		
		//Sets this to not be destroyed when reloading scene
		DontDestroyOnLoad(gameObject);
	}
}
