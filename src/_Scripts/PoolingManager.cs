using UnityEngine;
using System.Collections.Generic;

public class PoolingManager : MonoBehaviour {

	private Dictionary<string, GameObject> pool = new Dictionary<string, GameObject>();
	
	// Coin sets: made once from Resources, then the same instance is reused
	public GameObject Load(string name) {
		GameObject pooled;
		if(!pool.TryGetValue(name, out pooled) || pooled == null) {
			pooled = Instantiate(Resources.Load(name)) as GameObject;
			pool[name] = pooled;
		}
		return pooled;
	}
	
	// Power ups share the pool of the coin sets
	public GameObject LoadPower(string name) {
		return Load(name);
	}
}
